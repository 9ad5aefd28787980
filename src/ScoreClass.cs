using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace OVERKILL2
{
    /// <summary>
    /// The HUD: the score as text, with a row of small ship icons under it for the lives left.
    /// </summary>
    public class ScoreClass
    {
        SpriteFont scoreFont;
        Vector2 position;
        Texture2D lifeIcon;
        int maxLives;
        int lives;

        /// <summary>
        /// Icons are drawn at this size and spacing, whatever the icon texture's size.
        /// </summary>
        const int iconWidth = 32;
        const int iconHeight = 24;
        const int iconSpacing = 36;

        public int score { get; private set; }

        public ScoreClass(SpriteFont theFont, Vector2 position, Texture2D lifeIcon, int maxLives)
        {
            this.scoreFont = theFont;
            this.position = position;
            this.lifeIcon = lifeIcon;
            this.maxLives = maxLives;
            this.lives = maxLives;
            this.score = 0;
        }

        public void addToScore(int points)
        {
            score += points;
        }

        public void resetScore()
        {
            score = 0;
        }

        public void livesToDraw(int lives)
        {
            this.lives = lives;
        }

        public void Draw(SpriteBatch spritebatch)
        {
            spritebatch.DrawString(scoreFont, "Score: " + score.ToString(), position, Color.White);
            // Never more icons than maxLives, and none once the lives have run out.
            for (int i = 0; i < MathHelper.Min(lives, maxLives); i++)
            {
                spritebatch.Draw(lifeIcon, new Rectangle((int)position.X + i * iconSpacing, (int)(position.Y + scoreFont.LineSpacing), iconWidth, iconHeight), Color.White);
            }
        }
    }
}
