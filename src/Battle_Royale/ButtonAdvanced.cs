using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Battle_Royale
{
    /// <summary>
    /// Raises OnClick when clicked; while disabled or inactive it takes no click.
    /// </summary>
    public class ButtonAdvanced : MonoBehaviour, IPointerClickHandler
    {
        public event Action<ButtonAdvanced> OnClick;

        public void OnPointerClick(PointerEventData eventData)
        {
            OnClick?.Invoke(this);
        }
    }
}
