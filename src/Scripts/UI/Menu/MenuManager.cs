using UnityEngine;

namespace LANRIDOR
{
    public enum CounterType { Scores, Crystals, Xp }

    public class MenuManager : MonoBehaviour
    {
        public int scores;
        public int crystals;
        public int xp;

        void Awake()
        {
            scores = PlayerPrefs.GetInt("scores", 0);
        }

        //очки читаются каждый кадр: покупка в магазине меню видна сразу
        void Update()
        {
            scores = PlayerPrefs.GetInt("scores", 0);
        }
    }
}
