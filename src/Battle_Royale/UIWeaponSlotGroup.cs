using UnityEngine;

namespace Battle_Royale
{
    /// <summary>
    /// One weapon category's row in the equipment panel: player slot, pickup slot and module button.
    /// </summary>
    public class UIWeaponSlotGroup : MonoBehaviour
    {
        [SerializeField] private UISlot playerSlot;
        [SerializeField] private UISlot pickupSlot;
        [SerializeField] private UIModule moduleSlot;

        public UISlot PlayerSlot { get { return playerSlot; } }
        public UISlot PickupSlot { get { return pickupSlot; } }
        public UIModule ModuleSlot { get { return moduleSlot; } }

        public void Init(SlotType type)
        {
            playerSlot.Init(type);
            pickupSlot.Init(type);
            moduleSlot.Init(type);
        }
    }
}
