/*
 * Defines the enemy base class, its seven variants, and the shared list of live enemies for the
 * current floor. ListInit fills the list: fixed enemies on floors 2 and 4, none on floors 0, 1, 3
 * and 5, and beyond that at most one random enemy whose chance and variety grow with the floor.
 * Each Updata advances the enemy's frame counter and invincibility, trades contact damage with the
 * player and the player's weapon, runs the variant's own movement, and on death awards score and
 * removes the enemy from the list. Variants differ only in sprite, hit points, score and
 * UpdataAction.
 */
using System.Collections.Generic;
using SharpDX;

namespace QuickEscaper.Game
{
    abstract class EnemyState
    {
        public static readonly List<EnemyState> List = new List<EnemyState>();
        /// <summary>
        /// Always empties the list first, so enemies never carry over between floors.
        /// </summary>
        public static void ListInit(int nowFloor)
        {
            List.Clear();
            switch (nowFloor)
            {
                
                // The object initializer runs after the constructor, replacing its random X with
                // 170; the direction stays random.
                case 2: List.Add(new Enemy0() { X = 170 }); break;
                
                // Starts at x = 40 walking right, overriding the random values set by the
                // constructor.
                case 4: List.Add(new Enemy1() { X = 40, Direction = Direction.Right }); break;
                
                case 0://最初のステージは雑魚が出ない
                case 1:
                case 3:
                case 5:
                    break;

                #region 通常ステージ
                // Tiers by floor: below 15 only Enemy2 with a 30 roll; 15–29 types 0–3 (30); 30–49
                // types 0–4 (30); 50–69 types 0–4 (40); 70–79 types 0–4 (50); 80–99 types 0–5
                // (50); 100 and up types 0–6 (50). Every floor number not listed above, including
                // negatives, lands here.
                default:
                    if (nowFloor < 15)
                    {
                        // Next(0, 101) yields 0..100, so "< 30" passes for 30 of 101 values, about
                        // 29.7%; the 40 and 50 thresholds work the same way.
                        if (MathHelper.Random.Next(0, 101) < 30)
                        {
                            // Both outcomes add Enemy2, so this second roll does not change the
                            // result.
                            switch (MathHelper.Random.Next(0, 2))
                            {
                                case 0: List.Add(new Enemy2()); break;
                                case 1: List.Add(new Enemy2()); break;
                            }
                        }
                    }
                    else if (nowFloor < 30)
                    {
                        if (MathHelper.Random.Next(0, 101) < 30)
                        {
                            // The upper bound of Next is exclusive, so Next(0, 4) picks one of
                            // cases 0..3 with equal chance.
                            switch (MathHelper.Random.Next(0, 4))
                            {
                                case 0: List.Add(new Enemy0()); break;
                                case 1: List.Add(new Enemy1()); break;
                                case 2: List.Add(new Enemy2()); break;
                                case 3: List.Add(new Enemy3()); break;
                            }
                        }
                    }
                    else if (nowFloor < 50)
                    {
                        if (MathHelper.Random.Next(0, 101) < 30)
                        {
                            switch (MathHelper.Random.Next(0, 5))
                            {
                                case 0: List.Add(new Enemy0()); break;
                                case 1: List.Add(new Enemy1()); break;
                                case 2: List.Add(new Enemy2()); break;
                                case 3: List.Add(new Enemy3()); break;
                                case 4: List.Add(new Enemy4()); break;
                            }
                        }
                    }
                    else if (nowFloor < 60)
                    {
                        if (MathHelper.Random.Next(0, 101) < 40)
                        {
                            switch (MathHelper.Random.Next(0, 5))
                            {
                                case 0: List.Add(new Enemy0()); break;
                                case 1: List.Add(new Enemy1()); break;
                                case 2: List.Add(new Enemy2()); break;
                                case 3: List.Add(new Enemy3()); break;
                                case 4: List.Add(new Enemy4()); break;
                            }
                        }
                    }
                    else if (nowFloor < 70)
                    {
                        if (MathHelper.Random.Next(0, 101) < 40)
                        {
                            switch (MathHelper.Random.Next(0, 5))
                            {
                                case 0: List.Add(new Enemy0()); break;
                                case 1: List.Add(new Enemy1()); break;
                                case 2: List.Add(new Enemy2()); break;
                                case 3: List.Add(new Enemy3()); break;
                                case 4: List.Add(new Enemy4()); break;
                            }
                        }
                    }
                    else if (nowFloor < 80)
                    {
                        if (MathHelper.Random.Next(0, 101) < 50)
                        {
                            switch (MathHelper.Random.Next(0, 5))
                            {
                                case 0: List.Add(new Enemy0()); break;
                                case 1: List.Add(new Enemy1()); break;
                                case 2: List.Add(new Enemy2()); break;
                                case 3: List.Add(new Enemy3()); break;
                                case 4: List.Add(new Enemy4()); break;
                            }
                        }
                    }
                    else if (nowFloor < 100)
                    {
                        if (MathHelper.Random.Next(0, 101) < 50)
                        {
                            switch (MathHelper.Random.Next(0, 6))
                            {
                                case 0: List.Add(new Enemy0()); break;
                                case 1: List.Add(new Enemy1()); break;
                                case 2: List.Add(new Enemy2()); break;
                                case 3: List.Add(new Enemy3()); break;
                                case 4: List.Add(new Enemy4()); break;
                                case 5: List.Add(new Enemy5()); break;
                            }
                        }
                    }
                    else
                    {
                        if (MathHelper.Random.Next(0, 101) < 50)
                        {
                            switch (MathHelper.Random.Next(0, 7))
                            {
                                case 0: List.Add(new Enemy0()); break;
                                case 1: List.Add(new Enemy1()); break;
                                case 2: List.Add(new Enemy2()); break;
                                case 3: List.Add(new Enemy3()); break;
                                case 4: List.Add(new Enemy4()); break;
                                case 5: List.Add(new Enemy5()); break;
                                case 6: List.Add(new Enemy6()); break;
                            }
                        }
                    }
                    break;
                    #endregion
            }
        }
        
