using UnityEngine;

namespace Battle_Royale
{
    /// <summary>
    /// The panels that other scripts reach through Boot.UIRoot.
    /// </summary>
    public class UIRoot : MonoBehaviour
    {
        [SerializeField] private UIGrenadesBattle grenadesBattle;
        [SerializeField] private UIEquipment equipment;

        public UIGrenadesBattle GrenadesBattle { get { return grenadesBattle; } }
        public UIEquipment Equipment { get { return equipment; } }
    }
}
