/*
 * Shows one grenade type in the battle HUD: its icon and the profile count, with the count in red
 * when it is zero. A selector button opens and closes the grenade tab, and any other button makes
 * its type the current one. Init subscribes to four data-change events, and each handler refreshes
 * the count only when the event matches this button's current type.
 */
using Battle_Royale;
using UnityEngine;
using UnityEngine.UI;

public class UIGrenadeBattleButton : BaseUI
{
    [SerializeField] private ButtonAdvanced button;
    [SerializeField] private Image icon;
    [SerializeField] private Text count;
    [SerializeField] private bool isSelector;
    private GrenadeType grenadeType;

    /// <summary>
    /// Can be called again to retarget the button; the change handlers follow whatever grenadeType
    /// is set last.
    /// </summary>
    public void SetGrenade(GrenadeType type)
    {
        grenadeType = type;
        icon.sprite = Boot.Data.Weapons.GetGrenade(type).icon;
        SetCount(Boot.Data.Profile.GetGrenadeCount(type));
    }

    private void SetCount(int val)
    {
        count.text = val.ToString();
        if (val > 0)
        {
            count.color = Color.white;
        }
        else
        {
            count.color = Color.red;
        }
    }

    public void Init()
    {
        button.OnClick -= OnButtonClick;
        button.OnClick += OnButtonClick;
        // Remove-then-add keeps a single subscription even though OnShow of the battle UI calls
        // Init every time it is shown.
        Boot.Data.OnGrenadesChanged -= OnGrenadeChange;
        Boot.Data.OnGrenadesChanged += OnGrenadeChange;
        Boot.Data.OnSmokeGrenadeChanged -= OnSmokeGrenadeChange;
        Boot.Data.OnSmokeGrenadeChanged += OnSmokeGrenadeChange;
        Boot.Data.OnFlashGrenadeChanged -= OnFlashGrenadeChange;
        Boot.Data.OnFlashGrenadeChanged += OnFlashGrenadeChange;
        Boot.Data.OnMolotovChanged -= OnMolotovChange;
        Boot.Data.OnMolotovChanged += OnMolotovChange;
    }

    private void OnGrenadeChange()
    {
        if (grenadeType == GrenadeType.Grenade)
        {
            SetCount(Boot.Data.Profile.GetGrenadeCount(grenadeType));
        }
    }

    private void OnSmokeGrenadeChange()
    {
        if (grenadeType == GrenadeType.SmokeGrenade)
        {
            SetCount(Boot.Data.Profile.GetGrenadeCount(grenadeType));
        }
    }

    private void OnFlashGrenadeChange()
    {
        if (grenadeType == GrenadeType.FlashGrenade)
        {
            SetCount(Boot.Data.Profile.GetGrenadeCount(grenadeType));
        }
    }

    private void OnMolotovChange()
    {
        if (grenadeType == GrenadeType.Molotov)
        {
            SetCount(Boot.Data.Profile.GetGrenadeCount(grenadeType));
        }
    }

    private void OnButtonClick(ButtonAdvanced button)
    {
        if (isSelector)
        {
            if (Boot.UIRoot.GrenadesBattle.TabActive)
            {
                Boot.UIRoot.GrenadesBattle.HideTab();
            }
            else
            {
                Boot.UIRoot.GrenadesBattle.ShowTab();
            }
        }
        else
        {
            // The battle UI then moves this type into the selected button, rearranges the other
            // buttons and collapses the tab.
            Boot.UIRoot.GrenadesBattle.SetGrenade(grenadeType);
        }
    }
}
