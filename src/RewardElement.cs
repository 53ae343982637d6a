/*
 * One reward tile of the video-reward panel. It shows an icon with either an amount, shortened by
 * Utils.RoundBigNumber, or any text, and exposes the icon's transform.
 */
using UnityEngine;
using UnityEngine.UI;

namespace RewardAds
{
    public class RewardElement : MonoBehaviour
    {
        [SerializeField]
        private Image imgIcon;
        [SerializeField]
        private Text txtValue;

        private int index;
        private UI_VideoRewardController controller;

        public void InitConstant(int index, UI_VideoRewardController controller)
        {
            this.index = index;
            this.controller = controller;
        }

        public void SetIcon(Sprite sprIcon)
        {
            imgIcon.sprite = sprIcon;
        }

        public void SetAmount(int amount)
        {
            txtValue.text = Utils.RoundBigNumber(amount);
        }

        /// <summary>
        /// Writes the text as given, without the shortening SetAmount applies.
        /// </summary>
        public void SetValueString(string value)
        {
            txtValue.text = value;
        }

        public Transform GetTransformImage()
        {
            return imgIcon.transform;
        }
    }
}
