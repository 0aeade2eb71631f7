using System.Collections.Generic;

namespace Battle_Royale
{
    /// <summary>
    /// The network game; SelfPlayer is the local player, set when the player's character is in the game.
    /// </summary>
    public class NetGame
    {
        public Player SelfPlayer { get; set; }
    }

    public class Player
    {
        public Player(Character character)
        {
            Character = character;
        }

        public Character Character { get; }
    }

    public class Character
    {
        public Character(int viewId)
        {
            ViewId = viewId;
        }

        /// <summary>
        /// The character's network view id.
        /// </summary>
        public int ViewId { get; }
        public Pickup Pickup { get; } = new Pickup();
    }

    /// <summary>
    /// What the character picks up: the weapon module lying within reach, fitted onto a weapon on request.
    /// </summary>
    public class Pickup
    {
        private readonly Dictionary<SlotType, List<WeaponModule>> weaponModules = new Dictionary<SlotType, List<WeaponModule>>();

        /// <summary>
        /// Set by the game world when the character comes near a module.
        /// </summary>
        public WeaponModule ModuleInReach { get; set; }

        /// <summary>
        /// Fits the module within reach onto the weapon in that slot and shows the weapon's modules on its
        /// player slot.
        /// </summary>
        public void SetModule(SlotType type)
        {
            if (!weaponModules.TryGetValue(type, out var modules))
            {
                modules = new List<WeaponModule>();
                weaponModules[type] = modules;
            }

            modules.Add(ModuleInReach);
            Boot.UIRoot.Equipment.GetPlayerSlot(type).SetModules(modules);
        }
    }
}
