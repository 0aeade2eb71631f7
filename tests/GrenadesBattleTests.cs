/*
 * Tests for the grenade selector in battle. The constructor sets two grenades and three Molotovs
 * and enables the panel. The selector button shows the current type; clicking it opens a tab whose
 * buttons list the other three types, and picking one makes it current and closes the tab.
 * Throwing sends a `UseGrenade` event, which `GameServer.Received` records, but only when the
 * current type has a count. A count change redraws only its own button.
 */
using System.Collections.Generic;
using System.Linq;
using Battle_Royale;
using GameNetwork;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GrenadesBattleTests
{
    private readonly Scene scene = new Scene();
    private readonly UIGrenadesBattle battle;
    private readonly UIGrenadeBattleButton selector;
    private readonly List<UIGrenadeBattleButton> tabButtons;

    public GrenadesBattleTests()
    {
        battle = Boot.UIRoot.GrenadesBattle;
        selector = Scene.Get<UIGrenadeBattleButton>(battle, "selectedButton");
        tabButtons = Scene.Get<List<UIGrenadeBattleButton>>(battle, "buttons");
        Boot.Data.SetGrenades(2);
        Boot.Data.SetMolotov(3);
        battle.SetEnabled(true);
    }

    private static string Shown(UIGrenadeBattleButton button)
    {
        var count = Scene.Get<Text>(button, "count");
        // Any count colour other than red is reported as "white"; zero counts are shown red.
        return $"{Scene.Get<Image>(button, "icon").sprite.name} {count.text} {(count.color == Color.red ? "red" : "white")}";
    }

    [Fact]
    public void ThePickedGrenadeBecomesCurrentAndTheTabCloses()
    {
        Assert.Equal("GrenadeIcon 2 white", Shown(selector));
        Scene.Click(selector, "button");
        Assert.True(battle.TabActive);
        Assert.True(tabButtons.All(button => button.gameObject.activeSelf));

        // The tab lists the non-current types in a fixed order: Smoke, Flash, then Molotov at
        // index 2. After the pick, the previous current type, Grenade, takes its place at the
        // front.
        Scene.Click(tabButtons[2], "button");
        Assert.False(battle.TabActive);
        Assert.False(tabButtons[0].gameObject.activeSelf);
        Assert.Equal("MolotovIcon 3 white", Shown(selector));
        Assert.Equal(new[] { "GrenadeIcon 2 white", "SmokeGrenadeIcon 0 red", "FlashGrenadeIcon 0 red" }, tabButtons.Select(Shown));
    }

    [Fact]
    public void ThrowSendsTheCurrentTypesActionOnlyWhileOneIsHeld()
    {
        battle.SetGrenade(GrenadeType.Molotov);
        // Only events received after this point belong to the click below.
        int sent = GameServer.Received.Count;
        Scene.Click(battle, "grenadeThrowButton");
        var raised = Assert.Single(GameServer.Received.Skip(sent));
        Assert.Equal(CustomEvents.EventName.UseGrenade, raised.Name);
        Assert.Equal(CustomEvents.SendingTargets.ToAll, raised.Targets);
        Assert.Equal(GrenadeNetActionType.MolotovThrow, raised.Action);
        // The event carries a single short value, 42.
        Assert.Equal((short)42, Assert.Single(raised.Content));

        // No smoke grenades are held, so this throw sends nothing.
        battle.SetGrenade(GrenadeType.SmokeGrenade);
        Scene.Click(battle, "grenadeThrowButton");
        Assert.Equal(sent + 1, GameServer.Received.Count);
    }

    [Fact]
    public void ACountChangeReachesOnlyItsOwnButton()
    {
        // Only the flash button changes; the selector keeps showing the current Grenade count.
        Boot.Data.SetFlashGrenades(5);
        Assert.Equal(new[] { "SmokeGrenadeIcon 0 red", "FlashGrenadeIcon 5 white", "MolotovIcon 3 white" }, tabButtons.Select(Shown));
        Assert.Equal("GrenadeIcon 2 white", Shown(selector));
    }
}
