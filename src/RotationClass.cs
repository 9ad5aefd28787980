/*
 * Helper for aiming something that turns gradually: it works out the angle from one point to
 * another, steps a stored rotation toward it by rotationSpeed on each call, and keeps all angles
 * wrapped into -π..π. RotateTowards records the last angle difference, and shouldFire reads that
 * stored value, so shouldFire reflects the most recent RotateTowards call.
 */
using System;
using Microsoft.Xna.Framework;

namespace OVERKILL2
{
    public class RotationClass
    {
        /// <summary>
        /// Set only by RotateTowards, as the wrapped difference plus π, so it lies between 0 and
        /// 2π.
        /// </summary>
        private double angleDifference;
        
        public float rotationSpeed { get; private set; }

        public RotationClass()
        {
            rotationSpeed = 0.01f;
        }

   
        /// <summary>
        /// The angle of the vector from pointB to pointA, less a quarter turn. For example, A = (0,
        /// 10) and B = (0, 0) gives atan2(10, 0) − π/2 = 0.
        /// </summary>
        public float AngleBetween(Vector2 pointA, Vector2 pointB)
        {
            float rotated = (float)Math.Atan2(pointA.Y - pointB.Y, pointA.X - pointB.X) - MathHelper.PiOver2;
            if (float.IsNaN(rotated))
            {
                return 0.0f;
            }
            return rotated;
        }

        /// <summary>
        /// Adds or subtracts whole turns until the value lies in -π..π. For example, 4 becomes 4 −
        /// 2π ≈ −2.28.
        /// </summary>
        public double RangeToPlusMinusPI(double ang)
        {
            while (ang < -Math.PI)
            {
                ang += 2 * Math.PI;
            }
            while (ang > Math.PI)
            {
                ang -= 2 * Math.PI;
            }
            return ang;
        }

        /// <summary>
        /// The cast truncates toward zero; for example, 1 radian gives 57.
        /// </summary>
        public int toDegrees(double radians)
        {
            return (int)(radians * (180.0 / Math.PI));
        }

        public double RotateTowards(Vector2 target, Vector2 source, double Rotation )
        {
            double rotated = RangeToPlusMinusPI(AngleBetween(target, source));
            double difference = RangeToPlusMinusPI( rotated - Rotation);
            // Stored for shouldFire before Rotation changes.
            angleDifference = difference + Math.PI;
            // Moves by exactly rotationSpeed per call, so with the default 0.01 a half turn takes
            // about 314 calls. Rotation is unchanged when the difference is exactly zero.
            if (difference > 0.0)
            {
                Rotation -= rotationSpeed;
            }
            else if (difference < 0.0)
            {
                Rotation += rotationSpeed;
            }
            return RangeToPlusMinusPI(Rotation);
        }

        /// <summary>
        /// Because the stored value lies between 0 and 2π, this is true only while it is below 1.
        /// </summary>
        public bool shouldFire()
        {
            if (angleDifference > -1.0 && angleDifference < 1.0)
            {
                return true;
            }
            return false;
        }

        public void setRotationSpeed(float speed)
        {
            this.rotationSpeed = speed;
        }

    }
}