        int hp;

        public abstract int MaxHp { get; }
        /// <summary>
        /// Negative values are stored as 0, so IsDead can test for exactly zero; e.g. Hp 1 lowered
        /// by 3 becomes 0.
        /// </summary>
        public int Hp { get { return this.hp; } set { this.hp = value < 0 ? 0 : value;  } }
        public bool IsDead { get { return this.Hp == 0; } }

        public abstract int Score { get; }

        /// <summary>
        /// Frames counted by Updata; variants reset it to 0 to repeat a timed pattern.
        /// </summary>
        public int Time { get; protected set; }
        public Direction Direction { get; set; }
        public abstract BitmapResource Sprite { get; }

        public Vector2 Point { get; set; }
        public float X { get { return this.Point.X; } set { this.Point = new Vector2(value, this.Y); } }
        public float Y { get { return this.Point.Y; } set { this.Point = new Vector2(this.X, value); } }
        public Size2F Size { get { return this.Sprite.GetAtt().FrameSize; } }

        public float Width { get { return this.Size.Width; } }
        public float Height { get { return this.Size.Height; } }

        public RectangleF BodyRect { get { return new RectangleF(this.X, this.Y, this.Width, this.Height); } }

        /// <summary>
        /// Updates left before the enemy can be hurt again; 0 means it can take damage.
        /// </summary>
        public int InvincibleTime { get; private set; }
        public bool IsNotInvinsibleTime { get { return this.InvincibleTime == 0; } }

