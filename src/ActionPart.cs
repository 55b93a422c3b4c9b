/*
 * Runs the action stage through one shared instance that owns a 20 by 12 grid of background tiles.
 * Init resets the player's per-floor state and then sets up the door, item, enemies and enemy
 * shots for the player's current floor. Each Updata call advances the player, door, item, enemies
 * and shots in that order unless the game is paused. Render draws the tiles first and the player
 * last. Once the player's HP reaches zero, Updata stops advancing the game and counts frames
 * before switching to the game-over screen.
 */
using System.Collections.Generic;

namespace QuickEscaper.Game
{
	sealed class ActionPart
	{
		public static ActionPart Instance = new ActionPart();

		/// <summary>
		/// ブロックの横幅
		/// </summary>
		public const int MassWidth = 20;

		/// <summary>
		/// ブロックの縦幅
		/// </summary>
		public const int MassHeight = 20;

		/// <summary>
		/// マップの右端の位置
		/// </summary>
		public const int MapRight = 400;

		/// <summary>
		/// マップの下端の位置
		/// </summary>
		public const int MapBottom = 240;

		/// <summary>
		/// マップ中に描かれる床と壁
		/// </summary>
		MapView[,] mapViewAry2d = new MapView[20, 12];

		/// <summary>
		/// Y座標に指定された高さから地面接触のY座標を求める
		/// </summary>
		/// <param name="height">キャラクターの高さ</param>
		public static float GetUnderLine(float height)
		{
			// Gives the top Y at which an object of the given height rests on the bottom wall row,
			// which spans 220 to 240. For example, a height of 20 gives 240 - 20 - 20 = 200.
			return MapBottom - height - MassHeight;
		}

		/// <summary>
		/// 一時停止中か
		/// </summary>
		bool isPause;

		/// <summary>
		/// ゲームオーバーか
		/// </summary>
		bool isGameOver;

		/// <summary>
		/// Counts the frames since game over began, and is reset to 0 when it reaches 50.
		/// </summary>
		int gameOverTime;

		private ActionPart()
		{
			InitMap();
		}

		/// <summary>
		/// マップを初期化 マス描画
		/// </summary>
		private void InitMap()
		{
			// Every cell starts as the Back tile; the loop below then overwrites the last row (y =
			// 11) with Wall to form the floor.
			for (int x = 0; x < mapViewAry2d.GetLength(0); x++)
			{
				for (int y = 0; y < mapViewAry2d.GetLength(1); y++)
				{
					mapViewAry2d[x, y] = new MapView();
					mapViewAry2d[x, y].Tile = BitmapResource.Back;
				}
			}

			// Only the bottom row becomes Wall.
			for (int x = 0; x < mapViewAry2d.GetLength(0); x++)
			{
				mapViewAry2d[x, mapViewAry2d.GetLength(1) - 1].Tile = BitmapResource.Wall;
			}
		}

		/// <summary>
		/// データを初期化
		/// </summary>
		public void Init()
		{
			// Each of these calls reads PlayerState.Instance.Floor, so Floor must already hold the
			// floor being entered. Clearing the shot list keeps shots from carrying over to the
			// new floor.
			PlayerState.Instance.InitNextFloorTime();
			DoorState.Instance.Init(PlayerState.Instance.Floor);
			ItemState.Instance.Init(PlayerState.Instance.Floor);
			EnemyState.ListInit(PlayerState.Instance.Floor);
			EnemyShotState.List.Clear();
		}

		/// <summary>
		/// データを更新
		/// </summary>
		public void Updata(KeyboardEvent e, ActionScene scene)
		{
			// The counter and flag are cleared before the scene switch because this instance is
			// reused, so the next run starts without a pending game over.
			if (isGameOver)
			{
				gameOverTime++;
				if (gameOverTime == 50)
				{
					gameOverTime = 0;
					isGameOver = false;
					scene.Display.Scene = new GameOverScene();
				}
				return;
			}

			// Death only sets the flag on this frame; the 50-frame countdown starts on the next
			// call.
			if (PlayerState.Instance.IsDead)
			{
				isGameOver = true;
				return;
			}

			// 一時停止ルーチン
			if (e.GetKeyState(UseKeyButton.Pause) == UseKeyState.StartPress)
			{
				// The pause key is checked even while paused, so the same key can resume play.
				// Reacting only to StartPress stops a held key from toggling the pause every
				// frame.
				isPause = !isPause;
			}

			// 一時停止中じゃなければ
			if (!isPause)
			{
				PlayerState.Instance.Updata(e);
				DoorState.Instance.Updata(e);
				ItemState.Instance.Updata();

				// 全てのキャラの更新
				for (int i = EnemyState.List.Count - 1; i >= 0; i--)
				{
					// Loops backwards by index, so an entry that removes itself during its update
					// makes none after it skip this frame.
					EnemyState.List[i].Updata();
				}
				// Shots are looped backwards for the same reason as the enemies.
				for (int i = EnemyShotState.List.Count - 1; i >= 0; i--)
				{
					EnemyShotState.List[i].Updata();
				}
			}
		}

		/// <summary>
		/// 描画
		/// </summary>
		public void Render(DisplayRenderer dr, float offsetX, float offsetY)
		{
			// The tiles are drawn first so the door, item, enemies and shots appear on top of
			// them.
			RenderMapView(dr, offsetX, offsetY);

			DoorState.Instance.Render(dr, offsetX, offsetY);
			ItemState.Instance.Render(dr, offsetX, offsetY);

			// 全てのキャラの描画
			for (int i = 0; i < EnemyState.List.Count; i++)
			{
				EnemyState.List[i].Render(dr, offsetX, offsetY);
			}
			for (int i = 0; i < EnemyShotState.List.Count; i++)
			{
				EnemyShotState.List[i].Render(dr, offsetX, offsetY);
			}

			// 自キャラは一番上に表示したいので最後に描画
			PlayerState.Instance.Render(dr, offsetX, offsetY);
		}

		private void RenderMapView(DisplayRenderer dr, float offsetX, float offsetY)
		{
			// 床と壁を描く
			for (int x = 0; x < mapViewAry2d.GetLength(0); x++)
			{
				for (int y = 0; y < mapViewAry2d.GetLength(1); y++)
				{
					// Cell spacing comes from the Back bitmap's frame size, not from MassWidth or
					// MassHeight. For example, with a 20 by 20 frame and offset (20, 50), cell (3,
					// 11) is drawn at (80, 270).
					var size = BitmapResource.Back.GetAtt().FrameSize;
					float drawX = x * size.Width + offsetX;
					float drawY = y * size.Height + offsetY;
					mapViewAry2d[x, y].Render(dr, drawX, drawY);
				}
			}
		}

		/// <summary>
		/// 縦と横の情報持たせて1マスの情報持って、処理自体は動かないただ描画を持たせる
		/// 配列使わなくて、for2回だけ
		/// </summary>
		sealed class MapView
		{
			/// <summary>
			/// マスの絵文字
			/// </summary>
			public BitmapResource Tile { get; set; }

			/// <summary>
			/// 描画
			/// </summary>
			public void Render(DisplayRenderer dr, float x, float y)
			{
				// Tiles are always drawn facing right.
				dr.DrawBitmap(Tile, Direction.Right, x, y);
			}
		}
	}
}
