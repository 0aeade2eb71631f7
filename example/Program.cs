/*
 * Drives the game's UI scripts from a console. The Scene constructor activates the scene first, so
 * Boot's static Data, UIRoot, Localization and NetGame exist before any line here reads them. Each
 * section then sets profile values through Boot.Data, clicks buttons found by their private field
 * names and prints the fields it reads back. All sections share one clock, one profile and the
 * engine's coroutine list, so a later section starts from the time and counts that earlier ones
 * left.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Battle_Royale;
using GameNetwork;
using UnityEngine;
using UnityEngine.UI;

// Plays the engine: loads the scene through Boot, then runs each job by frames and clicks and prints what
// the UI shows.
var scene = new Scene();
// Boot.Awake ran inside the Scene constructor when the root was activated, but SelfPlayer is
// assigned after that, so this read needs the constructor to have finished.
Console.WriteLine("Boot woke: language " + Boot.Localization.Language + ", view id " + Boot.NetGame.SelfPlayer.Character.ViewId);

Console.WriteLine("\n== Flush, frames of 0.25 s");
// Scene.Get finds the field by name in the type or its base types, private ones included; a
// misspelt name makes First throw.
var image = Scene.Get<Image>(scene.Flush, "_image");
int shownFades = 0;
RunFades(2f);
// Deactivating sends OnDisable to the enabled behaviours on this object and its self-active
// children, and drops every coroutine those MonoBehaviours own from the engine's list; activating
// sends OnEnable again.
scene.Flush.gameObject.SetActive(false);
Console.WriteLine("  deactivated");
RunFades(1f);
scene.Flush.gameObject.SetActive(true);
Console.WriteLine("  activated again");
RunFades(1f);

Console.WriteLine("\n== Grenade shop");
var panels = Scene.Get<List<UIGrenadesPanel>>(scene.Shop, "grenadePanels");
// Scene adds one panel per GrenadeType in enum order, so the enum value is the panel's index:
// SmokeGrenade is 1.
var smokePanel = panels[(int)GrenadeType.SmokeGrenade];
// SetMoney raises no event, so the money is stored before SetEnabled(true) shows the shop and runs
// its OnShow.
Boot.Data.SetMoney(1000);
scene.Shop.SetEnabled(true);
ShowShop("opened");
// A click reaches the button only while its object is active in the hierarchy and its behaviour is
// enabled; otherwise it is dropped without effect.
Click(smokePanel, "rightButton", 2);
ShowShop("right twice on smoke");
Click(smokePanel, "leftButton", 3);
ShowShop("left on smoke down to 1 and once more");
Click(panels[(int)GrenadeType.FlashGrenade], "rightButton", 2);
Click(panels[(int)GrenadeType.FlashGrenade], "buyButton", 1);
ShowShop("right twice on flash, then Buy on flash");
Click(smokePanel, "rightButton", 2);
Click(smokePanel, "buyButton", 1);
ShowShop("Buy 3 smoke grenades");
scene.Shop.SetEnabled(false);
scene.Shop.SetEnabled(true);
Click(panels[(int)GrenadeType.Molotov], "rightButton", 1);
Click(panels[(int)GrenadeType.Grenade], "buyButton", 1);
ShowShop("closed and reopened, right on molotov, Buy 1 grenade");
// The setter raises OnLanguageChanged; Localization.Get then reads the column whose header
// matches, so the name must be one of the header's languages.
Boot.Localization.Language = "Russian";
ShowShop("language Russian");
Boot.Localization.Language = "English";

Console.WriteLine("\n== Battle grenade picker");
var battle = Boot.UIRoot.GrenadesBattle;
var selector = Scene.Get<UIGrenadeBattleButton>(battle, "selectedButton");
var tabButtons = Scene.Get<List<UIGrenadeBattleButton>>(battle, "buttons");
// Each setter stores its count and raises only its own event, here before the picker is shown.
Boot.Data.SetGrenades(2);
Boot.Data.SetSmokeGrenades(0);
Boot.Data.SetFlashGrenades(1);
Boot.Data.SetMolotov(3);
battle.SetEnabled(true);
ShowPicker("shown");
Click(selector, "button", 1);
ShowPicker("selector clicked");
Click(selector, "button", 1);
ShowPicker("selector clicked again");
Click(selector, "button", 1);
Click(tabButtons[2], "button", 1);
ShowPicker("tab opened, molotov picked");
Boot.Data.SetSmokeGrenades(4);
ShowPicker("smoke count set to 4");
Throw("throw");
Boot.Data.SetMolotov(0);
Throw("molotov count 0, throw");
battle.ShowGrenadeButton(false);
Console.WriteLine("ShowGrenadeButton(false): throw button active " + Scene.Get<ButtonAdvanced>(battle, "grenadeThrowButton").gameObject.activeSelf);

Console.WriteLine("\n== Equipment");
var equipment = Boot.UIRoot.Equipment;
var container = Scene.Get<GameObject>(equipment, "slotGroupContainer");
// Marks slot indexes 0, 1 and 2 as opened, so Profile.LackSlot is true for any other index.
Boot.Data.Profile.openedSlots.AddRange(new[] { 0, 1, 2 });
// The scene holds Group0 and Group1; the two Init calls show what Init leaves in the container on
// a first and on a repeated call.
equipment.Init();
ShowGroups("Init with 2 groups in the container");
equipment.Init();
ShowGroups("Init again");
equipment.UpdateInputEvent += (sender, args) => Console.WriteLine($"UpdateInput: player slot {equipment.SelectedPlayerSlot}, pickup slot {equipment.SelectedPickupSlot}, select weapon {equipment.SelectWeapon}");
equipment.ShowPickup(SlotType.Rifles, new Sprite { name = "RifleIcon" }, WeaponRarity.Normal);
Click(equipment.GetPlayerSlot(SlotType.Pistols), "btnSlot", 1);
Click(equipment.GetPickupSlot(SlotType.Rifles), "btnSlot", 1);
Console.WriteLine("clicked the Pistols player slot and the Rifles pickup slot");
equipment.UpdateInput();
equipment.UpdateInput();
foreach (var rarity in Enum.GetValues<WeaponRarity>())
{
    equipment.ShowPickup(SlotType.Rifles, new Sprite { name = "RifleIcon" }, rarity);
    var pickup = equipment.GetPickupSlot(SlotType.Rifles);
    var shown = new[] { "normalBackground", "rareBackground", "veryRareBackground", "epicBackground" }.Where(field => Scene.Get<Image>(pickup, field).gameObject.activeSelf);
    Console.WriteLine($"ShowPickup {rarity}: {Scene.Get<Image>(pickup, "iconWeapon").sprite.name} on {string.Join(", ", shown)}");
}

// Pickup.SetModule appends whatever ModuleInReach holds when it runs to that slot's list and
// passes the whole list to the player slot, so the value must be in place before anything calls
// it.
scene.Character.Pickup.ModuleInReach = WeaponModule.OpticAim;
equipment.ShowPickupModule(SlotType.Rifles, WeaponModule.OpticAim);
var moduleButton = equipment.GetModuleSlot(SlotType.Rifles);
Console.WriteLine($"ShowPickupModule: module button shown {moduleButton.gameObject.activeSelf} with {Scene.Get<Image>(moduleButton, "icon").sprite.name}");
Click(moduleButton, "button", 1);
var rifleSlot = equipment.GetPlayerSlot(SlotType.Rifles);
ShowSlot("module button clicked, Rifles player slot");
rifleSlot.SetWeaponIcon(new Sprite { name = "RifleIcon" });
foreach (var (clip, ammo) in new[] { (12, 90), (0, 90), (0, 0) })
{
    rifleSlot.SetAmmo(clip, ammo);
    ShowSlot($"SetAmmo({clip}, {ammo})");
}

rifleSlot.SetSelected(true);
ShowTriggers("SetSelected(true)");
// Each frame of 0.25 s raises the frame count, which lets coroutines waiting on yield null, such
// as those from Boot.WaitFrames, resume.
Engine.Frame(0.25f);
ShowTriggers("one frame later");
Engine.Frame(0.25f);
ShowTriggers("two frames later");
rifleSlot.SetEmpty();
ShowSlot("SetEmpty");

void RunFades(float seconds)
{
    // end is fixed once; each pass prints, checks the time, then runs a frame. The first call
    // starts at 0 s, so RunFades(2f) checks at 0, 0.25 … 2.00: nine checks and eight frames.
    for (float end = Time.time + seconds; ; Engine.Frame(0.25f))
    {
        for (; shownFades < image.alphaFades.Count; shownFades++)
        {
            Console.WriteLine($"  {Time.time:0.00} s: fade to alpha {image.alphaFades[shownFades]}");
        }

        if (Time.time >= end)
        {
            return;
        }
    }
}

void Click(Component owner, string field, int times)
{
    for (int i = 0; i < times; i++)
    {
        Scene.Click(owner, field);
    }
}

void ShowShop(string title)
{
    var profile = Boot.Data.Profile;
    Console.WriteLine($"{title}: money {profile.money.GetDecrypted()}, smoke {profile.smokeGrenadeCount.GetDecrypted()}, grenades {profile.grenadeCount.GetDecrypted()}, flash {profile.flashGrenadeCount.GetDecrypted()}");
    foreach (var panel in panels)
    {
        string buy = Scene.Get<ButtonAdvanced>(panel, "buyButton").enabled ? "enabled" : "disabled";
        string unavailable = Scene.Get<Image>(panel, "buyUnavailableImage").gameObject.activeSelf ? ", unavailable" : "";
        Console.WriteLine($"  {Scene.Text(panel, "labelText")}: {Scene.Text(panel, "countText")} for {Scene.Text(panel, "priceText")}, {Scene.Text(panel, "buyLabelText")} {buy}{unavailable}");
    }
}

void ShowPicker(string title)
{
    string tab = battle.TabActive ? "open" : "closed";
    string parts = $"animation played {Scene.Get<Animation>(battle, "tabAnimation").isPlaying}, tabMax {Scene.Get<Image>(battle, "tabMax").gameObject.activeSelf}, tabImage {Scene.Get<Image>(battle, "tabImage").gameObject.activeSelf}";
    string buttons = string.Join(", ", tabButtons.Select(button => Describe(button) + (button.gameObject.activeSelf ? "" : " hidden")));
    Console.WriteLine($"{title}: selector {Describe(selector)}; tab {tab} ({parts}): {buttons}");
}

string Describe(UIGrenadeBattleButton button)
{
    var count = Scene.Get<Text>(button, "count");
    // Color is a record struct, so == compares all four channels; any colour other than exact red
    // prints as white.
    return $"{Scene.Get<Image>(button, "icon").sprite.name} {count.text} {(count.color == Color.red ? "red" : "white")}";
}

void Throw(string title)
{
    // GameServer.Received grows for the whole run, so only the events added after this count
    // belong to this click.
    int sent = GameServer.Received.Count;
    Scene.Click(battle, "grenadeThrowButton");
    var raised = GameServer.Received.Skip(sent).Select(e => $"{e.Name} to {e.Targets}: {e.Action}, view id {e.Content[0]} ({e.Content[0].GetType().Name})");
    Console.WriteLine($"{title}: sent [{string.Join("; ", raised)}]");
}

void ShowGroups(string title)
{
    var groups = container.GetComponentsInChildren<UIWeaponSlotGroup>();
    // Object.Instantiate appends (Clone) to a copied object's name, so this counts groups made by
    // cloning.
    int cloned = groups.Count(group => group.gameObject.name.EndsWith("(Clone)"));
    // A group owns its slots when both slot references point at its direct children; cloning
    // remaps references inside the copied tree so that this holds for copies too.
    int ownSlots = groups.Count(group => group.PlayerSlot.transform.parent == group.transform && group.PickupSlot.transform.parent == group.transform);
    Console.WriteLine($"{title}: {groups.Length} groups, {cloned} cloned, {ownSlots} with their own slots");
    foreach (var group in groups)
    {
        string locked = Scene.Get<Image>(group.PlayerSlot, "lockImage").gameObject.activeSelf ? " locked" : "";
        Console.WriteLine($"  {group.gameObject.name}: {group.PlayerSlot.Type}{locked}, lookup {equipment.GetPlayerSlot(group.PlayerSlot.Type) == group.PlayerSlot}");
    }
}

void ShowSlot(string title)
{
    var modules = new[] { "collimatorModuleIcon", "opticModuleIcon", "laserModuleIcon", "silencerModuleIcon" }.Where(field => Scene.Get<Image>(rifleSlot, field).gameObject.activeSelf);
    string row = Scene.Get<GameObject>(rifleSlot, "modules").activeSelf ? string.Join(", ", modules) : "hidden";
    string icon = Scene.Get<Image>(rifleSlot, "iconWeapon").enabled ? "weapon icon" : "empty image";
    Console.WriteLine($"{title}: {icon}, ammo \"{Scene.Text(rifleSlot, "textSlot")}\", modules {row}");
}

void ShowTriggers(string title)
{
    var triggers = new[] { SlotType.Melees, SlotType.Rifles }.Select(type => type + " " + string.Join("+", Scene.Get<Animator>(equipment.GetPlayerSlot(type), "animator").triggers));
    Console.WriteLine($"{title}: {string.Join("; ", triggers)}");
}
