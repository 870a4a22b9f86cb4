using LANRIDOR;
using UnityEngine;
using UnityEngine.UI;

public class SettingsManager : MonoBehaviour
{
    static SettingsManager instance;
    public static SettingsManager Instance
    {
        get
        {
            // If the instance does not exist, try to find it in the scene
            if (instance == null)
            {
                instance = FindObjectOfType<SettingsManager>();

                // If there is still not instance, create a new one and assign it to instance
                if (instance == null)
                {
                    instance = new GameObject("SettingsManager").AddComponent<SettingsManager>();
                }
            }
            return instance;
        }
    }
    [Header("GUI")]
    public Slider soundSlider;
    public Slider musicSlider;
    [Header("Sounds")]
    public AudioSource[] soundEffects;
    public AudioSource music;
    public float soundVolume = 1;
    public float musicVolume = 1;
    [Header("Controls")]
    [Range(0, 1)]
    public float sensitivity = .5f;

    void Awake()
    {
        LoadPlayerPrefs();
    }


    void LoadPlayerPrefs()
    {
        soundVolume = PlayerPrefs.GetFloat("soundVolume", 1);
        musicVolume = PlayerPrefs.GetFloat("musicVolume", 1);
        if (soundSlider != null) soundSlider.value = soundVolume;
        if (musicSlider != null) musicSlider.value = musicVolume;
    }
}