        /// <summary>
        /// Private, yet the nested variants can call it because they are declared inside this
        /// class. It reads the overrides MaxHp and Sprite (through Height) before any variant
        /// constructor body runs, so those overrides must not rely on state a variant constructor
        /// would set.
        /// </summary>
        private EnemyState()
        {
            // 敵の座標位置の決め方に注意
            this.Hp = this.MaxHp;
            // Casts a random 0 or 1 to Direction.
            this.Direction = (Direction)MathHelper.Random.Next(0, 2);
            // Next(380) gives a starting left edge from 0 to 379.
            this.X = MathHelper.Random.Next(380);
            this.Y = ActionPart.GetUnderLine(this.Height);
        }
        public void Updata()
        {

            // Time is incremented before UpdataAction, so the first action sees Time = 1.
            this.Time += 1;

            // Counts down and stays at 0; e.g. the 12 set by a hit reaches 0 twelve updates later.
            this.InvincibleTime -= 1;
            if(this.InvincibleTime < 0)
            {
                this.InvincibleTime = 0;
            }

            if(!this.IsDead)
            {
                var ps = PlayerState.Instance;
                // Contact hurts the player only while the player isn't invincible; the enemy takes
                // no damage from contact.
                if (ps.IsNotInvinsibleTime)
                {
                    if(ps.BodyRect.Intersects(this.BodyRect))
                    {
                        ps.AddDagame();
                    }
                }
                if(this.IsNotInvinsibleTime)
                {
                    // The player's weapon counts only while visible; AddDamage checks
                    // invincibility again on its own.
                    if(ps.IsWeaponVisible && ps.WeaponRect.Intersects(this.BodyRect))
                    {
                        this.AddDamage();
                    }
                }

                // The variant moves after collisions are checked, so hits use the positions from
                // before this frame's move.
                this.UpdataAction();

                // Score goes to the player once, in the update where the last hit lands, and the
                // enemy removes itself from List during this call, so callers iterating List must
                // allow for that.
                if(this.IsDead)
                {
                    ps.Score += this.Score;
                    List.Remove(this);
                }
            }
        }
        public abstract void UpdataAction();
        public void Render(DisplayRenderer dr, float offsetX, float offsetY)
        {
            // For the 12 updates after a hit the sprite is drawn as a white silhouette instead.
            if (this.IsNotInvinsibleTime)
            {
                dr.DrawBitmap(this.Sprite, this.Direction, this.X + offsetX, this.Y + offsetY);
            }
            else
            {
                dr.DrawBitmapMask(this.Sprite, this.Direction, Color.White, this.X + offsetX, this.Y + offsetY);
            }
        }
        public void AddDamage()
        {
            if(this.IsNotInvinsibleTime)
            {
                this.Hp -= 1;
                //一回のジャンプで２ダメージ受けるのを防ぐ(ダメージを与えた後１２フレーム無敵)
                this.InvincibleTime = 12;
            }
        }

        /// <summary>
        /// Hops in place, dies in one hit and is worth 5 points.
        /// </summary>
        sealed class Enemy0 : EnemyState
        {
            public override BitmapResource Sprite { get { return BitmapResource.Enemy0; } }
            public override int MaxHp { get { return 1; } }
            public override int Score { get { return 5; } }

            /// <summary>
            /// Hops over 18 frames. Time is already 1 on its first action, so it rises 9+8+…+1 = 45
            /// and falls the same 45, landing where it started. It rests until Time reaches 30, then
            /// restarts.
            /// </summary>
            public override void UpdataAction()
            {
                if (this.Time < 10)
                {
                    this.Y -= 10 - this.Time;
                }
                else if (this.Time < 19)
                {
                    this.Y += 19 - this.Time;
                }
                else if (this.Time == 30)
                {
                    // Reset to 0 so the next increment makes Time 1 again; one full cycle takes 30
                    // updates.
                    this.Time = 0;
                }
            }
        }
        /// <summary>
        /// Paces back and forth at 1 pixel per update, turning at the map edges; worth 7 points.
        /// </summary>
        sealed class Enemy1 : EnemyState
        {
            public override BitmapResource Sprite { get { return BitmapResource.Enemy1; } }
            public override int MaxHp { get { return 1; } }
            public override int Score { get { return 7; } }

            public override void UpdataAction()
            {
                this.X += 1F * this.Direction.GetDirectionInt();

                // Hitting either edge clamps X back into 0..MapRight − Width and reverses the
                // direction, so the enemy never leaves the map.
                if (this.X < 0)
                {
                    this.X = 0;
                    this.Direction = Direction.Right;
                }
                else if (this.X > ActionPart.MapRight - this.Width)
                {
                    this.X = ActionPart.MapRight - this.Width;
                    this.Direction = Direction.Left;
                }
            }
        }
        /// <summary>
        /// Paces like Enemy1 but slower, 0.7 pixels per update, and needs two hits.
        /// </summary>
        sealed class Enemy2 : EnemyState
        {
            public override BitmapResource Sprite { get { return BitmapResource.Enemy2; } }
            public override int MaxHp { get { return 2; } }
            public override int Score { get { return 10; } }

