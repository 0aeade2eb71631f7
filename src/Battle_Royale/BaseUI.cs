using UnityEngine;

namespace Battle_Royale
{
    /// <summary>
    /// Base of every panel: shows or hides its GameObject, and runs OnShow each time it is shown.
    /// </summary>
    public class BaseUI : MonoBehaviour
    {
        public void SetEnabled(bool val)
        {
            gameObject.SetActive(val);
            if (val)
            {
                OnShow();
            }
        }

        protected virtual void OnShow()
        {
        }
    }
}
