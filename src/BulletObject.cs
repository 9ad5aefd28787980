using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace OVERKILL2
{
    /// <summary>
    /// A reusable projectile: fire or fireAtVector makes it alive, Update moves it, and
    /// RemoveBullet resets it so it can be fired again.
    /// </summary>
    public class BulletObject : SpriteClass
    {
        #region Private Fields

        /// <summary>
        /// Bomb drift components; RemoveBullet restores these starting values so every bomb begins
        /// the same arc.
        /// </summary>
        private int VectorX = 20;
        private int VectorY = 0;
        public bool BulletisBomb = false;
        /// <summary>
        /// Static, so all bullets share one table; its index matches the bulletType given to
        /// chooseBullet, 0 to 25.
        /// </summary>
        public static Rectangle[] bulletSourceRect;
        #endregion

        #region Constructor

        public BulletObject(Texture2D spriteTexture)
        {
            bulletSourceRect = new Rectangle[26];
            isAlive = false;

            SpriteTexture = spriteTexture;
            
            Scale = 1;

            // Parks the bullet at (-100,-100), outside the window, while it is not alive.
            Position = new Vector2(-100);
        }

        #endregion

        #region Update and Draw

        public override void Update(GameTime gameTime)
        {
            // A bomb's velocity is replaced every frame, whatever it was fired with: the first
            // frame gives (19,1)/2 = (9.5,0.5), and after 20 frames it settles at (0,4), a
            // straight fall.
            if (BulletisBomb)
            {
                Velocity = UpdateVelocity();
            }

            if (isAlive)
            {
                Position += Velocity;

                // Bullet movement when it is in the down direction
                if (Position.Y > GraphicsHeight)
                {
                    // Crossing any window edge frees the bullet. The tests use the top-left
                    // corner, so a bullet leaving by the top or left goes at once, and one leaving
                    // by the bottom or right goes only when that corner passes.
                    RemoveBullet();
                }

                // Bullet movement when it is in the up direction
                if (Position.Y < 0)
                {
                    RemoveBullet();
                }

                // Bullet movement when it is in the right direction
                if (Position.X > GraphicsWidth)
                {
                    RemoveBullet();
                }

                // Bullet movement when it is in the left direction
                if (Position.X < 0)
                {
                    RemoveBullet();
                }
            }

            // Runs for dead bullets too, so SpriteRect follows the parked position.
            base.Update(gameTime);

        }

        public override void Draw(GameTime gameTime, SpriteBatch spritebatch)
        {
            if (isAlive)
            {
                // Drawn at the truncated SpriteRect corner with origin (0,0), so rotation pivots
                // on the top-left corner; 0.9 is the layer depth.
                spritebatch.Draw(SpriteTexture, new Vector2(SpriteRect.X, SpriteRect.Y), sourceRect, Color.White, rotation, new Vector2(0, 0), this.Scale, SpriteEffects.None, 0.9f);
            }

            base.Draw(gameTime, spritebatch);
        }
        #endregion

        #region Public Methods

        public void fire(Rectangle firing, Vector2 velocity, int bulletType, float bulletSpeed)
        {
            isAlive = true;
            // chooseBullet must run first, because the centring uses the new sourceRect. A 64-wide
            // firer with type 0 (13 wide) gives an X offset of 32 - 6 = 26.
            chooseBullet(bulletType);
            Position.X = (firing.X) + ((firing.Width / 2) - (sourceRect.Width / 2));
            Position.Y = (firing.Y) + ((firing.Height / 2) - (sourceRect.Height / 2));

            // velocity is scaled, not normalized, so a (1,0) direction at speed 8 moves 8 pixels
            // per update.
            this.Velocity = velocity * bulletSpeed;
   
            SpriteRect = new Rectangle((int)Position.X, (int)Position.Y, (int)(sourceRect.Width * Scale), (int)(sourceRect.Height * Scale));
        
        }

        public void fire(Rectangle firing, Vector2 posToFireFrom, Vector2 velocity, int bulletType, float bulletSpeed)
        {
            isAlive = true;

            // Here posToFireFrom is an offset from the firer's top-left corner, not from its
            // centre.
            Position.X = (firing.X) + (posToFireFrom.X);
            Position.Y = (firing.Y) + (posToFireFrom.Y);

            this.Velocity = velocity * bulletSpeed;
            
            // Must come before the SpriteRect below, which is sized from the chosen sourceRect.
            chooseBullet(bulletType);

            SpriteRect = new Rectangle((int)Position.X, (int)Position.Y, (int)(sourceRect.Width * Scale), (int)(sourceRect.Height * Scale)); 
        
        }

        private Vector2 UpdateVelocity()
        {
            if (VectorX > 0 )
            {
                VectorX--;
            }

            if(VectorY < 8)
            {
                VectorY++;
            }
            
            // Halving means X falls from 9.5 to 0 and Y climbs to 4 pixels per update.
            return new Vector2(VectorX, VectorY) / 2;
        }

        /// <summary>
        /// Aims from the firer's centre toward theFiredAt at a fixed speed of 5. If the target is
        /// that centre itself there is no direction, and the bullet is not fired.
        /// </summary>
        public void fireAtVector(Vector2 theFiredAt, Rectangle theFiredFrom, int bulletType)
        {
            isAlive = true;
            //make the Players rectangle the starting point of the bullet
            Position.X = theFiredFrom.X + (theFiredFrom.Width / 2);
            Position.Y = theFiredFrom.Y + (theFiredFrom.Height / 2);
            //make the target the difference between firer and targeted. This will say where to go in one unit
            Velocity.X = theFiredAt.X - (theFiredFrom.X + (theFiredFrom.Width / 2));
            Velocity.Y = theFiredAt.Y - (theFiredFrom.Y + (theFiredFrom.Height / 2));
            chooseBullet(bulletType);
            // A zero vector would normalize to NaN and the bullet would never leave the screen.
            if (Velocity == Vector2.Zero)
            {
                RemoveBullet();
                return;
            }

            //Now normalize the vector so the magnatude of the vector is one, this makes it easier to scale the vector to wanted length
            Velocity.Normalize();
            //Scale so the vector is equal to our weapons bullet speed
            Velocity = Velocity * 5;

        }

        /// <summary>
        /// Aims from theFiredFrom plus posToFireFrom, scaled to bulletSpeed: a target 30 right and
        /// 40 down at speed 10 gives a velocity of (6,8).
        /// </summary>
        public void fireAtVector(Vector2 theFiredAt, Rectangle theFiredFrom, Vector2 posToFireFrom, int bulletType, float bulletSpeed)
        {
            isAlive = true;
            //make the player bullet the starting point of the bullet
            Position.X = theFiredFrom.X + posToFireFrom.X;
            Position.Y = theFiredFrom.Y + posToFireFrom.Y;
            //make the target the difference between firer and targeted. This will say where to go in one unit
            Velocity.X = theFiredAt.X - (theFiredFrom.X + posToFireFrom.X);
            Velocity.Y = theFiredAt.Y - (theFiredFrom.Y + posToFireFrom.Y);
            chooseBullet(bulletType);
            // As above, a target on the firing point does not fire.
            if (Velocity == Vector2.Zero)
            {
                RemoveBullet();
                return;
            }

            //Now normalize the vector so the magnatde of the vector is one, this makes it easier to scale the vector to wanted length
            Velocity.Normalize();
            //Scale so the vector is equal to our weapons bullet speed
            Velocity = Velocity * bulletSpeed;
        }

        /// <summary>
        /// Resets every per-shot field, including the bomb drift, so a reused bullet does not
        /// inherit the last shot's arc or rotation.
        /// </summary>
        public void RemoveBullet()
        {
            BulletisBomb = false;
            Position = new Vector2(-100);
            isAlive = false;
            rotation = 0;
            VectorX = 20;
            VectorY = 0;
        }

        /// <summary>
        /// Sets sourceRect to the sprite-sheet cell for bulletType; a value outside 0 to 25 matches
        /// no case and keeps the previous cell.
        /// </summary>
        public void chooseBullet(int bulletType)
        {
            switch (bulletType)
            {

                case 0:

                    bulletSourceRect[0] = sourceRect = new Rectangle(10, 6, 13, 12);

                    break;
                case 1:

                    bulletSourceRect[1] = sourceRect = new Rectangle(43, 5, 29, 16);

                    break;
                case 2:

                    bulletSourceRect[2] = sourceRect = new Rectangle(92, 6, 38, 10);

                    break;
                case 3:

                    bulletSourceRect[3] = sourceRect = new Rectangle(10, 32, 13, 12);

                    break;
                case 4:

                    bulletSourceRect[4] = sourceRect = new Rectangle(44, 32, 27, 14);

                    break;
                case 5:

                    bulletSourceRect[5] = sourceRect = new Rectangle(95, 31, 37, 10);

                    break;
                case 6:

                    bulletSourceRect[6] = sourceRect = new Rectangle(10, 58, 16, 14);

                    break;
                case 7:

                    bulletSourceRect[7] = sourceRect = new Rectangle(45, 59, 27, 14);

                    break;
                case 8:

                    bulletSourceRect[8] = sourceRect = new Rectangle(88, 58, 44, 14);

                    break;
                case 9:

                    bulletSourceRect[9] = sourceRect = new Rectangle(11, 86, 14, 14);

                    break;
                case 10:

                    bulletSourceRect[10] = sourceRect = new Rectangle(46, 86, 18, 14);

                    break;
                case 11:

                    bulletSourceRect[11] = sourceRect = new Rectangle(87, 87, 14, 14);

                    break;
                case 12:

                    bulletSourceRect[12] = sourceRect = new Rectangle(116, 86, 22, 14);

                    break;
                case 13:

                    bulletSourceRect[13] = sourceRect = new Rectangle(8, 109, 40, 20);

                    break;
                case 14:

                    bulletSourceRect[14] = sourceRect = new Rectangle(55, 110, 18, 17);

                    break;
                case 15:

                    bulletSourceRect[15] = sourceRect = new Rectangle(86, 119, 16, 16);

                    break;
                case 16:

                    bulletSourceRect[16] = sourceRect = new Rectangle(118, 118, 20, 15);

                    break;
                case 17:

                    bulletSourceRect[17] = sourceRect = new Rectangle(5, 140, 10, 10);

                    break;
                case 18:

                    bulletSourceRect[18] = sourceRect = new Rectangle(25, 140, 10, 10);

                    break;
                case 19:

                    bulletSourceRect[19] = sourceRect = new Rectangle(48, 141, 10, 10);

                    break;
                case 20:

                    bulletSourceRect[20] = sourceRect = new Rectangle(3, 168, 14, 27);

                    break;
                case 21:

                    bulletSourceRect[21] = sourceRect = new Rectangle(30, 169, 14, 27);

                    break;
                case 22:

                    bulletSourceRect[22] = sourceRect = new Rectangle(56, 169, 14, 27);

                    break;
                case 23:

                    bulletSourceRect[23] = sourceRect = new Rectangle(76, 145, 10, 38);

                    break;
                case 24:

                    bulletSourceRect[24] = sourceRect = new Rectangle(105, 147, 10, 38);

                    break;
                case 25:

                    bulletSourceRect[25] = sourceRect = new Rectangle(130, 145, 10, 38);

                    break;
            }

        }

        #endregion
    }
}
