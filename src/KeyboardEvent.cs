using SharpDX.DirectInput;

namespace QuickEscaper.Game
{
	/// <summary>
	/// キーボードイベントをまとめた物
	/// </summary>
	sealed class KeyboardEvent
	{
		/// <summary>
		/// Built on first use; the constructor acquires the DirectInput keyboard, so every scene
		/// shares this one device.
		/// </summary>
		public static readonly KeyboardEvent Instance = new KeyboardEvent();
		Keyboard keyboard;
		KeyboardState keyboardState;

		/// <summary>
		/// 使用キーリスト
		/// </summary>
		UseKeyButton[] useKeyAry = EnumHelper.GetValues<UseKeyButton>();

		/// <summary>
		/// キーボードイベントを初期化
		/// </summary>
		private KeyboardEvent()
		{
			var dinput = new DirectInput();
			keyboard = new Keyboard(dinput);
			keyboardState = new KeyboardState();
			keyboard.Acquire();
		}

		/// <summary>
		/// キーの入力情報を更新し、入力状態を更新する
		/// </summary>
		public void Updata()
		{
			// 現在のキーボードの状態を取得
			keyboard.GetCurrentState(ref keyboardState);

			// Each use key advances its own press state from the same snapshot, so call this once
			// per frame before any scene reads key states.
			foreach (var button in useKeyAry)
			{
				// キーの入力状態を更新
				button.GetAtt().Updata(keyboardState);
			}
		}

		/// <summary>
		/// 入力しているかどうか
		/// </summary>
		public bool IsKeyPress(UseKeyButton button)
		{
			return button.GetAtt().NowState.IsPress();
		}

		/// <summary>
		/// キーの入力状態を返す
		/// </summary>
		public UseKeyState GetKeyState(UseKeyButton button)
		{
			return button.GetAtt().NowState;
		}

		/// <summary>
		/// キー入力されているかどうか
		/// </summary>
		public bool GetPressCheck()
		{
			// Counts every pressed key, not only bound ones; the rebinding screen uses this to
			// wait until all keys are released.
			return keyboardState.PressedKeys.Count > 0;
		}

		/// <summary>
		/// 入力されているキーを返す
		/// （複数なら最初に判定された物を返す）
		/// </summary>
		public Key GetPressKey()
		{
			// Only valid after GetPressCheck returned true; with no key down the list is empty and
			// indexing throws.
			return keyboardState.PressedKeys[0];
		}
	}
}
