using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace OVERKILL2
{
    /// <summary>
    /// A SpriteBatch that can also place text around a point by Alignment flags, so centred
    /// prompts such as PRESS START need no measuring at the call site.
    /// </summary>
    public class AlignedSpriteBatch : SpriteBatch
    {
        public AlignedSpriteBatch(GraphicsDevice graphicsDevice)
            : base(graphicsDevice)
        {
        }

        /// <summary>
        /// HorizontalCenter and Right move the text left by half or all of its measured width;
        /// VerticalCenter and Bottom move it up by half or all of its height. Left and Top are 0,
        /// so they move nothing.
        /// </summary>
        public void DrawString(SpriteFont spriteFont, string text, Vector2 position, Color color, Alignment alignment)
        {
            Vector2 size = spriteFont.MeasureString(text);
            Vector2 offset = Vector2.Zero;

            if (alignment.HasFlag(Alignment.Right))
            {
                offset.X = size.X;
            }
            else if (alignment.HasFlag(Alignment.HorizontalCenter))
            {
                offset.X = size.X / 2;
            }

            if (alignment.HasFlag(Alignment.Bottom))
            {
                offset.Y = size.Y;
            }
            else if (alignment.HasFlag(Alignment.VerticalCenter))
            {
                offset.Y = size.Y / 2;
            }

            // Whole pixels keep the glyphs sharp.
            this.DrawString(spriteFont, text, new Vector2((int)(position.X - offset.X), (int)(position.Y - offset.Y)), color);
        }
    }
}
