/*
 * Tests for the equipment panel of the UI that `Boot.UIRoot` exposes. Each test builds a new
 * `Scene`, marks slots 0 to 2 as opened in the profile and calls `Init`. It then drives the panel
 * by clicking named buttons or calling its methods. The checks cover the slot groups `Init` builds
 * and locks, the selection that `UpdateInput` publishes, fitting a module, ammo text, rarity
 * backgrounds, and the order of animator triggers across engine frames.
 */
using System.Linq;
using Battle_Royale;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EquipmentTests
{
    private readonly Scene scene = new Scene();
    /// <summary>
    /// Field initializers run in textual order, so this is read only after the new `Scene` above
    /// has been built.
    /// </summary>
    private readonly UIEquipment equipment = Boot.UIRoot.Equipment;

    public EquipmentTests()
    {
        // Opened slots are indices; the first test expects groups 0 to 2 unlocked and groups 3 to
        // 5 locked.
        Boot.Data.Profile.openedSlots.AddRange(new[] { 0, 1, 2 });
        equipment.Init();
    }

    /// <summary>
    /// Reads `activeSelf`, so it reports the object's own flag and ignores whether its parents are
    /// active.
    /// </summary>
    private static bool Shown(object owner, string field)
    {
        return Scene.Get<Component>(owner, field).gameObject.activeSelf;
    }

    [Fact]
    public void InitClonesTheMissingGroupsOnceAndLocksTheLackingSlots()
    {
        // This is a second `Init`, on top of the constructor's; still finding six groups shows
        // that repeating it adds no clones.
        equipment.Init();
        var groups = Scene.Get<GameObject>(equipment, "slotGroupContainer").GetComponentsInChildren<UIWeaponSlotGroup>();
        Assert.Equal(6, groups.Length);
        Assert.All(groups, group => Assert.Same(group.transform, group.PlayerSlot.transform.parent));
        // Groups follow slot order: index 5 holds `Heavy` and index 3 holds `Automatics`.
        Assert.Same(groups[5].PlayerSlot, equipment.GetPlayerSlot(SlotType.Heavy));
        Assert.Same(groups[3].PickupSlot, equipment.GetPickupSlot(SlotType.Automatics));
        Assert.Equal(new[] { false, false, false, true, true, true }, groups.Select(group => Shown(group.PlayerSlot, "lockImage")));
        Assert.DoesNotContain(groups, group => group.PickupSlot.gameObject.activeSelf || group.ModuleSlot.gameObject.activeSelf);
    }

    [Fact]
    public void ClicksArePublishedByOneUpdateInput()
    {
        var seen = "";
        // The handler keeps a snapshot of the selection at the moment the event fires.
        equipment.UpdateInputEvent += (sender, args) => seen = $"{equipment.SelectedPlayerSlot} {equipment.SelectedPickupSlot} {equipment.SelectWeapon}";
        // The rifle pickup is shown first so that its slot button is there to click.
        equipment.ShowPickup(SlotType.Rifles, new Sprite(), WeaponRarity.Rare);
        Scene.Click(equipment.GetPlayerSlot(SlotType.Pistols), "btnSlot");
        Scene.Click(equipment.GetPickupSlot(SlotType.Rifles), "btnSlot");

        // The clicks only record a selection; the first `UpdateInput` publishes it, and the second
        // publishes the cleared state.
        equipment.UpdateInput();
        Assert.Equal("Pistols Rifles True", seen);
        equipment.UpdateInput();
        Assert.Equal("Unknown Unknown False", seen);
    }

    [Fact]
    public void TheModuleButtonFitsTheModuleInReach()
    {
        // The module button fits whatever is in the character's reach, so it is set to match the
        // module shown.
        scene.Character.Pickup.ModuleInReach = WeaponModule.Silencer;
        equipment.ShowPickupModule(SlotType.Rifles, WeaponModule.Silencer);
        Assert.Equal("SilencerIcon", Scene.Get<Image>(equipment.GetModuleSlot(SlotType.Rifles), "icon").sprite.name);

        Scene.Click(equipment.GetModuleSlot(SlotType.Rifles), "button");
        var slot = equipment.GetPlayerSlot(SlotType.Rifles);
        // The fitted silencer makes the slot's modules group visible, showing the silencer icon
        // and not the optic icon.
        Assert.True(Scene.Get<GameObject>(slot, "modules").activeSelf && Shown(slot, "silencerModuleIcon"));
        Assert.False(Shown(slot, "opticModuleIcon"));
    }

    [Fact]
    public void SlotShowsAmmoFormsAndOneRarityBackground()
    {
        var slot = equipment.GetPlayerSlot(SlotType.Rifles);
        // Ammo text reads "clip / reserve". With an empty clip it shows only the reserve. With
        // both at zero it is empty and the ammo image is disabled.
        slot.SetAmmo(12, 90);
        Assert.Equal("12 / 90", Scene.Text(slot, "textSlot"));
        slot.SetAmmo(0, 90);
        Assert.Equal("90", Scene.Text(slot, "textSlot"));
        slot.SetAmmo(0, 0);
        Assert.Equal("", Scene.Text(slot, "textSlot"));
        Assert.False(Scene.Get<Image>(slot, "ammoImage").enabled);

        slot.SetWeaponRarity(WeaponRarity.VeryRare);
        // The backgrounds are in rarity order; exactly one, `VeryRare`, should be visible.
        var backgrounds = new[] { "normalBackground", "rareBackground", "veryRareBackground", "epicBackground" };
        Assert.Equal(new[] { false, false, true, false }, backgrounds.Select(field => Shown(slot, field)));
    }

    [Fact]
    public void SelectingPlaysEquipTwoFramesAfterTheOthersGoInactive()
    {
        equipment.GetPlayerSlot(SlotType.Rifles).SetSelected(true);
        var melees = Scene.Get<Animator>(equipment.GetPlayerSlot(SlotType.Melees), "animator");
        var rifles = Scene.Get<Animator>(equipment.GetPlayerSlot(SlotType.Rifles), "animator");
        // After one quarter-second frame, every slot, the selected one included, has had
        // `equipInactive`. Only the selected rifle gets `equipWeapon`, one frame later.
        FlushTests.Frames(1);
        Assert.Equal(new[] { "equipInactive" }, rifles.triggers);
        FlushTests.Frames(1);
        Assert.Equal(new[] { "equipInactive", "equipWeapon" }, rifles.triggers);
        Assert.Equal(new[] { "equipInactive" }, melees.triggers);
    }
}
