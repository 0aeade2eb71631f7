/*
 * Grenade picker for the battle HUD: selectedButton shows the current type, and the buttons list
 * shows the other three in a tab that can be expanded. OnShow selects the standard grenade,
 * initialises every button, collapses the tab and binds the throw button. Throwing sends a network
 * event for the current type, but only when the profile holds at least one grenade of that type.
 */
using System.Collections.Generic;
using Battle_Royale;
using UnityEngine;
using UnityEngine.UI;

public class UIGrenadesBattle : BaseUI
{
    [SerializeField] private UIGrenadeBattleButton selectedButton;
    /// <summary>
    /// SetGrenade writes buttons[0] to buttons[2], so this list needs at least three entries.
    /// </summary>
    [SerializeField] private List<UIGrenadeBattleButton> buttons = new List<UIGrenadeBattleButton>();
    [SerializeField] private Animation tabAnimation;
    [SerializeField] private Image tabImage;
    [SerializeField] private Image tabMax;
    [SerializeField] private ButtonAdvanced grenadeThrowButton;
    private GrenadeType _currentGrenadeType;

    public bool TabActive { get; private set; }

    public void ShowGrenadeButton(bool val)
    {
        grenadeThrowButton.gameObject.SetActive(val);
    }

    protected override void OnShow()
    {
        base.OnShow();
        // Selecting before Init is fine because SetGrenade only sets icons and counts, while Init
        // only adds subscriptions.
        SetGrenade(GrenadeType.Grenade);
        selectedButton.Init();

        foreach (var button in buttons)
        {
            button.Init();
        }

        HideTab();

        grenadeThrowButton.OnClick -= ThrowGrenade;
        grenadeThrowButton.OnClick += ThrowGrenade;
    }

    public void ShowTab()
    {
        TabActive = true;
        tabAnimation.Play();

        foreach (var button in buttons)
        {
            button.gameObject.SetActive(true);
        }

        tabMax.gameObject.SetActive(true);
        tabImage.gameObject.SetActive(false);
    }

    public void HideTab()
    {
        TabActive = false;

        foreach (var button in buttons)
        {
            button.gameObject.SetActive(false);
        }

        tabMax.gameObject.SetActive(false);
        tabImage.gameObject.SetActive(true);
    }

    public void SetGrenade(GrenadeType type)
    {
        _currentGrenadeType = type;

        // Every type except the chosen one fills buttons in list order, e.g. for FlashGrenade the
        // selected button shows Flash and buttons 0, 1 and 2 show Grenade, Smoke and Molotov.
        List<GrenadeType> fullList = new List<GrenadeType>
        {
            GrenadeType.Grenade,
            GrenadeType.SmokeGrenade,
            GrenadeType.FlashGrenade,
            GrenadeType.Molotov
        };

        int buttonIndex = 0;

        for (int i = 0; i < fullList.Count; i++)
        {
            if (fullList[i] == type)
            {
                selectedButton.SetGrenade(type);
            }
            else
            {
                buttons[buttonIndex].SetGrenade(fullList[i]);
                buttonIndex++;
            }
        }

        // Picking a type always collapses the tab.
        HideTab();
    }

    private void ThrowGrenade(ButtonAdvanced button)
    {
        // Only checks the count; this method does not decrement it.
        if (Boot.Data.Profile.GetGrenadeCount(_currentGrenadeType) > 0)
        {
            // The payload is the local character's ViewId cast to short, and it is sent to all
            // targets together with the action for the current type.
            object[] content = new object[1] { (short)Boot.NetGame.SelfPlayer.Character.ViewId };
            switch (_currentGrenadeType)
            {
                case GrenadeType.Grenade:
                    CustomEvents.EventDispatcher.Send(CustomEvents.EventName.UseGrenade, CustomEvents.SendingTargets.ToAll, GrenadeNetActionType.GrenadeThrow, content);
                    break;
                case GrenadeType.SmokeGrenade:
                    CustomEvents.EventDispatcher.Send(CustomEvents.EventName.UseGrenade, CustomEvents.SendingTargets.ToAll, GrenadeNetActionType.SmokeGrenadeThrow, content);
                    break;
                case GrenadeType.FlashGrenade:
                    CustomEvents.EventDispatcher.Send(CustomEvents.EventName.UseGrenade, CustomEvents.SendingTargets.ToAll, GrenadeNetActionType.FlashGrenadeThrow, content);
                    break;
                case GrenadeType.Molotov:
                    CustomEvents.EventDispatcher.Send(CustomEvents.EventName.UseGrenade, CustomEvents.SendingTargets.ToAll, GrenadeNetActionType.MolotovThrow, content);
                    break;
                default:
                    Debug.LogError("Unknown grenade type: " + _currentGrenadeType);
                    break;
            }
        }
    }
}
