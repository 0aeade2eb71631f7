/*
 * Purchase panel for one grenade type, chosen in the inspector. The left and right buttons change
 * the quantity, which cannot drop below one. Price is the unit price times the quantity, and the
 * buy button and unavailable overlay follow whether the profile's money covers that price. Buying
 * adds the quantity to the matching profile count, deducts the price, resets the quantity to one
 * and raises OnPanelBuy.
 */
using System;
using System.Collections.Generic;
using Battle_Royale;
using UnityEngine;
using UnityEngine.UI;

public class UIGrenadesPanel : BaseUI
{
    [SerializeField] private ButtonAdvanced leftButton;
    [SerializeField] private ButtonAdvanced rightButton;
    [SerializeField] private ButtonAdvanced buyButton;
    [SerializeField] private Image buyUnavailableImage;
    [SerializeField] private Text labelText;
    [SerializeField] private Text countText;
    [SerializeField] private Text priceText;
    [SerializeField] private Text buyLabelText;
    [SerializeField] private GrenadeType grenadeType;

    public event Action OnPanelBuy;

    private int count;
    /// <summary>
    /// Unit prices; the total is the unit price times count, e.g. 3 smoke grenades cost 200 × 3 =
    /// 600.
    /// </summary>
    private readonly Dictionary<GrenadeType, int> grenadePrices = new Dictionary<GrenadeType, int>()
    {
        {GrenadeType.Grenade, 400},
        {GrenadeType.SmokeGrenade, 200},
        {GrenadeType.Molotov, 300},
        {GrenadeType.FlashGrenade, 500},
    };

    /// <summary>
    /// Localization keys passed to Boot.Localization.Get, not text shown as is.
    /// </summary>
    private readonly Dictionary<GrenadeType, string> grenadeLabels = new Dictionary<GrenadeType, string>()
    {
        {GrenadeType.Grenade, "grenade_label"},
        {GrenadeType.SmokeGrenade, "smoke_grenade_label"},
        {GrenadeType.Molotov, "molotov_label"},
        {GrenadeType.FlashGrenade, "flash_grenade_label"},
    };

    public void Init()
    {
        leftButton.OnClick -= OnLeftClick;
        leftButton.OnClick += OnLeftClick;

        rightButton.OnClick -= OnRightClick;
        rightButton.OnClick += OnRightClick;
        
        // Re-localizes when the language changes; the direct call fills the texts right away.
        Boot.Localization.OnLanguageChanged -= InitLocalization;
        Boot.Localization.OnLanguageChanged += InitLocalization;
        InitLocalization();

        buyButton.OnClick -= BuyButtonAction;
        buyButton.OnClick += BuyButtonAction;
        // Each Init starts the panel again at a quantity of one.
        count = 1;
        UpdatePanelState();
    }

    private void OnLeftClick(ButtonAdvanced button)
    {
        count--;
        UpdatePanelState();
    }

    private void OnRightClick(ButtonAdvanced button)
    {
        count++;
        UpdatePanelState();
    }

    private void UpdatePanelState()
    {
        // Lower clamp only: from count 1, a left click gives 0, which is reset to 1. Right clicks
        // have no upper limit.
        if (count <= 0) count = 1;
        int price = grenadePrices[grenadeType] * count;
        countText.text = count + "x";
        priceText.text = price.ToString();
        // When money is short, this shows the overlay and disables the ButtonAdvanced component.
        if (Boot.Data.Profile.money.GetDecrypted() >= price)
        {
            buyUnavailableImage.gameObject.SetActive(false);
            buyButton.enabled = true;
        }
        else
        {
            buyUnavailableImage.gameObject.SetActive(true);
            buyButton.enabled = false;
        }
    }

    public void SetDefault()
    {
        count = 1;
        UpdatePanelState();
    }

    private void BuyButtonAction(ButtonAdvanced button)
    {
        if (count < 0) return;

        int price = grenadePrices[grenadeType] * count;
        // Money is checked again at click time because it can change after the last
        // UpdatePanelState.
        if (Boot.Data.Profile.money.GetDecrypted() >= price)
        {
            switch (grenadeType)
            {
                case GrenadeType.Grenade:
                    Boot.Data.SetGrenades(Boot.Data.Profile.grenadeCount.GetDecrypted() + count);
                    break;
                case GrenadeType.SmokeGrenade:
                    Boot.Data.SetSmokeGrenades(Boot.Data.Profile.smokeGrenadeCount.GetDecrypted() + count);
                    break;
                case GrenadeType.FlashGrenade:
                    Boot.Data.SetFlashGrenades(Boot.Data.Profile.flashGrenadeCount.GetDecrypted() + count);
                    break;
                case GrenadeType.Molotov:
                    Boot.Data.SetMolotov(Boot.Data.Profile.molotovCount.GetDecrypted() + count);
                    break;
                default:
                    Debug.LogError("Unknown grenadeType: " + grenadeType);
                    break;
            }

            // Recomputes the same total as price above.
            Boot.Data.SetMoney(Boot.Data.Profile.money.GetDecrypted() - (grenadePrices[grenadeType] * count));
            count = 1;
            // Raised before the refresh; the shop reacts by calling SetDefault on every panel,
            // including this one.
            OnPanelBuy?.Invoke();
            UpdatePanelState();
        }
    }

    private void InitLocalization()
    {
        labelText.text = Boot.Localization.Get(grenadeLabels[grenadeType]);
        buyLabelText.text = Boot.Localization.Get("buy");
    }
}
