/*
 * On every show, initialises each grenade purchase panel and subscribes once to its buy event.
 * After any panel buys, every panel resets to a quantity of one and rechecks affordability against
 * the reduced money.
 */
using System.Collections.Generic;
using Battle_Royale;
using UnityEngine;

public class UIGrenadeShop : BaseUI
{
    [SerializeField] private List<UIGrenadesPanel> grenadePanels = new List<UIGrenadesPanel>();

    protected override void OnShow()
    {
        foreach (var panel in grenadePanels)
        {
            panel.Init();
            panel.OnPanelBuy -= OnPanelBuy;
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
