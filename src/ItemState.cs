/*
 * Manages the single item shown on each floor. Init places it on the floor line and sets its kind
 * and visibility from the floor number and the player's HP. Updata awards the item when the
 * player's rectangle overlaps it while it is visible, and Render draws it only while it is
 * visible. Reset hides it when a new play begins.
 */
using System;

namespace QuickEscaper.Game
{
	sealed class ItemState
	{
		/// <summary>
		/// アイテムの種類
		/// </summary>
		public enum ItemType
		{
			/// <summary>
			/// ハイハールのクッキー（制限時間の延長）
			/// </summary>
			TimeHeel,
			/// <summary>
			/// ライフハートのアプリ（残機+1）
			/// </summary>
			LifeHeel,
			/// <summary>
			/// 獲得得点増加値
			/// </summary>
			ScoreUp
		}

		/// <summary>
		/// Holds every ItemType. Its length is the bound passed to the random pick in Init.
		/// </summary>
		static ItemType[] values = EnumHelper.GetValues<ItemType>();



		public static readonly ItemState Instance = new ItemState();

		/// <summary>
		/// アイテムは見えているか
		/// </summary>
		public bool IsVisible { get; private set; }

		/// <summary>
		/// アイテムの種類
		/// </summary>
		public ItemType Type { get; private set; }

		/// <summary>
		/// 座標
		/// </summary>
		public SharpDX.Vector2 Point { get; set; }
		public float X
		{
			get { return Point.X; }
			set { Point = new SharpDX.Vector2(value, Y); }
		}
		public float Y
		{
			get { return Point.Y; }
			set { Point = new SharpDX.Vector2(X, value); }
		}

		/// <summary>
		/// アイテムの幅と高さ
		/// </summary>
		public SharpDX.Size2F Size
		{
			// The size is taken from the Door0 bitmap, so the hit box follows that frame size.
			get { return BitmapResource.Door0.GetAtt().FrameSize; }
		}
		public float Width
		{
			get { return Size.Width; }
		}
		public float Height
		{
			get { return Size.Height; }
		}

		/// <summary>
		/// アイテムの矩形情報
		/// </summary>
		public SharpDX.RectangleF BodyRect
		{
			get { return new SharpDX.RectangleF(X, Y, Width, Height); }
		}

		private ItemState()
		{
		}

		/// <summary>
		/// アイテムを見えなくし、何もないアイテムにする
		/// </summary>
		public void Reset()
		{
			IsVisible = false;
			Type = ItemType.TimeHeel;
		}

		/// <summary>
		/// アイテム情報を初期化
		/// </summary>
		public void Init(int nowFloor)
		{
			X = 0;
			// The item sits on the floor line; for a height of 20 that is Y = 200.
			Y = ActionPart.GetUnderLine(Height);
			IsVisible = false;
			Type = ItemType.TimeHeel;

			//フロアに応じたアイテムを出す
			switch (nowFloor)
			{
				// 非常階段ということにしておこう
				case 3:
					// Floors are zero-based (FloorText shows floor + 1). Index 3 always gets a
					// visible time item at x 200, and index 5 a visible life item at x 200.
					X = 200;
					IsVisible = true;
					Type = ItemType.TimeHeel;
					break;

				// 農道階段ということにしておこう
				case 5:
					X = 200;
					IsVisible = true;
					Type = ItemType.LifeHeel;
					break;

				// アイテムを出さないフロア
				case 0:
				// On these floors the item stays hidden, so Updata never awards it.
				case 1:
				case 2:
				case 4:
					break;

				default:
					// ライフが2つ以上なら通常のアイテム出現モード
					if (PlayerState.Instance.Hp > 1)
					{
						// The random bound is MapRight - MassWidth + 1 = 381. The item is visible
						// only when GetRandValue(101) returns a value below 20.
						X = MathHelper.GetRandValue(ActionPart.MapRight - ActionPart.MassWidth + 1);
						Type = (ItemType)MathHelper.GetRandValue(values.Length);
						IsVisible = MathHelper.GetRandValue(100 + 1) < 20;
					}
					// ライフが1つ以下ならライフは出す
					else
					{
						// From floor index 6 onward, an HP of 1 or less always produces a visible
						// life item.
						X = MathHelper.GetRandValue(ActionPart.MapRight - ActionPart.MassWidth + 1);
						Type = ItemType.LifeHeel;
						IsVisible = true;
					}
					break;
			}
		}

		/// <summary>
		/// 描画
		/// </summary>
		public void Render(DisplayRenderer dr, float offsetX, float offsetY)
		{
			// The switch runs before the visibility check, so an out-of-range Type throws even
			// while the item is hidden.
			BitmapResource bmp = BitmapResource.Item0;
			switch (Type)
			{
				case ItemType.TimeHeel:
					bmp = BitmapResource.Item0;
					break;

				case ItemType.LifeHeel:
					bmp = BitmapResource.Item1;
					break;
				case ItemType.ScoreUp:
					bmp = BitmapResource.Item2;
					break;

				default:
					throw new ArgumentOutOfRangeException("Type");
			}
			if (IsVisible)
			{
				dr.DrawBitmap(bmp, Direction.Right, X + offsetX, Y + offsetY);
			}
		}

		/// <summary>
		/// アイテムの更新
		/// （プレイヤーとアイテムが当たった時にアイテムを取得する）
		/// </summary>
		public void Updata()
		{
			var player = PlayerState.Instance;
			// The overlap is tested every frame, but a hidden item returns early, so a collected
			// item is never awarded twice.
			var isHit = player.BodyRect.Intersects(BodyRect);
			if (isHit)
			{
				// 見えていなければスルー
				if (!IsVisible)
				{
					return;
				}

				// アイテムを消す
				IsVisible = false;

				switch (Type)
				{
					// 時間延長
					case ItemType.TimeHeel:
						// 時間上限を超えるなら得点に変える
						if (PlayerState.MaxTime < player.Time + PlayerState.HeelTime)
						{
							// For example, with Time 400: 400 + 180 = 580, which exceeds 480, so
							// 200 points are added and the Time setter clamps the result to 480.
							player.Score += 200;
						}
						player.Time += PlayerState.HeelTime;
						break;

					// ライフ増加
					case ItemType.LifeHeel:
						// 残機満タンなら
						if (player.Hp == PlayerState.MaxHp)
						{
							// At MaxHp (5), 200 points are added, and the Hp setter clamps the +1
							// back down to 5.
							player.Score += 200;
						}
						player.Hp += 1;
						break;
					//score増加
					case ItemType.ScoreUp:
						player.Score += 100;
						break;

					default:
						throw new ArgumentOutOfRangeException("Type");
				}
			}
		}
	}
}
