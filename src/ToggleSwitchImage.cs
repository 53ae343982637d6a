using UnityEngine;
using UnityEngine.UI;

namespace Alter
{
    /// <summary>
    /// Shows a toggle's state by swapping its image between the on and off sprites.
    /// </summary>
    public class ToggleSwitchImage : MonoBehaviour
    {
        [SerializeField]
        private Image imgSwitch;
        [SerializeField]
        private Sprite sprOn;
        [SerializeField]
        private Sprite sprOff;

        public void SetStateToggle(bool isOn)
        {
            imgSwitch.sprite = isOn ? sprOn : sprOff;
        }
    }
}
