/*
 * Enumerates grenade kinds and their network throw actions, weapon slot categories, weapon modules
 * and rarities, plus the slot handler delegate.
 */
namespace Battle_Royale
{
    public enum GrenadeType
    {
        Grenade,
        SmokeGrenade,
        FlashGrenade,
        Molotov
    }

    /// <summary>
    /// Listed in the same order as GrenadeType.
    /// </summary>
    public enum GrenadeNetActionType
    {
        GrenadeThrow,
        SmokeGrenadeThrow,
        FlashGrenadeThrow,
        MolotovThrow
    }

    /// <summary>
    /// Unknown and Empty come before the weapon categories, and MaxType after them.
    /// </summary>
    public enum SlotType
    {
        Unknown,
        Empty,
        Melees,
        Pistols,
        Shotguns,
        Automatics,
        Rifles,
        Heavy,
        MaxType
    }

    public enum WeaponModule
    {
        ColimatorAim,
        OpticAim,
        Lcu,
        Silencer
    }

    public enum WeaponRarity
    {
        Normal,
        Rare,
        VeryRare,
        Epic
    }

    public delegate void UISlotHandler(SlotType type);
}
