using System.Collections.Generic;
using Battle_Royale;
using UnityEngine;

/// <summary>
/// Grenade shop; after any purchase every panel resets to a quantity of 1.
/// </summary>
public class UIGrenadeShop : BaseUI
{
    [SerializeField] private List<UIGrenadesPanel> grenadePanels = new List<UIGrenadesPanel>();

    protected override void OnShow()
    {
        foreach (var panel in grenadePanels)
        {
            panel.Init();
            // This is added each time the shop opens, so reopening stacks handlers and OnPanelBuy
            // runs several times per purchase.
            panel.OnPanelBuy += OnPanelBuy;
        }
    }

    private void OnPanelBuy()
    {
        foreach (var panel in grenadePanels)
        {
            panel.SetDefault();
        }
    }
}
