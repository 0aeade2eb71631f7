using UnityEngine;

namespace Battle_Royale
{
    public class CommonCamera : MonoBehaviour
    {
        [SerializeField] private Transform camSlot;

        public Transform CamSlot { get { return camSlot; } }
    }
}
