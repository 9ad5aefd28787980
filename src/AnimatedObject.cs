using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace OVERKILL2
{
    /// <summary>
    /// Plays a strip of frames from a sprite sheet once, then stops. The frames of one strip run
    /// down a column of the sheet: frame n is cut at (column offset, (startFrame + n) * frame
    /// height). explosionColumn names the column used until another is chosen, so its offset is
    /// explosionColumn * frame width; the fifth constructor argument, startFrame, is the row of the
    /// first frame (the moving ship starts on row 2, below its still frame in the top-left cell).
    /// setAnimate(int) moves to the column at that pixel offset (the boss types' 0, 120, 240), and
    /// setAnimate(int, float) to the column of that ship type. The frame is drawn at the
    /// destination's corner, times the scale.
    /// </summary>
    public class AnimatedObject
    {
        Texture2D spriteSheet;
        float scale;
        float frameTime;
        int frameCount;
        int startFrame;
        int frameWidth;
        int frameHeight;
        int columnOffset;

        int currentFrame;
        float timeOnFrame;
        float rotation;
        Vector2 origin;
        Rectangle destRect;

        /// <summary>
        /// True before the first start, after the last frame, and after stopAnimate; nothing is
        /// drawn while it is true.
        /// </summary>
        public bool isDone { get; private set; }

        public AnimatedObject(Texture2D spriteSheet, float scale, float frameTime, int frameCount, int startFrame,
                              int frameWidth, int frameHeight, Rectangle destRect, int explosionColumn)
        {
            this.spriteSheet = spriteSheet;
            this.scale = scale;
            this.frameTime = frameTime;
            this.frameCount = frameCount;
            this.startFrame = startFrame;
            this.frameWidth = frameWidth;
            this.frameHeight = frameHeight;
            this.destRect = destRect;
            this.columnOffset = explosionColumn * frameWidth;
            this.origin = Vector2.Zero;
            this.isDone = true;
        }

        /// <summary>
        /// Steps the frames by the elapsed time; after the last frame the animation is done.
        /// </summary>
        public void Update(GameTime gameTime)
        {
            if (isDone)
            {
                return;
            }
            timeOnFrame += (float)gameTime.ElapsedGameTime.TotalMilliseconds;
            while (!isDone && timeOnFrame >= frameTime)
            {
                timeOnFrame -= frameTime;
                currentFrame++;
                if (currentFrame >= frameCount)
                {
                    stopAnimate();
                }
            }
        }

        public void Draw(SpriteBatch spritebatch)
        {
            if (isDone)
            {
                return;
            }
            spritebatch.Draw(spriteSheet,
                new Vector2(destRect.X, destRect.Y),
                new Rectangle(columnOffset, (startFrame + currentFrame) * frameHeight, frameWidth, frameHeight),
                Color.White,
                rotation,
                origin,
                scale,
                SpriteEffects.None,
                0f);
        }

        /// <summary>
        /// Starts from the first frame; an animation that is still running carries on instead, so
        /// this can be called every frame to keep it looping.
        /// </summary>
        public void setAnimate()
        {
            if (!isDone)
            {
                return;
            }
            currentFrame = 0;
            timeOnFrame = 0;
            isDone = false;
        }

        /// <summary>
        /// Starts on the column at this pixel offset into the sheet.
        /// </summary>
        public void setAnimate(int frameOffset)
        {
            columnOffset = frameOffset;
            setAnimate();
        }

        /// <summary>
        /// Starts on the column of this ship type, turned by the rotation about the frame's centre,
        /// which is drawn on the destination's corner.
        /// </summary>
        public void setAnimate(int shipType, float rotation)
        {
            setRotation(rotation, new Vector2(frameWidth / 2, frameHeight / 2));
            setAnimate(shipType * frameWidth);
        }

        public void stopAnimate()
        {
            isDone = true;
        }

        public void setDestVect(Vector2 destination)
        {
            destRect.X = (int)destination.X;
            destRect.Y = (int)destination.Y;
        }

        public void setDestRect(Rectangle destination)
        {
            destRect = destination;
        }

        public void setRotation(float rotation)
        {
            this.rotation = rotation;
        }

        public void setRotation(float rotation, Vector2 origin)
        {
            this.rotation = rotation;
            this.origin = origin;
        }
    }
}
