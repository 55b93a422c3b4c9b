namespace QuickEscaper.Game
{
	sealed class PlayerState
	{
		public static readonly PlayerState Instance = new PlayerState();

		/// <summary>
		/// ジャンプの威力
		/// </summary>
		const int jumpPower = -12;

		/// <summary>
		/// 初期HP
		/// </summary>
		public const int DefaultHp = 3;
		/// <summary>
		/// 最大HP
		/// </summary>
		public const int MaxHp = 5;
		/// <summary>
		/// 1秒間のフレーム値
		/// </summary>
		public const int Fps = 60;
		/// <summary>
		/// 初期保持時間 60 * 4
		/// </summary>
		public const float DefaultTime = 60 * 4;
		/// <summary>
		/// 最大保持時間 60 * 8
		/// </summary>
		public const float MaxTime = 60 * 8;
		/// <summary>
		/// 時間延長値
		/// </summary>
		public const float HeelTime = 180;

		/// <summary>
		/// HP
		/// </summary>
		int hp;
		/// <summary>
		/// 滞在認可残り時間
		/// </summary>
		float time;
		/// <summary>
		/// 現在のフロア
		/// </summary>
		int floor;
		/// <summary>
		/// 得点
		/// </summary>
		int score;

		/// <summary>
		/// プレイヤーのHPの現在の値
		/// </summary>
		public int Hp
		{
			get { return hp; }
			// Clamped to 0..MaxHp, so extra heals are lost and Hp never goes negative.
			set { hp = SharpDX.MathUtil.Clamp(value, 0, MaxHp); }
		}
		/// <summary>
		/// 死んでいるか
		/// 死んでいたらゲームオーバー
		/// </summary>
		public bool IsDead
		{
			get { return Hp == 0; }
		}

		/// <summary>
		/// プレイヤーの残り時間の現在の値
		/// </summary>
		public float Time
		{
			get { return time; }
			// Clamped to 0..MaxTime; time counts frames, so 240 is 4 seconds at 60 fps.
			set { time = SharpDX.MathUtil.Clamp(value, 0, MaxTime); }
		}
		/// <summary>
		/// 滞在時間が0なら次のフロアへいききるべき
		/// </summary>
		public bool IsTimeOver
		{
			// Exact zero check works because the setter clamps below zero to 0.
			get { return Time == 0; }
		}
		/// <summary>
		/// 時間が最大値に対してどのぐらいの比率か
		/// （これを画面に表示される棒の長さに入れる）
		/// </summary>
		public float TimeScall
		{
			get { return Time / MaxTime; }
		}

		/// <summary>
		/// 現在のフロア
		/// </summary>
		public int Floor
		{
			get { return floor; }
			set { floor = value < 0 ? 0 : value; }
		}
		/// <summary>
		/// 表示するフロア値文字列
		/// </summary>
		public string FloorText
		{
			// Floor is zero-based; floor 0 is shown as "フロア 1".
			get { return "フロア " + (floor + 1); }
		}

		/// <summary>
		/// 得点
		/// </summary>
		public int Score
		{
			get { return score; }
			set { score = value < 0 ? 0 : value; }
		}

		/// <summary>
		/// 得点の表示用文字列
		/// </summary>
		public string ScoreText
		{
			get { return Score + " 点"; }
		}

		/// <summary>
		/// 向いている向き
		/// </summary>
		public Direction Direction { get; set; }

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
		/// プレイヤーの大きさ
		/// </summary>
		public SharpDX.Size2F Size
		{
			get { return BitmapResource.Player.GetAtt().FrameSize; }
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
		/// プレイヤーの矩形判定情報
		/// </summary>
		public SharpDX.RectangleF BodyRect
		{
			get { return new SharpDX.RectangleF(X, Y, Width, Height); }
		}

		/// <summary>
		/// 武器が出現しているかどうか
		/// </summary>
		public bool IsWeaponVisible { get; private set; }
		/// <summary>
		/// 武器が消失するまでの時間
		/// </summary>
		public int UseWeaponTime { get; private set; }
		/// <summary>
		/// 武器が使用可能になるまでの時間
		/// </summary>
		public int NotUseWeaponTime { get; private set; }

		/// <summary>
		/// 武器の座標
		/// </summary>
		public SharpDX.Vector2 WeaponPoint { get; set; }
		public float WeaponX
		{
			get { return WeaponPoint.X; }
			set { WeaponPoint = new SharpDX.Vector2(value, WeaponY); }
		}
		public float WeaponY
		{
			get { return WeaponPoint.Y; }
			set { WeaponPoint = new SharpDX.Vector2(WeaponX, value); }
		}

		/// <summary>
		/// 武器の縦と横の大きさ
		/// </summary>
		public SharpDX.Size2F WeaponSize
		{
			get { return BitmapResource.Sword.GetAtt().FrameSize; }
		}
		public float WeaponWidth
		{
			get { return WeaponSize.Width; }
		}
		public float WeaponHeight
		{
			get { return WeaponSize.Height; }
		}

		/// <summary>
		/// 武器の判定情報
		/// </summary>
		public SharpDX.RectangleF WeaponRect
		{
			get { return new SharpDX.RectangleF(WeaponX, WeaponY, WeaponWidth, WeaponHeight); }
		}

		/// <summary>
		/// プレイヤーの重力
		/// </summary>
		public float Gravity { get; private set; }

		/// <summary>
		/// ジャンプできるかどうか
		/// </summary>
		public bool CanJump { get; private set; }

		/// <summary>
		/// プレイヤー無敵時間
		/// </summary>
		public int InvinsibleTime { get; private set; }

		/// <summary>
		/// 無敵時間でないか
		/// </summary>
		public bool IsNotInvinsibleTime { get { return InvinsibleTime == 0; } }

		private PlayerState()
		{
			//いろいろ初期化
			Reset();
		}

		/// <summary>
		/// ゲームオーバーからリセットする
		/// </summary>
		public void Reset()
		{
			// Only per-run values are reset; position and weapon timers are set per floor in
			// InitNextFloorTime.
			Hp = DefaultHp;
			Time = DefaultTime;
			Direction = Direction.Right;
			Floor = 0;
			Score = 0;
		}

		/// <summary>
		/// 次のフロアへ進むときの初期化
		/// </summary>
		public void InitNextFloorTime()
		{
			CanJump = true;
			Gravity = 0;
			InvinsibleTime = 0;
			IsWeaponVisible = false;
			UseWeaponTime = 0;
			NotUseWeaponTime = 0;
			Y = ActionPart.GetUnderLine(Height);

			// シドニアの騎士リスペクト
			float startX = 0;
			switch (Floor)
			{
				case 0:
					startX = 20;
					break;
				case 1:
					startX = 190;
					break;
				case 2:
					startX = 20;
					break;
				case 3:
					startX = 20;
					break;
				case 4:
					startX = 190;
					break;
				case 5:
					startX = 20;
					break;
				default:
					// Floors past the fixed layouts start at a random X within the map.
					startX = MathHelper.GetRandValue(ActionPart.MapRight - ActionPart.MassWidth + 1);
					break;
			}
			X = startX;
		}

		/// <summary>
		/// 描画
		/// </summary>
		public void Render(DisplayRenderer dr, float offsetX, float offsetY)
		{
			// 武器を振っているなら
			if (IsWeaponVisible)
			{
				dr.DrawBitmap(BitmapResource.Sword, Direction, WeaponX + offsetX, WeaponY + offsetY);
			}

			// 無敵時間中でないなら
			if (IsNotInvinsibleTime)
			{
				// 通常描画
				dr.DrawBitmap(BitmapResource.Player, Direction, X + offsetX, Y + offsetY);
			}
			else
			{
				// マスク描画
				dr.DrawBitmapMask(BitmapResource.Player, Direction, SharpDX.Color.White, X + offsetX, Y + offsetY);
			}
		}

		/// <summary>
		/// 更新
		/// </summary>
		public void Updata(KeyboardEvent e)
		{
			// 残り時間を減らす（フレーム速度と同じにしろ）
			if (IsNotInvinsibleTime) Time -= 1;

			// 無敵時間を減らす（フレーム速度と同じにしろ）
			else InvinsibleTime -= 1;

			// 残り時間が0ならダメージを受けて時間を戻す
			TimeEnd();

			// Gravity before horizontal movement; the weapon follows afterwards so it uses this
			// frame's position and direction.
			VerticalMove(e); // 縦移動の計算
			HorizonMove(e); // 横移動の計算

			UseWeapon(e); // 武器計算
			PointWeaponChange(); // 武器の座標を変更
		}

		/// <summary>
		/// 時間計算
		/// </summary>
		private void TimeEnd()
		{
			// 時間終了したら
			if (IsTimeOver)
			{
				// Damage only lands when not invincible, but time is refilled either way.
				AddDagame(); // ダメージ処理（無敵時間付き）
				Time = DefaultTime; // 時間をデフォルト値に戻す
			}
		}

		/// <summary>
		/// 一定のスパンで武器がでる
		/// </summary>
		private void UseWeapon(KeyboardEvent e)
		{
			// 武器が使用可能になるまでの時間計算
			if (NotUseWeaponTime > 0) NotUseWeaponTime -= 1;

			// 武器が消失するまでの時間
			if (UseWeaponTime > 0)
			{
				UseWeaponTime -= 1;
				// While the sword is out no new attack is read, so a swing always lasts its full
				// 10 frames.
				return;
			}

			// 武器が消失する時間がないなら
			else if (UseWeaponTime == 0)
			{
				// 武器非表示
				IsWeaponVisible = false;
			}

			// 武器使用者のキー入力状態を取得
			var keyState = e.GetKeyState(UseKeyButton.Attack);

			// 使用キーボタンが押されたら
			if (keyState == UseKeyState.StartPress)
			{
				// 武器が使用可能になるまでの時間カウントしたらなら
				if (NotUseWeaponTime == 0)
				{
					IsWeaponVisible = true;
					// Sword shows for 10 frames; with the 15-frame cooldown, attacks can come at
					// most every 15 frames.
					UseWeaponTime = 10;
					NotUseWeaponTime = 15;
				}
				// カウントしてないなら
				else NotUseWeaponTime -= 1;
			}
			// 押されてなければ終わり
		}

		/// <summary>
		/// 武器の座標を計算
		/// </summary>
		private void PointWeaponChange()
		{
			// Sword sits 20 pixels ahead of the player in the facing direction.
			WeaponX = X + (20 * Direction.GetDirectionInt());
			WeaponY = Y;
		}

		/// <summary>
		/// 重力計算・ジャンプ
		/// </summary>
		private void VerticalMove(KeyboardEvent e)
		{
			// プレイヤーのY座標の限界値
			var minTop = 0;
			//マップの下の限界値からプレイヤーの高さの限界値を求める
			var maxBottom = ActionPart.GetUnderLine(Height);

			// 地面接触時にジャンプできるようにしているので
			// 地面接触時ならジャンプ
			if (e.GetKeyState(UseKeyButton.OkayAndJump) == UseKeyState.StartPress & CanJump)
			{
				CanJump = false;
				// Upward speed −12, gaining 1 per frame: rises 12 frames, peaking about 78 pixels
				// up.
				Gravity = jumpPower;
			}

			Y += Gravity;
			Gravity += 1f;

			if (Gravity > 12)
			{
				// Terminal fall speed of 12 pixels per frame.
				Gravity = 12;
			}

			// プレイヤーが上に行き過ぎないように
			if (Y < minTop)
			{
				Gravity = 0;
				Y = minTop;
			}
			// プレイヤーが下に行き過ぎないように
			else if (Y > maxBottom)
			{
				Gravity = 0;
				Y = maxBottom;
				CanJump = true;
			}
		}

		/// <summary>
		/// 横入力キー入力状態を見て横移動の計算
		/// </summary>
		private void HorizonMove(KeyboardEvent e)
		{
			// 左移動
			if (e.IsKeyPress(UseKeyButton.Left))
			{
				X -= 3;
				// 向きを左方向に
				Direction = Direction.Left;
			}

			// 右移動
			else if (e.IsKeyPress(UseKeyButton.Right))
			{
				X += 3;
				// 向きを右方向に
				Direction = Direction.Right;
			}

			// X座標を壁から出さないようにする
			X = SharpDX.MathUtil.Clamp(X, 0, ActionPart.MapRight - Width);
		}

		/// <summary>
		/// 危機にダメージを受ける。
		/// （残りHP-1、無敵時間1秒）
		/// </summary>
		public void AddDagame()
		{
			if (IsNotInvinsibleTime)
			{
				Hp -= 1;
				// One second of invincibility at 60 fps; further hits are ignored until it reaches
				// 0.
				InvinsibleTime = Fps;
			}
		}
	}
}
