using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;

namespace OVERKILL2
{
    /// <summary>
    /// Base for on-screen sprites: subclasses move Position and Velocity, and Update rebuilds the
    /// collision rectangles from them.
    /// </summary>
    public abstract class SpriteClass
    {
        //dimensions of game window
        protected const int GraphicsWidth = 1280;
        /// <summary>
        /// The window is fixed at 1280x720; bullets use these bounds to decide when they have left
        /// the screen.
        /// </summary>
        protected const int GraphicsHeight = 720;

        public Rectangle sourceRect { get; protected set; }

        protected float Speed;

        public float rotation;

        public float Scale;  //gives us the ability to scale what we seee on the screen thus giving the sense 
        //of perspective.
        protected Texture2D SpriteTexture;
        public Vector2 Position;  //where the sprite is on the screen
        public Vector2 Velocity;  //how fasts the sprite is moving
        //aPositionAdjusted is used to update the rotated collision rectangle when the sprite is moved to a new
        //place.
        protected Vector2 aVecPositionAdjusted;
        protected Rectangle aPositionAdjusted;

        public Rectangle SpriteRect; //used for default collision set to sourceRect of a texure.
        public RotatedRectangle rotatedCollisionRect;//used for rotated collision objects and drawing rectangles

        public bool isAlive;

        public SoundEngine soundEngine;


        public SpriteClass()
        {
            rotatedCollisionRect = new RotatedRectangle(new Rectangle((int)Position.X, (int)Position.Y,
                (int)(sourceRect.Width * Scale), (int)(sourceRect.Height * Scale)), (float)(rotation + Math.PI));
            isAlive = false;
            Scale = 1.0f;
        }

        /// <summary>
        /// SpriteRect is rebuilt every frame from Position, sourceRect and Scale, truncated to
        /// whole pixels: a 13x12 source at Scale 1.5 gives 19x18. aPositionAdjusted moves the
        /// rotated rectangle's corner to its centre, so X 100 with width 40 gives 120.
        /// </summary>
        public virtual void Update(GameTime gameTime)
        {
            //update SpriteRect
            this.SpriteRect = new Rectangle((int)Position.X, (int)Position.Y, (int)(sourceRect.Width * Scale), (int)(sourceRect.Height * Scale));
            //upadte rotated collision rectangle
            this.aPositionAdjusted = new Rectangle(rotatedCollisionRect.X + rotatedCollisionRect.Width/2, rotatedCollisionRect.Y + rotatedCollisionRect.Height/2,
                rotatedCollisionRect.Width, rotatedCollisionRect.Height);
            
        }

        public virtual void Draw(GameTime gameTime, SpriteBatch spritebatch)
        {

        }

        public void LoadSpriteImage(ContentManager theContentManager, string assetName)
        {

            SpriteTexture = theContentManager.Load<Texture2D>(assetName);
        }

        public void setSoundEngine(SoundEngine soundEngine)
        {
            this.soundEngine = soundEngine;
        }
    }

}
