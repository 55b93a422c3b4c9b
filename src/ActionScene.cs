/*
 * Action screen. Its constructor initializes the shared ActionPart for the current floor, and each
 * update is forwarded to ActionPart together with this scene so that ActionPart can change the
 * scene. Rendering draws the time gauge, floor, life and score first, then the map shifted by (20,
 * 50).
 */
namespace QuickEscaper.Game
{
	sealed class ActionScene : IScene
	{
		const int mapOffsetX = 20;
		const int mapOffsetY = 50;

		public Display Display { get; set; }

		public ActionScene()
		{
			ActionPart.Instance.Init();
		}

		public void Updata(KeyboardEvent e)
		{
			ActionPart.Instance.Updata(e, this);
		}

		public void Render(DisplayRenderer dr)
		{
			RenderTimeState(dr);
			RenderFloor(dr);
			RenderPlayerLife(dr);
			RenderScore(dr);
			ActionPart.Instance.Render(dr, mapOffsetX, mapOffsetY);
		}

		/// <summary>
		/// 入手した点数の表示
		/// </summary>
		/// <param name="dr"></param>
		private void RenderScore(DisplayRenderer dr)
		{
			dr.DrawSmallText(PlayerState.Instance.ScoreText, SharpDX.Color.Lime, 200, 310);
		}

		/// <summary>
		/// プレイヤーの残りライフの表示
		/// </summary>
		private void RenderPlayerLife(DisplayRenderer dr)
		{
			for (int i = 0; i < PlayerState.MaxHp; i++)
			{
				var pos = new SharpDX.Vector2(mapOffsetX + 25 * i, 310);
				var bmp = BitmapResource.Item1;
				// Slots at an index of Hp or above show DamageLife. For example, with Hp 3, slots
				// 0 to 2 show Item1 and slots 3 and 4 show DamageLife, spaced 25 px apart starting
				// at x 20.
				if (i >= PlayerState.Instance.Hp)
				{
					bmp = BitmapResource.DamageLife;
				}
				dr.DrawBitmap(bmp, Direction.Right, pos.X, pos.Y);
			}
		}

		/// <summary>
		/// 現在のフロアを表示する
		/// </summary>
		private void RenderFloor(DisplayRenderer dr)
		{
			dr.DrawSmallText(PlayerState.Instance.FloorText, SharpDX.Color.Lime, 280, 15);
		}

		/// <summary>
		/// 残り時間の表示
		/// </summary>
		private void RenderTimeState(DisplayRenderer dr)
		{
			// The frame is 181 by 21 at (60, 15), and the fill width is 180 times TimeScall. A
			// full 480 fills 180 px and 240 fills 90 px.
			var gaugeX = 60;
			var gaugeY = 15;

			// ゲージアイコンの表示
			dr.DrawBitmap(BitmapResource.Item0, Direction.Right, mapOffsetX, 15);
			// ゲージ表示枠
			dr.DrawRectangle(SharpDX.Color.GhostWhite, gaugeX, gaugeY, 181, 21);
			// ゲージの表示
			dr.FillRectangle(SharpDX.Color.Lime, gaugeX, gaugeY, 180 * PlayerState.Instance.TimeScall, 20);
		}
	}
}
