/*
 * Shows the current day's reward image; GetCurrentDay always sets day 0, so todayImage gets the
 * first entry of dayImages.
 */
using UnityEngine;
using UnityEngine.UI;

namespace LANRIDOR
{
    public class DailyReward : MonoBehaviour
    {
        public Image[] dayImages;
        public Image todayImage;
        public int currentDay;

        void GetCurrentDay()
        {
            currentDay = 0;
        }

        // Use this for initialization
        void Start()
        {
            GetCurrentDay();
            todayImage.sprite = dayImages[currentDay].sprite;
        }
    }
}
