using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;

namespace OVERKILL2
{
    /// <summary>
    /// Checks what the gamer on a pad may do on Xbox LIVE.
    /// </summary>
    public static class PlayerPrivilage
    {
        /// <summary>
        /// True only when a gamer is signed in on that pad, is signed in to LIVE, and may
        /// purchase content.
        /// </summary>
        public static bool CanBuyGame(PlayerIndex player)
        {
            SignedInGamer gamer = Gamer.SignedInGamers[player];
            return gamer != null && gamer.IsSignedInToLive && gamer.Privileges.AllowPurchaseContent;
        }
    }
}
