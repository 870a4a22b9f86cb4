/*
 * Holds the game's money, state and result panels. Money lives in scores; after every change it is
 * saved to PlayerPrefs and shown through UIController, and Buy spends only when the balance covers
 * the price. Start resumes time and picks Tutorial until tutorialPassed is saved, otherwise Play.
 * ExitTutorial saves that flag and switches to Play. SetGameState shows the win or lose panel that
 * matches the state and hides the other.
 */
using UnityEngine;
using UnityEngine.UI;

namespace LANRIDOR
{
    public class GameManager : MonoBehaviour
    {
        static GameManager instance;
        public static GameManager Instance
        {
            get
            {
                // The manager is found in the scene, or a bare GameManager object is made, so
                // Instance is never null. A manager made this way has no panels set.
                if (instance == null)
                {
                    instance = FindObjectOfType<GameManager>();

                    if (instance == null)
                    {
                        instance = new GameObject("GameManager").AddComponent<GameManager>();
                    }
                }
                return instance;
            }
        }

        public static string balanceSheetId = "balance";

        public enum GameState { Tutorial, Play, Win, Lose }
        public GameState state;

        public int scores;
        public int crystals;
        public int xp;

        public Text levelReward;
        public Transform mapMarksContainer;

        public GameObject winPanel, losePanel, infoPanel;
        public Text infoText;
        public GameObject tutorial;

        void Awake()
        {
            // An instance already set by an earlier Instance access is kept.
            if (instance == null)
            {
                instance = this;
            }
            scores = PlayerPrefs.GetInt("scores", 0);
        }

        void Start()
        {
            Time.timeScale = 1;
            ShowMoney();

            if (PlayerPrefs.GetInt("tutorialPassed", 0) == 0)
            {
                SetGameState(GameState.Tutorial);
                if (tutorial != null)
                {
                    tutorial.SetActive(true);
                }
            }
            else
            {
                SetGameState(GameState.Play);
            }
        }

        public void AddMoney(int money)
        {
            scores += money;
            SaveMoney();
        }

        public bool Buy(int price)
        {
            // A failed purchase spends nothing: with scores 50, Buy(80) returns false and keeps
            // 50, while Buy(30) leaves 20.
            if (scores < price)
            {
                return false;
            }
            scores -= price;
            SaveMoney();
            return true;
        }

        void SaveMoney()
        {
            PlayerPrefs.SetInt("scores", scores);
            ShowMoney();
        }

        void ShowMoney()
        {
            // When UIController.Instance is null, the balance is saved but not shown.
            if (UIController.Instance != null)
            {
                UIController.Instance.SetMoney(scores);
            }
        }

        public void SetGameState(GameState newState)
        {
            state = newState;
            if (winPanel != null)
            {
                winPanel.SetActive(state == GameState.Win);
            }
            if (losePanel != null)
            {
                losePanel.SetActive(state == GameState.Lose);
            }
        }

        public void Win()
        {
            SetGameState(GameState.Win);
        }

        public void Lose()
        {
            SetGameState(GameState.Lose);
        }

        public void ShowInfo(string info)
        {
            infoText.text = info;
            infoPanel.SetActive(true);
        }

        public void ExitTutorial()
        {
            PlayerPrefs.SetInt("tutorialPassed", 1);
            tutorial.SetActive(false);
            Time.timeScale = 1;
            SetGameState(GameState.Play);
        }
    }
}
