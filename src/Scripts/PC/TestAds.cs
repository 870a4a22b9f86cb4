/*
 * A loading screen that stays up until both the GBNHZinit ad data and the cloud book bookId have
 * reported, in either order. Each callback sets its own flag and hides the panel only if the other
 * flag is already set. Character rows from the book are appended to charText with name, age and
 * health, along with notes on whether the data came from the cloud or from a file.
 */
using LANRIDOR;
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TestAds : MonoBehaviour {

    [SerializeField] GameObject loadingPanel;
    [SerializeField] private Text charText;
    [SerializeField] private string bookId;
    bool adsLoaded;
    bool balanceLoaded;

    void Start()
    {
        charText.text = "Загрузка данных..\n";
        // The listener is called with each loaded book id, and OnLoad acts only on bookId.
        LANRIDORCloud.AddOnLoadListener(OnLoad);
    }

    void OnEnable()
    {
        loadingPanel.SetActive(true);
        // Registered here and removed in OnDisable, so a disabled object gets no ad callbacks.
        GBNHZinit.AddOnLoadListener(OnAdsLoad);
    }

    void OnDisable()
    {
        GBNHZinit.RemoveOnLoadListener(OnAdsLoad);
    }

    void OnAdsLoad(bool ok)
    {
        charText.text += ok ? "Загружены данные по Crosspromo и Youtube\n" : "Не загружены данные по Crosspromo и Youtube\n";
        // The flag is set even when loading failed, so a failure still lets the panel close.
        adsLoaded = true;
        if (balanceLoaded)
            loadingPanel.SetActive(false);
    }

    void OnLoad(string id, bool succsess)
    {
        if (id == bookId)
        {
            var characters = LANRIDORCloud.ReadSheet<CharInfo>(bookId, "characters");


            if (characters != null)
            {
                // The success flag picks the wording for cloud data or local-file data; the color
                // and b tags need rich text on the Text component.
                charText.text += succsess ? "Облако доступно\nЗагружены данные из <b>облака</b>\n" : "<color=red>Облако недоступно</color>\nЗагружены данные из <b>файла</b>\n";

                for (int i = 0; i < characters.Length; i++)
                {
                    charText.text += i + " - " + characters[i].name + " (" + characters[i].age + ") <color=red>" + characters[i].health + "</color>\n";
                }
            }
            else
                charText.text += succsess ? "Облако доступно\nДанных нет\n" : "<color=red>Облако недоступно</color>\nДанных в файле нет\n";



            // The flag is set even when the sheet had no rows, so an empty book still lets the
            // panel close.
            balanceLoaded = true;

            if (adsLoaded)
                loadingPanel.SetActive(false);

        }
    }

    public void Restart()
    {
        // The panel is shown again before build index 0 is reloaded.
        loadingPanel.SetActive(true);
        SceneManager.LoadScene(0);
    }

    public void Reward()
    {
        // This replaces the whole log text instead of appending to it.
        charText.text = "Reward\n";
    }

    /// <summary>
    /// Row shape read from the "characters" sheet.
    /// </summary>
    [Serializable]
    public class CharInfo
    {
        public string name;
        public int age;
        public float health;
    }

}
