// Stand-in for the Xbox LIVE gamer services (Guide, signed-in gamers, marketplace), which
// MonoGame does not ship and no package serves. It answers as an unpaid console with nobody
// signed in: trial mode holds while SimulateTrialMode is set, nobody may buy, the marketplace
// changes nothing, and message boxes are written to the console.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Microsoft.Xna.Framework.GamerServices
{
    public enum MessageBoxIcon
    {
        None,
        Error,
        Warning,
        Alert
    }

    /// <summary>
    /// Stand-in for Xbox LIVE: registering it is all a game needs to do here.
    /// </summary>
    public class GamerServicesComponent : GameComponent
    {
        public GamerServicesComponent(Game game)
            : base(game)
        {
        }
    }

    /// <summary>
    /// Stand-in for Xbox LIVE: the system guide of an unpaid console.
    /// </summary>
    public static class Guide
    {
        public static bool SimulateTrialMode { get; set; }

        /// <summary>
        /// Nothing is ever bought here, so trial mode lasts as long as it is simulated.
        /// </summary>
        public static bool IsTrialMode
        {
            get { return SimulateTrialMode; }
        }

        /// <summary>
        /// The guide never stays open: message boxes go to the console at once.
        /// </summary>
        public static bool IsVisible
        {
            get { return false; }
        }

        /// <summary>
        /// There is no marketplace to open, so nothing changes.
        /// </summary>
        public static void ShowMarketplace(PlayerIndex player)
        {
        }

        public static IAsyncResult BeginShowMessageBox(PlayerIndex player, string title, string text, IEnumerable<string> buttons,
                                                       int focusButton, MessageBoxIcon icon, AsyncCallback callback, object state)
        {
            Console.WriteLine(title + ": " + text);
            IAsyncResult result = Task.FromResult<object>(state);
            if (callback != null)
            {
                callback(result);
            }
            return result;
        }
    }

    /// <summary>
    /// Stand-in for Xbox LIVE: what a signed-in gamer is allowed to do.
    /// </summary>
    public class GamerPrivileges
    {
        public bool AllowPurchaseContent { get; internal set; }
    }

    /// <summary>
    /// Stand-in for Xbox LIVE: a gamer profile. Nobody is ever signed in here.
    /// </summary>
    public abstract class Gamer
    {
        public static SignedInGamerCollection SignedInGamers { get; } = new SignedInGamerCollection();
    }

    public class SignedInGamer : Gamer
    {
        public bool IsSignedInToLive { get; internal set; }
        public GamerPrivileges Privileges { get; } = new GamerPrivileges();
    }

    public class SignedInGamerCollection
    {
        /// <summary>
        /// The gamer signed in on that pad, or null when there is none, which is always here.
        /// </summary>
        public SignedInGamer this[PlayerIndex index]
        {
            get { return null; }
        }
    }
}
