/*
 * Turns polled gamepad and keyboard state into edge-triggered presses. Update moves each current
 * snapshot into the previous slot and polls again, and WasButtonPressed or WasKeyPressed return
 * true only on the frame a control goes from up to down. Update must run once per frame before any
 * check, or a press is reported over several frames or missed.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace OVERKILL2
{
    public static class ButtonHelper
    {
        const int NumberOfPlayers = 4;

        static GamePadState[] previousState = new GamePadState[NumberOfPlayers];
        static GamePadState[] currentState = new GamePadState[NumberOfPlayers];

        static KeyboardState previouskeyboardstate;
        static KeyboardState currentkeyboardstate;


        public static GamePadState[] PreviousState
        {
            get { return previousState; }
        }

        public static GamePadState[] CurrentState
        {
            get { return currentState; }
        }


        public static void Update()
        {
            for (int i = 0; i < NumberOfPlayers; i++)
            {
                previousState[i] = currentState[i];
                currentState[i] = GamePad.GetState((PlayerIndex)i);
            }

            previouskeyboardstate = currentkeyboardstate;
            currentkeyboardstate = Keyboard.GetState();
        }
        
        public static bool WasButtonPressed(PlayerIndex playerIndex, Buttons button)
        {
            // PlayerIndex One through Four are 0 through 3, matching the four array slots.
            int j = (int)playerIndex;

            return previousState[j].IsButtonUp(button) &&
                   currentState[j].IsButtonDown(button);
        }

        public static bool WasKeyPressed(Keys button)
        {
            return previouskeyboardstate.IsKeyUp(button) &&
                   currentkeyboardstate.IsKeyDown(button);
        }
    }
}
