/*
 * Tests for the grenade shop. Each test builds a `Scene`, gives the profile 1000 money and enables
 * the shop, then clicks buttons on the panel found by its grenade type. The checks cover how the
 * quantity changes, what a purchase adds and charges, the reset of every panel afterward, a price
 * that can't be afforded, and labels that follow the current language.
 */
using System.Collections.Generic;
using System.Linq;
using Battle_Royale;
using UnityEngine.UI;
using Xunit;

public class GrenadeShopTests
{
    private readonly Scene scene = new Scene();
    private readonly List<UIGrenadesPanel> panels;

    public GrenadeShopTests()
    {
        panels = Scene.Get<List<UIGrenadesPanel>>(scene.Shop, "grenadePanels");
        Boot.Data.SetMoney(1000);
        scene.Shop.SetEnabled(true);
    }

    private UIGrenadesPanel Panel(GrenadeType type)
    {
        // `First` throws if no panel has the requested type.
        return panels.First(panel => Scene.Get<GrenadeType>(panel, "grenadeType") == type);
    }

    [Fact]
    public void BuyAddsTheQuantityTakesTheTotalAndResetsEveryPanel()
    {
        // Disabling and enabling again before buying lets the later check show that each panel
        // still holds one buy handler, not two.
        scene.Shop.SetEnabled(false);
        scene.Shop.SetEnabled(true);
        // The Molotov quantity is raised but never bought; after the purchase it is back at 1x
        // like every panel.
        Scene.Click(Panel(GrenadeType.Molotov), "rightButton");
        var smoke = Panel(GrenadeType.SmokeGrenade);
        Scene.Click(smoke, "rightButton");
        Scene.Click(smoke, "rightButton");
        Scene.Click(smoke, "buyButton");

        Assert.Equal(3, Boot.Data.Profile.smokeGrenadeCount.GetDecrypted());
        // Three smoke grenades cost 1000 - 400 = 600, which is 200 each.
        Assert.Equal(400, Boot.Data.Profile.money.GetDecrypted());
        Assert.All(panels, panel => Assert.Equal("1x", Scene.Text(panel, "countText")));
        Assert.All(panels, panel => Assert.Single(Scene.Get<System.Action>(panel, "OnPanelBuy").GetInvocationList()));
        // A flash costs 500 (three cost 1500), so one is more than the 400 left and its buy button
        // is disabled.
        Assert.False(Scene.Get<ButtonAdvanced>(Panel(GrenadeType.FlashGrenade), "buyButton").enabled);
    }

    [Fact]
    public void QuantityStaysAtLeastOneAndAnUnaffordableTotalCannotBeBought()
    {
        var flash = Panel(GrenadeType.FlashGrenade);
        // Lowering from 1 leaves the quantity at 1.
        Scene.Click(flash, "leftButton");
        Assert.Equal("1x", Scene.Text(flash, "countText"));

        Scene.Click(flash, "rightButton");
        Scene.Click(flash, "rightButton");
        Assert.Equal("1500", Scene.Text(flash, "priceText"));
        Assert.True(Scene.Get<Image>(flash, "buyUnavailableImage").gameObject.activeSelf);

        // Three flashes at 1500 exceed 1000, so buying changes neither the count nor the money.
        Scene.Click(flash, "buyButton");
        Assert.Equal(0, Boot.Data.Profile.flashGrenadeCount.GetDecrypted());
        Assert.Equal(1000, Boot.Data.Profile.money.GetDecrypted());
    }

    [Fact]
    public void LabelsFollowTheLanguage()
    {
        var molotov = Panel(GrenadeType.Molotov);
        Assert.Equal("Molotov cocktail", Scene.Text(molotov, "labelText"));

        // Changing the language updates labels that are already on screen.
        Boot.Localization.Language = "Russian";
        Assert.Equal("Коктейль Молотова", Scene.Text(molotov, "labelText"));
        Assert.Equal("Купить", Scene.Text(molotov, "buyLabelText"));
    }
}
