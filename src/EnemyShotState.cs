/*
 * Enemy projectiles, all kept in one shared static list. Each Updata first hurts the player on
 * overlap unless the player is invincible, then moves the shot 1.2 pixels in its direction and
 * drops it from the list once it crosses either map edge. A hit does not remove the shot; it
 * disappears only at an edge.
 */
using System.Collections.Generic;
using SharpDX;

namespace QuickEscaper.Game
{
    sealed class EnemyShotState
    {
        public static readonly List<EnemyShotState> List = new List<EnemyShotState>();

        public Direction Direction { get; set; }
        public Vector2 Point { get; set; }
        public float X { get { return this.Point.X; } set { this.Point = new Vector2(value, this.Y); } }
        public float Y { get { return this.Point.Y; } set { this.Point = new Vector2(this.X, value); } }

        public Size2F Size { get { return BitmapResource.Shot.GetAtt().FrameSize; } }
        public float Width { get { return this.Size.Width; } }
        public float Height { get { return this.Size.Height; } }
        public RectangleF BodyRect { get { return new RectangleF(this.X, this.Y, this.Width, this.Height); } }

        public EnemyShotState(float x, float y, Direction dir)
        {
            this.Direction = dir;//方向を決める
            this.X = x;
            this.Y = y;
        }

        public void Updata()
        {

            var ps = PlayerState.Instance;
            if (ps.IsNotInvinsibleTime)
            {
                if (ps.BodyRect.Intersects(this.BodyRect))
                {
                    ps.AddDagame();
                }
            }
            

            // Example: a left-moving shot at x = 10 is removed on its 9th update, when x reaches
            // 10 − 9 × 1.2 = −0.8.
            this.X += 1.2F * this.Direction.GetDirectionInt();
            
            if (this.X < 0)
            {
                // The shot removes itself from List during its own update, so callers looping over
                // List must allow for that.
                List.Remove(this);
            }
            else if (this.X > ActionPart.MapRight - this.Width)
            {
                List.Remove(this);
            }
        }

        public void Render(DisplayRenderer dr, float offsetX, float offsetY)
        {
            dr.DrawBitmap(BitmapResource.Shot, this.Direction, this.X + offsetX, this.Y + offsetY);
        }
    }
}
