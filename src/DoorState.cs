/*
 * Holds the current floor's exit door and, when it is locked, the key that unlocks it, as one
 * shared instance. Init lays both out for a floor number; Updata first unlocks the door if the
 * player touches the key, then moves the player on when Up is first pressed while the player
 * overlaps an unlocked door. Render draws an open door, or a locked door plus the key. Positions
 * are kept in map coordinates, and the caller's offset is added only when drawing.
 */
using SharpDX;

namespace QuickEscaper.Game
{
    sealed class DoorState
    {
        public static readonly DoorState Instance = new DoorState();

        public Vector2 Point { get; set; }
        public float X { get { return this.Point.X; } set { this.Point = new Vector2(value, this.Y); } }
        public float Y { get { return this.Point.Y; } set { this.Point = new Vector2(this.X, value); } }
        /// <summary>
        /// The hit box always uses Door0's frame size, even while the locked sprite Door1 is drawn.
        /// </summary>
        public Size2F Size { get { return BitmapResource.Door0.GetAtt().FrameSize; } }

        public float Width { get { return this.Size.Width; } }
        public float Height { get { return this.Size.Height; } }

        public RectangleF BodyRect { get { return new RectangleF(this.X, this.Y, this.Width, this.Height); } }

        private DoorState()
        {

        }

        public void Reset()
        {
            // ドアと鍵を隠す
            this.X = 0;
            this.Y = 0;
            
            this.KeyX = 0;
            this.KeyY = 0;

            // Clearing the lock here matters because Init leaves IsClose untouched on floors that
            // don't lock the door.
            this.IsClose = false;
        }


        // 追加要素
        //鍵の座標位置
        public Vector2 KeyPoint { get; private set; }
        public float KeyX { get { return this.KeyPoint.X; } set { this.KeyPoint = new Vector2(value, this.KeyY); } }
        public float KeyY { get { return this.KeyPoint.Y; } set { this.KeyPoint = new Vector2(this.KeyX, value); } }

        /// <summary>
        /// The key's hit box also takes Door0's frame size rather than the Key sprite's, so the
        /// player unlocks the door by touching a door-sized area starting at the key's position.
        /// </summary>
        public Size2F KeySize { get { return BitmapResource.Door0.GetAtt().FrameSize; } }

        public float KeyWidth { get { return this.KeySize.Width; } }
        public float KeyHeight { get { return this.KeySize.Height; } }

        public RectangleF KeyRect { get { return new RectangleF(this.KeyX, this.KeyY, this.KeyWidth, this.KeyHeight); } }

        public bool IsClose { get; set; }

        public void Init(int nowFloor)
        {
            this.X = 0;
            this.Y = ActionPart.GetUnderLine(this.Height);

            this.KeyX = 0;
            // The key's top edge sits 10 pixels lower than the door's, since Y grows downward.
            this.KeyY = ActionPart.GetUnderLine(this.Height) + 10;

            // Floors 0 to 5 use fixed layouts with the door at x = 360; only floors 1 and 4 lock
            // it and put the key at x = 20. Cases that don't lock leave IsClose as it was, so it
            // must already be false, as Reset makes it.
            switch (nowFloor)
            {
                case 0:
                    this.X = 360;
                    break;
                case 1:
                    this.X = 360;
                    this.KeyX = 20;
                    this.IsClose = true;
                    break;
                case 2:
                    this.X = 360;
                    break;
                case 3:
                    this.X = 360;
                    break;
                case 4:
                    this.X = 360;
                    this.KeyX = 20;
                    this.IsClose = true;
                    break;
                case 5:
                    this.X = 360;
                    break;
                
                default:
                    // From floor 6 on, the door and the key get independent random x positions.
                    this.X = MathHelper.GetRandValue(381);
                    this.KeyX = MathHelper.GetRandValue(381);
                    // Below floor 150 the door is locked only when the random value is under 20;
                    // from floor 150 on it is always locked.
                    if(nowFloor < 150)
                    {
                        this.IsClose = MathHelper.GetRandValue(101) < 20;
                    }
                    else
                    {
                        this.IsClose = true;
                    }
                    break;
            }
        }

        public void Updata(KeyboardEvent e)
        {
            // Unlocking runs first, so touching the key and pressing Up in the same frame both
            // take effect.
            this.OpenDoor();
            this.NextFloor(e);
        }

        private void NextFloor(KeyboardEvent e)
        {
            var ps = PlayerState.Instance;
            // Only the first frame of a press counts, so holding Up cannot skip several floors.
            if (e.GetKeyState(UseKeyButton.Up) == UseKeyState.StartPress)
            {
                if (this.BodyRect.Intersects(ps.BodyRect) && !this.IsClose)
                {
                    // Passing through the door gives one point and adds 180 to Time before the
                    // action part is reinitialised for the new floor.
                    ps.Floor += 1;
                    ps.Score += 1;
                    ps.Time += 180;

                    ActionPart.Instance.Init();
                }
            }
        }

        private void OpenDoor()
        {
            if (this.IsClose && this.KeyRect.Intersects(PlayerState.Instance.BodyRect))
            {
                // Unlocking is worth one point; clearing IsClose stops it from paying again.
                PlayerState.Instance.Score += 1;
                this.IsClose = false;
            }
        }

        public void Render(DisplayRenderer dr, float offsetX, float offsetY)
        {
            if (!this.IsClose)
            {
                dr.DrawBitmap(BitmapResource.Door0, Direction.Right, this.X + offsetX, this.Y + offsetY);
            }
            else
            {
                dr.DrawBitmap(BitmapResource.Door1, Direction.Right, this.X + offsetX, this.Y + offsetY);
                dr.DrawBitmap(BitmapResource.Key, Direction.Right, this.KeyX + offsetX, this.KeyY + offsetY);
            }
        }
    }
}
