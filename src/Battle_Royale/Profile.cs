/*
 * Holds the player's money, grenade counts and opened slot indexes; the counts are kept as
 * ProtectedInt and read back as ints through GetDecrypted.
 */
using System.Collections.Generic;
using AntiCheat;

namespace Battle_Royale
{
    /// <summary>
    /// The player's money, grenades and opened weapon slots.
    /// </summary>
    public class Profile
    {
        public ProtectedInt money;
        public ProtectedInt grenadeCount;
        public ProtectedInt smokeGrenadeCount;
        public ProtectedInt flashGrenadeCount;
        public ProtectedInt molotovCount;

        /// <summary>
        /// Indexes of the weapon slots the player has opened.
        /// </summary>
        public List<int> openedSlots = new List<int>();

        /// <summary>
        /// Maps a type to its count field; any value outside the four named types returns 0.
        /// </summary>
        public int GetGrenadeCount(GrenadeType type)
        {
            switch (type)
            {
                case GrenadeType.Grenade:
                    return grenadeCount.GetDecrypted();
                case GrenadeType.SmokeGrenade:
                    return smokeGrenadeCount.GetDecrypted();
                case GrenadeType.FlashGrenade:
                    return flashGrenadeCount.GetDecrypted();
                case GrenadeType.Molotov:
                    return molotovCount.GetDecrypted();
                default:
                    return 0;
            }
        }

        /// <summary>
        /// True when the index is not opened: with openedSlots 0, 1 and 2, LackSlot(3) is true and
        /// LackSlot(1) is false; duplicate entries change nothing.
        /// </summary>
        public bool LackSlot(int index)
        {
            return !openedSlots.Contains(index);
        }
    }
}
