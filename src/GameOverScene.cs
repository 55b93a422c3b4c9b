/*
 * Game-over screen. Its constructor builds a summary of the floor reached and the score from
 * PlayerState and writes it to 結果.txt. The screen shows the same values until a fresh press of the
 * confirm key returns to the title.
 */
using SharpDX;
using System.IO;

namespace QuickEscaper.Game
{
	sealed class GameOverScene : IScene
	{
		public Display Display { get; set; }

		/// <summary>
		/// File.WriteAllText replaces any existing 結果.txt, so only the latest result is kept.
		/// </summary>
		public GameOverScene()
		{
			//結果表示用文章
			string text = "";
			//ゲームオーバーのテキスト
			text += "　　　○ゲームオーバー\n\n";
			//何階にいたか
			text += PlayerState.Instance.FloorText + "に到達\n";
			//得点の文字列
			text += PlayerState.Instance.Score + "点\n";

			//テキストファイルを作って記録しておけば
			//ゲーム終了後でも確認が出来る
			File.WriteAllText("結果.txt", text);

		}

		/// <summary>
		/// Reacts only to StartPress, so the key must be newly pressed.
		/// </summary>
		public void Updata(KeyboardEvent e)
		{
			//決定ボタン押されたら
			if (e.GetKeyState(UseKeyButton.OkayAndJump) == UseKeyState.StartPress)
			{
				Display.Scene = new TitleScene();
			}
		}

		/// <summary>
		/// 描画
		/// </summary>
		public void Render(DisplayRenderer dr)
		{
			//ゲームオーバーメッセージ
			dr.DrawSmallText("ゲームオーバー", Color.Lime, 100, 30);

			// 何階まで行ったか
			dr.DrawSmallText(PlayerState.Instance.FloorText + "に到達", Color.Lime, 60, 70);

			// 何得点入手したか
			dr.DrawSmallText(PlayerState.Instance.Score + " 点", Color.Lime, 60, 110);

			// テキストファイルに結果を記録したメッセージ
			dr.DrawSmallText("上記結果を「結果.txt」として保存しました", Color.Lime, 100, 180);

			// 次はタイトルに戻るメッセージ
			dr.DrawSmallText("決定キーを押すとタイトルへ", Color.Lime, 100, 240);
		}
	}
}
