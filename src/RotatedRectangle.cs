using System;
using Microsoft.Xna.Framework;

namespace OVERKILL2
{
    /// <summary>
    /// A rectangle turned by Rotation radians about its own centre, for collision boxes that turn
    /// with the ship drawn over them.
    /// </summary>
    public class RotatedRectangle
    {
        public Rectangle CollisionRectangle { get; set; }
        public float Rotation { get; set; }

        public int X
        {
            get { return CollisionRectangle.X; }
        }

        public int Y
        {
            get { return CollisionRectangle.Y; }
        }

        public int Width
        {
            get { return CollisionRectangle.Width; }
        }

        public int Height
        {
            get { return CollisionRectangle.Height; }
        }

        public RotatedRectangle(Rectangle theRectangle, float theInitialRotation)
        {
            CollisionRectangle = theRectangle;
            Rotation = theInitialRotation;
        }

        /// <summary>
        /// Moves the rectangle by the given amounts, not to them.
        /// </summary>
        public void ChangePosition(int theXPositionAdjustment, int theYPositionAdjustment)
        {
            Rectangle moved = CollisionRectangle;
            moved.Offset(theXPositionAdjustment, theYPositionAdjustment);
            CollisionRectangle = moved;
        }

        /// <summary>
        /// Separating-axis test against an axis-aligned rectangle: the two overlap unless their
        /// corners, projected onto one of the four edge directions, fall into ranges that do not
        /// meet. Edges that only touch do not count, as with Rectangle.Intersects.
        /// </summary>
        public bool Intersects(Rectangle theRectangle)
        {
            Vector2[] ourCorners = corners();
            Vector2[] theirCorners = new Vector2[]
            {
                new Vector2(theRectangle.Left, theRectangle.Top),
                new Vector2(theRectangle.Right, theRectangle.Top),
                new Vector2(theRectangle.Right, theRectangle.Bottom),
                new Vector2(theRectangle.Left, theRectangle.Bottom)
            };
            Vector2[] axes = new Vector2[]
            {
                Vector2.UnitX,
                Vector2.UnitY,
                ourCorners[1] - ourCorners[0],
                ourCorners[3] - ourCorners[0]
            };

            foreach (Vector2 axis in axes)
            {
                float ourMin, ourMax, theirMin, theirMax;
                project(ourCorners, axis, out ourMin, out ourMax);
                project(theirCorners, axis, out theirMin, out theirMax);
                if (ourMax <= theirMin || theirMax <= ourMin)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Top-left, top-right, bottom-right and bottom-left, turned about the centre.
        /// </summary>
        private Vector2[] corners()
        {
            Vector2 centre = new Vector2(X + Width / 2f, Y + Height / 2f);
            Vector2 halfWidth = new Vector2((float)Math.Cos(Rotation), (float)Math.Sin(Rotation)) * (Width / 2f);
            Vector2 halfHeight = new Vector2(-(float)Math.Sin(Rotation), (float)Math.Cos(Rotation)) * (Height / 2f);
            return new Vector2[]
            {
                centre - halfWidth - halfHeight,
                centre + halfWidth - halfHeight,
                centre + halfWidth + halfHeight,
                centre - halfWidth + halfHeight
            };
        }

        private static void project(Vector2[] points, Vector2 axis, out float min, out float max)
        {
            min = max = Vector2.Dot(points[0], axis);
            for (int i = 1; i < points.Length; i++)
            {
                float distance = Vector2.Dot(points[i], axis);
                min = Math.Min(min, distance);
                max = Math.Max(max, distance);
            }
        }
    }
}
