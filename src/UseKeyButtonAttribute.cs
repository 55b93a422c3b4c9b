using SharpDX.DirectInput;
using System;

namespace QuickEscaper.Game
{
	static class UseKeyButtonEx
	{
		/// <summary>
		/// UseKeyButtonAttributeの取得
		/// </summary>
		public static UseKeyButtonAttribute GetAtt(this UseKeyButton ex)
		{
			// Looks the attribute up by the enum's integer value, so enum members must stay
			// numbered 0, 1, 2… in declaration order.
			return UseKeyButtonAttribute.GetAtt(ex);
		}
	}

	/// <summary>
	/// 使用キーのキー情報
	/// </summary>
	sealed class UseKeyButtonAttribute : Attribute
	{
		/// <summary>
		/// 各キーのUseKeyButtonAttributeリスト
		/// </summary>
		static UseKeyButtonAttribute[] ary = AttributeLoader.LoadFromEnumAll<UseKeyButton, UseKeyButtonAttribute>();

		/// <summary>
		/// 初期状態のキー
		/// </summary>
		public readonly Key DefaultKey;
		/// <summary>
		/// 割当が変更された時用に定義
		/// </summary>
		public Key NowKey;
		/// <summary>
		/// 現在の状態
		/// </summary>
		public UseKeyState NowState { get; private set; }

		/// <summary>
		/// メソッドではなく拡張メソッドを利用してね。
		/// 各キーのUseKeyButtonAttributeリスト
		/// </summary>
		public static UseKeyButtonAttribute GetAtt(UseKeyButton e)
		{
			// The array is built once, so rebinding NowKey on this shared instance changes the key
			// for the whole program.
			return ary[(int)e];
		}

		/// <summary>
		/// デフォルトキーのみ使用可能
		/// </summary>
		/// <param name="defaultKey">デフォルトキー</param>
		public UseKeyButtonAttribute(Key defaultKey)
		{
			DefaultKey = defaultKey;
			// Starts bound to the default key; a rebind later overwrites NowKey only.
			Reset();
		}

		/// <summary>
		/// NowKeyをデフォルトに戻す
		/// </summary>
		public void Reset()
		{
			NowKey = DefaultKey;
		}

		/// <summary>
		/// キーボードの入力状態をもとに導き出せる
		/// UseKeyButtonStateを現在の状態に更新させる
		/// </summary>
		public void Updata(KeyboardState state)
		{
			// 現在のキーボードの状態をもとに使用キーの現在の入力状態を判定
			if (state.IsPressed(NowKey))
			{
				//前回のステートから次のステートに移行する
				NowState = NowState.GetNextState();
				// While held, the state moves NotPress → StartPress → Pressing, so StartPress
				// lasts exactly one frame.
				return;
			}
			// Any frame without the key resets it, so the next press is again reported as
			// StartPress.
			NowState = UseKeyState.NotPress;
		}
	}
}
