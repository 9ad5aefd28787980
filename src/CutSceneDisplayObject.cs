using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace OVERKILL2
{
    /// <summary>
    /// Plays the cut scene before a level: scene n is row n - 1 of the sheet, three 640x360
    /// frames side by side, each shown for a while at full screen. Once the last frame has been
    /// shown, it stays up with a prompt to press Start.
    /// </summary>
    public class CutSceneDisplayObject
    {
        const int frameWidth = 640;
        const int frameHeight = 360;
        const int framesPerScene = 3;
        /// <summary>
        /// Milliseconds each frame stays on screen.
        /// </summary>
        const float frameTime = 2000f;

        Texture2D cutSceneSheet;
        SoundEngine soundEngine;
        SpriteFont promptFont;

        int currentScene;
        int currentFrame;
        float timeOnFrame;

        public bool isDone { get; private set; }

        public CutSceneDisplayObject(Texture2D cutSceneSheet, SoundEngine soundEngine, SpriteFont promptFont)
        {
            this.cutSceneSheet = cutSceneSheet;
            this.soundEngine = soundEngine;
            this.promptFont = promptFont;
            setCutScene(1);
        }

        /// <summary>
        /// Readies scene n from its first frame.
        /// </summary>
        public void setCutScene(int sceneNumber)
        {
            currentScene = sceneNumber;
            currentFrame = 0;
            timeOnFrame = 0;
            isDone = false;
        }

        public void update(GameTime gameTime)
        {
            timeOnFrame += (float)gameTime.ElapsedGameTime.TotalMilliseconds;
            if (timeOnFrame >= frameTime)
            {
                timeOnFrame -= frameTime;
                if (currentFrame < framesPerScene - 1)
                {
                    currentFrame++;
                }
                else
                {
                    isDone = true;
                }
            }
        }

        public void draw(GameTime gameTime, AlignedSpriteBatch spritebatch)
        {
            spritebatch.Draw(cutSceneSheet, new Rectangle(0, 0, 1280, 720),
                new Rectangle(currentFrame * frameWidth, (currentScene - 1) * frameHeight, frameWidth, frameHeight), Color.White);
            if (isDone)
            {
                spritebatch.DrawString(promptFont, "PRESS START", new Vector2(640, 650), Color.White, Alignment.Center);
            }
        }
    }
}
