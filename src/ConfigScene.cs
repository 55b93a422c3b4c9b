/*
 * Key-binding screen listing seven rebindable actions plus a return entry. In menu mode, up and
 * down move a wrapping cursor with a repeat delay, and the confirm key runs the selected entry's
 * handler. Choosing a binding entry records its target button and waits until no key is held. The
 * first key pressed after that becomes the new binding, and the screen waits for release once more
 * before menu input resumes. This stops the confirm key, or the key just bound, from being read
 * again as input.
 */
using System;
using System.Collections.Generic;

namespace QuickEscaper.Game
{
	sealed class ConfigScene : IScene
	{
		/// <summary>
		/// The cursor moves only when selectWait is below 0, after which selectWait is set to 7 and
		/// counted down once per frame. A held key therefore moves the cursor once every 9 frames.
		/// </summary>
		const int selectDelay = 7;

		/// <summary>
		/// 選択肢リスト
		/// </summary>
		List<TextMenu> list;

		/// <summary>
		/// 選択中の選択肢の番号
		/// </summary>
		int selectNum;

		/// <summary>
		/// 次の選択するまで何秒待つか
		/// </summary>
		int selectWait;

		/// <summary>
		/// 変更する対象
		/// </summary>
		UseKeyButton? changeTarget;

		/// <summary>
		/// 変更待ち
		/// </summary>
		bool changeWait;

		public Display Display { get; set; }

		public ConfigScene()
		{
			// 選択肢を登録
			list = new List<TextMenu>();
			list.Add(new TextMenu("上キー　", new SharpDX.Vector2(60, 50), ChangeKey, UseKeyButton.Up));
			list.Add(new TextMenu("下キー　", new SharpDX.Vector2(60, 80), ChangeKey, UseKeyButton.Down));
			list.Add(new TextMenu("左キー　", new SharpDX.Vector2(60, 110), ChangeKey, UseKeyButton.Left));
			list.Add(new TextMenu("右キー　", new SharpDX.Vector2(60, 140), ChangeKey, UseKeyButton.Right));
			list.Add(new TextMenu("　　決定キー　", new SharpDX.Vector2(60, 200), ChangeKey, UseKeyButton.OkayAndJump));
			list.Add(new TextMenu("　　攻撃キー　", new SharpDX.Vector2(60, 230), ChangeKey, UseKeyButton.Attack));
			list.Add(new TextMenu("一時停止キー　", new SharpDX.Vector2(60, 260), ChangeKey, UseKeyButton.Pause));
			// This entry has a null ChangeTarget, so no key name is drawn after it, and its
			// handler replaces this scene with the title.
			list.Add(new TextMenu("戻る", new SharpDX.Vector2(150, 300), m => Display.Scene = new TitleScene(), null));
		}

		/// <summary>
		/// 更新処理
		/// </summary>
		public void Updata(KeyboardEvent e)
		{
			// キーを割り当てる対象が無く、離し待ちでもなければ
			if (changeTarget == null && !changeWait)
			{
				// メニューの入力を調べる
				SelectMenuChange(e);
				MenuSelectEvent(e);
			}

			// キーを割り当てる対象があるか、離し待ちなら
			else
			{
				// 変更待ちなら
				if (changeWait)
				{
					// 何も入力が無いなら
					if (!e.GetPressCheck())
					{
						// Once every key is released: if a target is set, the next press is taken
						// as its key; if not, menu input resumes on the next frame.
						changeWait = false;
					}
				}

				// 変更ループビジーでないなら
				else if (!changeWait && e.GetPressCheck())
				{
					// 押されてるキーを代入して
					var key = e.GetPressKey();
					// GetPressKey returns the first pressed key. NowKey sits on the shared
					// per-button attribute, so every later input check uses the new key.
					changeTarget.Value.GetAtt().NowKey = key;
					changeTarget = null;
					// Forces a release before menu input is read again, so the key just bound
					// cannot also move the cursor or confirm a menu entry.
					changeWait = true;
				}
			}
		}

