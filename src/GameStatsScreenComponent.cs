/*
 * End-of-game statistics screen that scrolls four centred lines (enemies destroyed, shots fired,
 * shots hit, accuracy) upward over a translucent background, then shows a continue prompt. setData
 * stores the counts and derives accuracy, and the constructor calls it with zeros so the screen
 * starts with valid values. Update moves the text block up 2 pixels per call until its top line
 * passes y 150, which sets isDone. Draw renders the lines horizontally centred on x 640 and adds
 * the prompt once isDone is true. isDone is set to false only in the constructor.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace OVERKILL2
{
    public class GameStatsScreenComponent : DrawableGameComponent
    {
        public bool isDone
        {
            get;
            private set;
        }

        AlignedSpriteBatch spritebatch;
        Texture2D backgroud;
        Color backgroundColor;
        SpriteFont mainFont;

        Vector2 startingTextPosition;
        Vector2 pressStartVect;
        int textSpacing;

        String sShotsFired;
        String sShotsHit;
        String sEnemiesDestroyed;
        String sAccuracy;

        String done;

        int shotsFired;
        int shotsHit;
        int enemiesDestroyed;
        float accuracy;

        public bool skipEnabled;

        public GameStatsScreenComponent(Game game, SpriteFont theFont, Texture2D theBackground) : base(game)
        {
            mainFont = theFont;
            backgroud = theBackground;
            // Alpha 190 of 255 tints the background so it is drawn partly see-through over the
            // black clear.
            backgroundColor = new Color(255, 255, 255, 190);
            sShotsFired = "Total shots fired:  ";
            sShotsHit = "Number of shots hit:  ";
            sEnemiesDestroyed = "Number of enemies destroyed:  ";
            sAccuracy = "Your hit accuracy:  ";
            done = "Press Start to continue";

            setData(0, 0, 0);

            startingTextPosition = new Vector2(640, 750);
            // With the 23-character prompt, done.Length/2 is 11, so x is 629.
            pressStartVect = new Vector2(640 - done.Length/2, 550);
            textSpacing = 75;

            isDone = false;
        }

        public override void Initialize()
        {
            this.spritebatch = new AlignedSpriteBatch(Game.GraphicsDevice);
   
            base.Initialize();
        }

        public override void Update(GameTime gameTime)
        {
            // Starting from y 750 at 2 per update, the top line first drops below 150 after 301
            // updates (750 - 2 * 301 = 148), and scrolling stops there.
            if(!isDone)
                startingTextPosition.Y -= 2;
            if (startingTextPosition.Y < 150)
            {
                isDone = true;
            }

            base.Update(gameTime);
        }

        public override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(Color.Black);

            spritebatch.Begin();
            spritebatch.Draw(backgroud, new Vector2(640 - backgroud.Width/2, 360 - backgroud.Height/2), backgroundColor);
            spritebatch.DrawString(mainFont, sEnemiesDestroyed + enemiesDestroyed.ToString(), startingTextPosition, Color.White, Alignment.Center);
            spritebatch.DrawString(mainFont, sShotsFired + shotsFired.ToString(), startingTextPosition + new Vector2(0, textSpacing), Color.White, Alignment.Center);
            spritebatch.DrawString(mainFont, sShotsHit + shotsHit.ToString(), startingTextPosition + new Vector2(0, textSpacing * 2), Color.White, Alignment.Center);
            spritebatch.DrawString(mainFont, sAccuracy + accuracy.ToString("n2") + '%', startingTextPosition + new Vector2(0, textSpacing * 3), Color.White, Alignment.Center);
            if (isDone)
            {
                spritebatch.DrawString(mainFont, done, pressStartVect, Color.White, Alignment.Center);
            }
            spritebatch.End();
            base.Draw(gameTime);
        }

        public void setData(int shotsFired, int shotsHit, int enemiesDestroyed)
        {
            this.shotsFired = shotsFired;
            this.shotsHit = shotsHit;
            this.enemiesDestroyed = enemiesDestroyed;
            // Accuracy is a percentage, and with no shots it is 0 instead of a division by zero.
            // For example, 30 hits from 40 shots gives 75, which Draw shows as 75.00%.
            if (shotsFired != 0)
                accuracy = (float)shotsHit/(float)shotsFired * 100;
            else
                accuracy = 0;
        }
    }
}
