/*
 * Builds and drives the equipment panel, where each of six weapon categories gets one slot group
 * holding a player slot, a pickup slot and a module slot. Init reuses the slot groups already
 * under the container and instantiates more from the template until there are six. It binds each
 * group to a category and indexes its three widgets by SlotType in parallel lists and
 * dictionaries. Player and pickup clicks are only stored as pending values; UpdateInput publishes
 * them through the Selected properties, raises UpdateInputEvent, and then clears them. Module
 * clicks skip this buffer and act at once on the local player.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Battle_Royale
{
    public class UIEquipment : BaseUI
    {
        /// <summary>
        /// Init clears these serialized lists and refills them in listedSlots order, so whatever
        /// the inspector held is replaced, and UpdateLockedSlots relies on that order when it
        /// passes positions to LackSlot.
        /// </summary>
        [SerializeField] private List<UISlot> playerSlots;
        [SerializeField] private List<UISlot> pickupSlots;
        [SerializeField] private List<UIModule> moduleSlots;
        [SerializeField] private UIWeaponSlotGroup slotGroupTemplate;
        [SerializeField] private GameObject slotGroupContainer;
        private List<UIWeaponSlotGroup> templates = new List<UIWeaponSlotGroup>();
        /// <summary>
        /// These dictionaries are keyed by the same six categories after Init, so a type found in
        /// one is also in the other two. Their indexers throw for any type Init did not register.
        /// </summary>
        private Dictionary<SlotType, UISlot> playerSlotsDictionary = new Dictionary<SlotType, UISlot>();
        private Dictionary<SlotType, UISlot> pickupSlotsDictionary = new Dictionary<SlotType, UISlot>();
        private Dictionary<SlotType, UIModule> moduleSlotsDictionary = new Dictionary<SlotType, UIModule>();

        /// <summary>
        /// Pending click state is written by the button handlers and read and reset to Unknown by
        /// UpdateInput, so a click is reported on exactly one UpdateInput call.
        /// </summary>
        private SlotType clickedPlayerSlot = SlotType.Unknown;
        private SlotType clickedPickupSlot = SlotType.Unknown;
        private SlotType clickedModule = SlotType.Unknown;

        private bool selectWeapon;

        private WeaponModule currentModule;

        public event EventHandler UpdateInputEvent;

        /// <summary>
        /// Snapshot values for UpdateInputEvent listeners; they keep their last values until the
        /// next UpdateInput call overwrites them.
        /// </summary>
        public SlotType SelectedPlayerSlot { get; private set; }
        public SlotType SelectedPickupSlot { get; private set; }
        public SlotType ClickedModule { get; private set; }
        public bool SelectWeapon { get; private set; }

        public List<int> ExcludeBackgroundIndexesList = new List<int>();

        public UISlot GetPlayerSlot(SlotType type)
        {
            return playerSlotsDictionary[type];
        }

        public UISlot GetPickupSlot(SlotType type)
        {
            return pickupSlotsDictionary[type];
        }

        public UIModule GetModuleSlot(SlotType type)
        {
            return moduleSlotsDictionary[type];
        }
        
        /// <summary>
        /// Checks only the player dictionary, which is enough because Init fills all three
        /// dictionaries with the same keys.
        /// </summary>
        public bool ContainsUISlot(SlotType uiSlotType)
        {
            return playerSlotsDictionary.ContainsKey(uiSlotType);
        }

        public void Init()
        {
            // This order decides which slot group gets which category and the index used for
            // locking, e.g. Melees is index 0 and Heavy is index 5.
            List<SlotType> listedSlots = new List<SlotType>
            {
                SlotType.Melees,
                SlotType.Pistols,
                SlotType.Shotguns,
                SlotType.Automatics,
                SlotType.Rifles,
                SlotType.Heavy
            };
            // Clearing first lets Init run again: Dictionary.Add would throw on a key left over
            // from an earlier run.
            playerSlotsDictionary.Clear();
            playerSlots.Clear();

            pickupSlotsDictionary.Clear();
            pickupSlots.Clear();

            moduleSlotsDictionary.Clear();
            moduleSlots.Clear();
            // The parameterless GetComponentsInChildren collects only active components, in
            // hierarchy order.
            templates = new List<UIWeaponSlotGroup>(slotGroupContainer.GetComponentsInChildren<UIWeaponSlotGroup>());

            // Tops up to one group per category, e.g. with 4 found, cnt = 6 - 4 = 2 are
            // instantiated, giving 6.
            if (templates.Count < listedSlots.Count)
            {
                for (int i = 0, cnt = listedSlots.Count - templates.Count; i < cnt; i++)
                {
                    templates.Add(Instantiate(slotGroupTemplate.gameObject, slotGroupContainer.transform, false).GetComponent<UIWeaponSlotGroup>());
                }
            }

            // Groups past the sixth stay in the list but are deactivated and left unbound.
            for (int i = 0; i < templates.Count; i++)
            {
                if (i < listedSlots.Count)
                {
                    templates[i].gameObject.SetActive(true);

                    templates[i].Init(listedSlots[i]);

                    playerSlots.Add(templates[i].PlayerSlot);
                    // Removing before adding keeps a single handler subscribed when Init runs more
                    // than once on the same slot.
                    templates[i].PlayerSlot.OnClick -= OnPlayerSlotButtonClick;
                    templates[i].PlayerSlot.OnClick += OnPlayerSlotButtonClick;
                    playerSlotsDictionary.Add(listedSlots[i], templates[i].PlayerSlot);

                    pickupSlots.Add(templates[i].PickupSlot);
                    templates[i].PickupSlot.OnClick -= OnPickupButtonClick;
                    templates[i].PickupSlot.OnClick += OnPickupButtonClick;
                    pickupSlotsDictionary.Add(listedSlots[i], templates[i].PickupSlot);

                    moduleSlots.Add(templates[i].ModuleSlot);
                    templates[i].ModuleSlot.OnClick -= OnModuleButtonClick;
                    templates[i].ModuleSlot.OnClick += OnModuleButtonClick;
                    moduleSlotsDictionary.Add(listedSlots[i], templates[i].ModuleSlot);
                }
                else
                {
                    templates[i].gameObject.SetActive(false);
                }
            }

            // Lock state is applied by list index, then the pickup and module widgets are hidden,
            // then every player slot is shown empty.
            UpdateLockedSlots();
            HideAllPickupSlots();

            SetAllEmpty();
        }

        private void OnPickupButtonClick(SlotType type)
        {
            clickedPickupSlot = type;
        }

        private void OnPlayerSlotButtonClick(SlotType type)
        {
            clickedPlayerSlot = type;
            selectWeapon = true;
        }

        private void OnModuleButtonClick(SlotType type)
        {
            // Module selection goes straight to the local character's pickup component instead of
            // through the UpdateInput buffer.
            Boot.NetGame.SelfPlayer.Character.Pickup.SetModule(type);
        }
        
        public void SetSlotsInactive()
        {
            foreach (var slot in playerSlots)
            {
                slot.SetInactive();
            }
        }

        public void SetAllEmpty()
        {
            for (int i = 0; i < playerSlots.Count; i++)
            {
                playerSlots[i].SetEmpty();
            }
        }

        public void UpdateLockedSlots()
        {
            for (int i = 0; i < playerSlots.Count; i++)
            {
                // i is the position in listedSlots, so LackSlot(0) controls the Melees slot.
                playerSlots[i].SetLocked(Boot.Data.Profile.LackSlot(i));
            }
        }

        public void UpdateInput()
        {
            SelectedPlayerSlot = clickedPlayerSlot;
            SelectedPickupSlot = clickedPickupSlot;
            ClickedModule = clickedModule;
            SelectWeapon = selectWeapon;

            // Listeners read the Selected properties during this raise, and the reset below is
            // what stops the same click from being seen twice.
            UpdateInputEvent.SafeRaise(this, EventArgs.Empty);

            clickedPlayerSlot = SlotType.Unknown;
            clickedPickupSlot = SlotType.Unknown;
            clickedModule = SlotType.Unknown;
            selectWeapon = false;
        }

        public void HideAllPickupSlots()
        {
            for (int i = 0; i < pickupSlots.Count; i++)
            {
                pickupSlots[i].gameObject.SetActive(false);
            }

            // Hiding the pickups also hides every module slot.
            HideModules();
        }

        public void HideModules()
        {
            for (int i = 0; i < moduleSlots.Count; i++)
            {
                moduleSlots[i].gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Throws for a type that Init did not register.
        /// </summary>
        public void ShowPickupModule(SlotType type, WeaponModule module)
        {
            moduleSlotsDictionary[type].gameObject.SetActive(true);
            moduleSlotsDictionary[type].SetIcon(module);
        }

        public void ShowPickup(SlotType type, Sprite weapon, WeaponRarity rarity)
        {
            pickupSlotsDictionary[type].gameObject.SetActive(true);
            pickupSlotsDictionary[type].SetWeaponIcon(weapon);
            pickupSlotsDictionary[type].SetWeaponRarity(rarity);
        }
    }
}
