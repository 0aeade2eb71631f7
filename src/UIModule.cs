/*
 * Module button: shows a WeaponModule icon and reports clicks through OnClick together with its
 * assigned SlotType. Init sets the type, calls SetEnabled(false), clears every subscriber and
 * rebinds the button, so owners subscribe after Init.
 */
using Battle_Royale;
using UnityEngine;
using UnityEngine.UI;

public class UIModule : BaseUI
{
    [SerializeField] private Image icon;
    [SerializeField] private SlotType _type;
    [SerializeField] private ButtonAdvanced button;

    public SlotType Type
    {
        get { return _type; }
    }

    public UISlotHandler OnClick;

    public void SetIcon(WeaponModule module)
    {
        icon.sprite = Boot.Data.Weapons.GetWeaponModuleData(module).icon;
    }

    public void Init(SlotType type)
    {
        _type = type;
        SetEnabled(false);
        OnClick = null;
        button.OnClick -= OnClickAction;
        button.OnClick += OnClickAction;
    }

    private void OnClickAction(ButtonAdvanced btn)
    {
        OnClick.Invoke(_type);
    }
}
