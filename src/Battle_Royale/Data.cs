/*
 * Holds the profile and the weapons data and changes the profile's counts; each grenade setter
 * stores its value and then raises its own event, so a listener learns which count changed and
 * reads the new value from Profile.
 */
using System;

namespace Battle_Royale
{
    /// <summary>
    /// The game's data: the player's profile and the weapons' data. The grenade setters tell listeners
    /// which count changed.
    /// </summary>
    public class Data
    {
        /// <summary>
        /// Raised after the matching count is stored, with no arguments.
        /// </summary>
        public event Action OnGrenadesChanged;
        public event Action OnSmokeGrenadeChanged;
        public event Action OnFlashGrenadeChanged;
        public event Action OnMolotovChanged;

        public Data(Weapons weapons)
        {
            Weapons = weapons;
        }

        public Profile Profile { get; } = new Profile();
        public Weapons Weapons { get; }

        /// <summary>
        /// Money changes raise no event; readers must fetch the value when they need it.
        /// </summary>
        public void SetMoney(int value)
        {
            Profile.money = value;
        }

        public void SetGrenades(int value)
        {
            Profile.grenadeCount = value;
            OnGrenadesChanged?.Invoke();
        }

        public void SetSmokeGrenades(int value)
        {
            Profile.smokeGrenadeCount = value;
            OnSmokeGrenadeChanged?.Invoke();
        }

        public void SetFlashGrenades(int value)
        {
            Profile.flashGrenadeCount = value;
            OnFlashGrenadeChanged?.Invoke();
        }

        public void SetMolotov(int value)
        {
            Profile.molotovCount = value;
            OnMolotovChanged?.Invoke();
        }
    }
}
