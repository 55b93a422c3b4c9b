/*
 * Title screen with two entries, one to start and one for settings. Each frame moves a wrapping
 * cursor with a repeat delay, then runs the selected entry on a fresh press of the confirm key.
 * Starting resets the play data before creating the ActionScene, whose constructor sets up the
 * first floor from that reset state.
 */
using System;
using System.Collections.Generic;

namespace QuickEscaper.Game
{
	sealed class TitleScene : IScene
	{
		/// <summary>
		/// The cursor timing is the same as on the config screen: while held, the cursor moves once
		/// every 9 frames.
		/// </summary>
		const int selectDelay = 7;

		/// <summary>
		/// 選択肢リスト
		/// </summary>
		List<TextMenu> list = new List<TextMenu>();

		/// <summary>
		/// 選択中の選択肢の番号
		/// </summary>
		int selectNum;

		/// <summary>
		/// 次の選択するまで何秒待つか
		/// </summary>
		int selectWait;

		public Display Display { get; set; }

		public TitleScene()
		{
			list.Add(new TextMenu("はじめる", new SharpDX.Vector2(190, 200), SelectStartGame));
			list.Add(new TextMenu("設定", new SharpDX.Vector2(190, 260), SelectConfig));
		}

		private void SelectStartGame()
		{
			// The reset must come first because the ActionScene constructor calls ActionPart.Init,
			// which reads PlayerState's Floor and Hp. In the other order, the new floor would be
			// built from the previous run's values.
			PlayData.Reset();
			Display.Scene = new ActionScene();
		}

		private void SelectConfig()
		{
			Display.Scene = new ConfigScene();
		}

		public void Updata(KeyboardEvent e)
		{
			// The cursor moves before the confirm check, so on a frame where both happen, the
			// newly selected entry runs.
			MenuSelectChange(e);

			// 決定キーを押すのと同時に選択肢の関数を呼び出す
			if (e.GetKeyState(UseKeyButton.OkayAndJump) == UseKeyState.StartPress)
			{
				// A confirm key still held over from the previous screen is already in the
				// Pressing state, so it does not trigger an entry here.
				list[selectNum].SelectEvent();
			}
		}

		/// <summary>
		/// キー入力で選択肢の変更
		/// </summary>
		private void MenuSelectChange(KeyboardEvent e)
		{
			// 選択の時間が0以下なら
			if (selectWait < 0)
			{
				// 上ボタン押されていたら
				if (e.IsKeyPress(UseKeyButton.Up))
				{
					selectNum--;
					selectWait = selectDelay;
					// With two entries, Up from 0 selects 1, and Down from 1 wraps back to 0.
					selectNum = selectNum < 0 ? list.Count - 1 : selectNum;
				}
				else if (e.IsKeyPress(UseKeyButton.Down))
				{
					selectNum++;
					selectWait = selectDelay;
					selectNum = selectNum > list.Count - 1 ? 0 : selectNum;
				}
			}
			else
			{
				--selectWait;
			}
		}

		/// <summary>
		/// 描画
		/// </summary>
		public void Render(DisplayRenderer dr)
		{
			//タイトル文字
			dr.DrawBitmap(BitmapResource.Title, Direction.Right, 100, 14);
			dr.DrawSmallText("さんぷる (C) 2016", SharpDX.Color.Lime, 10, 310);

			for (int i = 0; i < list.Count; i++)
			{
				// 選択中なら
				bool isSelect = i == selectNum;
				list[i].Render(dr, isSelect);
			}
		}

		#region メニュー用クラス
		sealed class TextMenu
		{
			/// <summary>
			/// 文章
			/// </summary>
			public string Text { get; set; }

			/// <summary>
			/// 左端上の座標
			/// </summary>
			public SharpDX.Vector2 Point { get; set; }

			/// <summary>
			/// 選択時に挙動する関数
			/// </summary>
			public Action SelectEvent { get; set; }

			/// <summary>
			/// TextMenuのインスタンス生成
			/// </summary>
			/// <param name="text">文章</param>
			/// <param name="point">左端上の座標</param>
			/// <param name="selectEvent">選択時に挙動する関数</param>
			public TextMenu(string text, SharpDX.Vector2 point, Action selectEvent)
			{
				Text = text;
				Point = point;
				SelectEvent = selectEvent;
			}

			/// <summary>
			/// 描画
			/// </summary>
			public void Render(DisplayRenderer dr, bool isSelect)
			{
				//選択中なら剣を描く
				if (isSelect)
				{
					dr.DrawBitmap(BitmapResource.Sword, Direction.Right, Point.X - 25, Point.Y);
				}

				//文章を描く
				dr.DrawSmallText(Text, SharpDX.Color.Lime, Point.X, Point.Y);
			}
		}
		#endregion メニュー用クラス
	}
}