            public override void UpdataAction()
            {
                this.X += 0.7F * this.Direction.GetDirectionInt();

                if (this.X < 0)
                {
                    this.X = 0;
                    this.Direction = Direction.Right;
                }
                else if (this.X > ActionPart.MapRight - this.Width)
                {
                    this.X = ActionPart.MapRight - this.Width;
                    this.Direction = Direction.Left;
                }
            }
        }
        /// <summary>
        /// Stands still, keeps facing the player and fires shots; worth 10 points.
        /// </summary>
        sealed class Enemy3 : EnemyState
        {
            public override BitmapResource Sprite { get { return BitmapResource.Enemy3; } }
            public override int MaxHp { get { return 1; } }
            public override int Score { get { return 10; } }

            public override void UpdataAction()
            {
                var pc = PlayerState.Instance.BodyRect.Center;
                var mc = this.BodyRect.Center;
                // Facing follows the player's horizontal center; with equal centers the last
                // direction is kept.
                if (pc.X < mc.X)
                {
                    this.Direction = Direction.Left;
                }
                else if (pc.X > mc.X)
                {
                    this.Direction = Direction.Right;
                }

                // The first shot comes on the 60th update; Time resets at 180, so after that one
                // shot fires every 180 updates.
                if(this.Time == 60)
                {
                    // The shot starts 2.5 pixels right of and below the enemy's top-left corner
                    // and moves the way the enemy faces.
                    EnemyShotState.List.Add(new EnemyShotState(this.X + 2.5F, this.Y + 2.5F, this.Direction));
                }
                else if (this.Time == 180)
                {
                    this.Time = 0;
                }
            }
        }
        /// <summary>
        /// The fastest pacer at 2 pixels per update; worth 14 points.
        /// </summary>
        sealed class Enemy4 : EnemyState
        {
            public override BitmapResource Sprite { get { return BitmapResource.Enemy4; } }
            public override int MaxHp { get { return 1; } }
            public override int Score { get { return 14; } }

            public override void UpdataAction()
            {
                this.X += 2F * this.Direction.GetDirectionInt();

                if (this.X < 0)
                {
                    this.X = 0;
                    this.Direction = Direction.Right;
                }
                else if (this.X > ActionPart.MapRight - this.Width)
                {
                    this.X = ActionPart.MapRight - this.Width;
                    this.Direction = Direction.Left;
                }

            }
        }
        sealed class Enemy5 : EnemyState
        {
            /// <summary>
            /// Chosen on first read and then kept; the base constructor reads Sprite through
            /// Height, so the choice is made at construction.
            /// </summary>
            BitmapResource? sprite;
            public override BitmapResource Sprite
            {
                get
                {
                    if(!this.sprite.HasValue)
                    {
                        // Next(0, 3) returns 0, 1 or 2, so one case always matches and Value is
                        // set before it is read.
                        switch (MathHelper.Random.Next(0, 3))
                        {
                            case 0: this.sprite = BitmapResource.Item0; break;
                            case 1: this.sprite = BitmapResource.Item1; break;
                            case 2: this.sprite = BitmapResource.Item2; break;
                        }
                    }
                    return this.sprite.Value;
                }
            }
            public override int MaxHp { get { return 1; } }
            public override int Score { get { return 30; } }
            public override void UpdataAction() { /* 動かない */ }
        }
        /// <summary>
        /// Looks like the exit door in its current locked or open state; worth 50 points.
        /// </summary>
        sealed class Enemy6 : EnemyState
        {
            /// <summary>
            /// Because Size comes from Sprite, its hit box follows the frame size of whichever door
            /// sprite is shown.
            /// </summary>
            public override BitmapResource Sprite { get { return DoorState.Instance.IsClose ? BitmapResource.Door1 : BitmapResource.Door0; } }
            public override int MaxHp { get { return 1; } }
            public override int Score { get { return 50; } }
            public override void UpdataAction() { /* 動かない */ }
        }
    }
}