		/// <summary>
		/// キーでメニュー選択の変更
		/// </summary>
		private void SelectMenuChange(KeyboardEvent e)
		{
			//選択の待ち時間が0以下なら
			if (selectWait < 0)
			{
				//上ボタン押されていたら
				if (e.IsKeyPress(UseKeyButton.Up))
				{
					--selectNum;
					selectWait = selectDelay;
					// Wraps around: Up from entry 0 selects entry 7, and Down from entry 7 goes
					// back to 0.
					selectNum = selectNum < 0 ? list.Count - 1 : selectNum;
				}
				//下ボタン押されていたら
				else if (e.IsKeyPress(UseKeyButton.Down))
				{
					++selectNum;
					selectWait = selectDelay;
					selectNum = selectNum > list.Count - 1 ? 0 : selectNum;
				}
			}
			// 選択の待ち時間をカウント
			else
			{
				--selectWait;
			}
		}

		/// <summary>
		/// 決定キーでメニューのイベント再生
		/// </summary>
		private void MenuSelectEvent(KeyboardEvent e)
		{
			//決定キーを押すのと同時に選択肢の関数を呼び出す
			if (e.GetKeyState(UseKeyButton.OkayAndJump) == UseKeyState.StartPress)
			{
				// The entry is passed to its own handler so that ChangeKey can read which button
				// it rebinds.
				list[selectNum].SelectEvent(list[selectNum]);
			}
		}

		/// <summary>
		/// メニューから変更するキー選択後呼び出す
		/// </summary>
		private void ChangeKey(TextMenu menu)
		{
			//変更対象のキーを代入
			changeTarget = menu.ChangeTarget;
			// The confirm key is still down at this point. Waiting for release keeps it from being
			// taken as the new binding on the next frame.
			changeWait = true;
		}

		/// <summary>
		/// 描画
		/// </summary>
		public void Render(DisplayRenderer dr)
		{
			//設定メッセージが表示される
			dr.DrawSmallText(changeTarget == null ? "・キー設定" : "・キーを押すと変更", SharpDX.Color.Lime, 150, 20);

			for (int i = 0; i < list.Count; i++)
			{
				// 選択中なら
				bool isSelect = i == selectNum;
				list[i].Render(dr, isSelect);
			}
		}

		#region テキストメニュークラス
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
			public Action<TextMenu> SelectEvent { get; set; }

			/// <summary>
			/// 引数と選択変更対象ボタンを持つ
			/// </summary>
			public UseKeyButton? ChangeTarget { get; set; }

			/// <summary>
			/// TextMenuのインスタンス生成
			/// </summary>
			/// <param name="text">文章</param>
			/// <param name="point">左端上の座標</param>
			/// <param name="selectEvent">選択時に挙動する関数</param>
			/// <param name="chanrgeTarget">引数と選択変更対象ボタンを持つ</param>
			public TextMenu(string text, SharpDX.Vector2 point, Action<TextMenu> selectEvent, UseKeyButton? chanrgeTarget)
			{
				Text = text;
				Point = point;
				SelectEvent = selectEvent;
				ChangeTarget = chanrgeTarget;
			}

			/// <summary>
			/// 描画
			/// </summary>
			public void Render(DisplayRenderer dr, bool isSelect)
			{
				//選択中なら剣を描く
				if (isSelect)
				{
					// The sword marker sits 25 px to the left of the text.
					dr.DrawBitmap(BitmapResource.Sword, Direction.Right, Point.X - 25, Point.Y);
				}

				//変更対象がnullではないなら入力キーを表示
				dr.DrawSmallText(Text + (ChangeTarget != null ? ChangeTarget.Value.GetAtt().NowKey.ToString() : ""), SharpDX.Color.Lime, Point.X, Point.Y);
			}
		}
		#endregion テキストメニュークラス
	}
}
