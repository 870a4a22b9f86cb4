/*
 * Holds an empty LANRIDORMenu component and CounterUpdater, which each frame writes the scores,
 * crystals or xp counter into its Text.
 */
using UnityEngine;
using UnityEngine.UI;

namespace LANRIDOR
{
    public class LANRIDORMenu : MonoBehaviour
    {
    }

    public class CounterUpdater : MonoBehaviour
    {
        public CounterType counterType;
        MenuManager mm;
        GameManager gm;
        bool isGame;
        Text text;

        // Use this for initialization
        void Start()
        {
            mm = FindObjectOfType<MenuManager>();
            gm = FindObjectOfType<GameManager>();
            // A GameManager in the scene means gameplay, so counters read from it; otherwise they
            // read MenuManager.
            if (gm != null)
            {
                isGame = true;
            }
            text = GetComponent<Text>();
        }

        // Update is called once per frame
        void Update()
        {
            // Other CounterType values leave the text unchanged.
            if (counterType == CounterType.Scores)
            {
                text.text = !isGame ? mm.scores.ToString() : gm.scores.ToString();
            }
            else if (counterType == CounterType.Crystals)
            {
                text.text = !isGame ? mm.crystals.ToString() : gm.crystals.ToString();
            }
            else if (counterType == CounterType.Xp)
            {
                text.text = !isGame ? mm.xp.ToString() : gm.xp.ToString();
            }
        }
    }
}
