/*
 * Holds up to four debug strings set through the assignItem methods and draws each non-null one in
 * white with the given font, at rows 20 pixels apart from (100, 150) down to (100, 210). Draw
 * issues only DrawString calls, so the caller must have begun its SpriteBatch and must end it
 * afterwards.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace OVERKILL2
{
    class DebuggerDisplay
    {

        SpriteFont debugFont;
        string displayItem1;
        string displayItem2;
        string displayItem3;
        string displayItem4;

        Vector2 place1 = new Vector2(100, 150);
        Vector2 place2 = new Vector2(100, 170);
        Vector2 place3 = new Vector2(100, 190);
        Vector2 place4 = new Vector2(100, 210);

        public DebuggerDisplay(SpriteFont theFont)
        {
            debugFont = theFont;
            // A null slot is skipped in Draw, so passing null to an assignItem method hides that
            // row again.
            displayItem1 = displayItem2 = displayItem3 = displayItem4 = null;
        }
        public void Draw(SpriteBatch theSpriteBatch)
        {

            if (displayItem1 != null)
            {
                theSpriteBatch.DrawString(debugFont, displayItem1, place1, Color.White);
            }
            if (displayItem2 != null)
            {
                theSpriteBatch.DrawString(debugFont, displayItem2, place2, Color.White);
            }
            if (displayItem3 != null)
            {
                theSpriteBatch.DrawString(debugFont, displayItem3, place3, Color.White);
            }
            if(displayItem4 != null)
            {
                theSpriteBatch.DrawString(debugFont, displayItem4, place4, Color.White);
            }
        }

        public void assignItem1(String theItem)
        {
            displayItem1 = theItem;
        }
        public void assignItem2(String theItem)
        {
            displayItem2 = theItem;
        }
        public void assignItem3(String theItem)
        {
            displayItem3 = theItem;
        }
        public void assignItem4(String theItem)
        {
            displayItem4 = theItem;
        }
    }
}
