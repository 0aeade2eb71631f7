/*
 * Shows one weapon slot: its icon, rarity background, ammo text, attached module icons, lock
 * overlay, empty state and equip animations. Init assigns the slot's category and routes the
 * button press to OnClick along with that category. SetSelected first puts every player slot in
 * the equipment UI into the inactive state through the global UI root, then triggers this slot's
 * equip animation two frames later.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Battle_Royale
{
    public class UISlot : BaseUI
    {
        [SerializeField] private ButtonAdvanced btnSlot;
        [SerializeField] private Image iconWeapon;
        [SerializeField] private Image iconWeaponShadow;
        [SerializeField] private Image lockImage;
        [SerializeField] private Text textSlot;
        [SerializeField] private Image emptyImage;
        [SerializeField] private GameObject background;
        [SerializeField] private Image ammoImage;
        [SerializeField] private Animator animator;
        [SerializeField] private GameObject outline;
        [SerializeField] private GameObject modules;
        [SerializeField] private Image collimatorModuleIcon;
        [SerializeField] private Image opticModuleIcon;
        [SerializeField] private Image laserModuleIcon;
        [SerializeField] private Image silencerModuleIcon;
        [SerializeField] private Image normalBackground;
        [SerializeField] private Image rareBackground;
        [SerializeField] private Image veryRareBackground;
        [SerializeField] private Image epicBackground;
        public Image IconWeaponShadow { get { return iconWeaponShadow; } }

        [SerializeField] private SlotType type = SlotType.MaxType;
        public SlotType Type { get { return type; } }

        /// <summary>
        /// Reused by every SetAmmo call to build the ammo text.
        /// </summary>
        private StringFast str = new StringFast(32);

        public event UISlotHandler OnClick = delegate { };

        public void Init(SlotType newType)
        {
            type = newType;

            // All previous subscribers are dropped here, so owners must subscribe after calling
            // Init.
            OnClick = null;

            btnSlot.OnClick -= OnClickAction;
            btnSlot.OnClick += OnClickAction;
        }

        private void OnClickAction(ButtonAdvanced btn)
        {
            OnClick(type);
        }

        public void SetModules(List<WeaponModule> weaponModules)
        {
            // A null or empty list hides the whole module strip.
            if (weaponModules == null || weaponModules.Count == 0)
            {
                modules.SetActive(false);
                return;
            }

            modules.SetActive(true);
            // Each icon is visible only when its module is in the list; modules not listed here
            // have no icon.
            collimatorModuleIcon.gameObject.SetActive(weaponModules.Contains(WeaponModule.ColimatorAim));
            opticModuleIcon.gameObject.SetActive(weaponModules.Contains(WeaponModule.OpticAim));
            laserModuleIcon.gameObject.SetActive(weaponModules.Contains(WeaponModule.Lcu));
            silencerModuleIcon.gameObject.SetActive(weaponModules.Contains(WeaponModule.Silencer));
        }

        public void SetLocked(bool val)
        {
            lockImage.gameObject.SetActive(val);
        }

        public void SetSelected(bool val)
        {
            if (val)
            {
                // Every player slot, this one included, gets the inactive trigger first; the
                // equipWeapon trigger on this slot is set two frames later through
                // Boot.WaitFrames.
                Boot.UIRoot.Equipment.SetSlotsInactive();
                Boot.WaitFrames(2, () => { animator.SetTrigger("equipWeapon"); });

                animator.enabled = true;
            }
            else
            {
                SetInactive();
            }
        }

        public void SetInactive()
        {
            // Slots typed Empty never receive the inactive trigger.
            if (type != SlotType.Empty)
            {
                animator.SetTrigger("equipInactive");
            }
        }

        public void SetWeaponRarity(WeaponRarity rarity)
        {
            // Exactly one background is shown for these four rarities; any other value hides all
            // four.
            normalBackground.gameObject.SetActive(rarity == WeaponRarity.Normal);
            rareBackground.gameObject.SetActive(rarity == WeaponRarity.Rare);
            veryRareBackground.gameObject.SetActive(rarity == WeaponRarity.VeryRare);
            epicBackground.gameObject.SetActive(rarity == WeaponRarity.Epic);
        }

        public void SetWeaponIcon(Sprite sprite)
        {
            iconWeapon.enabled = true;
            emptyImage.enabled = false;

            background.SetActive(true);
            iconWeapon.sprite = sprite;
        }

        public void SetAmmo(int clip, int ammo)
        {
            // Three cases: clip 0 and ammo 0 hides the ammo icon and clears the text; clip 0 and
            // ammo 30 shows "30"; clip 12 and ammo 90 shows "12 / 90".
            if (clip == 0 && ammo == 0)
            {
                ammoImage.enabled = false;
                textSlot.text = string.Empty;
            }
            else if (clip == 0)
            {
                ammoImage.enabled = true;
                textSlot.text = str.S(ammo).ToString();
            }
            else
            {
                ammoImage.enabled = true;
                textSlot.text = str.S(clip).A(" / ").A(ammo).ToString();
            }
        }

        public void SetEmpty()
        {

            ammoImage.enabled = false;
            iconWeapon.enabled = false;
            background.SetActive(false);
            emptyImage.enabled = true;

            // These references may be unassigned, so each one is checked before use.
            if (outline != null)
            {
                outline.SetActive(false);
            }

            if (iconWeaponShadow != null)
            {
                iconWeaponShadow.gameObject.SetActive(false);
            }

            if (modules != null)
            {
                modules.SetActive(false);
            }
            
            textSlot.text = string.Empty;
        }

    }
}
