/*
 * Picks which Mission child is live for the current level, sets mission or free-play mode, and
 * shows the mission name with a timed fade. Awake activates only the Mission whose child index
 * matches the saved currentLevel, and stores the number of Missions as levelMax. Restart and Reset
 * act on Mission.Instance only in mission mode. SetProgress restarts the name fade each time it is
 * called.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using UnityEngine.UI;

public class MissionManager : MonoBehaviour
{
    static MissionManager instance;
    public static MissionManager Instance
    {
        get
        {
            if(instance == null)
            {
                instance = FindObjectOfType<MissionManager>();
            }
            return instance;
        }
    }

    public TaskType[] availableTasks;

    public Mission currentMission;

    [HideInInspector]
    public Mission[] levels;

    public Text missionName;
    public Text pauseMissionName;
    Coroutine missionInfoFadeCoroutine;

    public Text anountKilledText;

    public GameObject arrow;

    public bool missionMode;

    void Awake()
    {
        if ((bool)LANRIDORFlurry.Instance && PlayerPrefs.GetInt("MissionsMode") != 1) LANRIDORFlurry.Instance.pSetEventStr("Start Mode Free");
        else if ((bool)LANRIDORFlurry.Instance) LANRIDORFlurry.Instance.pSetEventStr("Start Mode Missions");

        missionMode = PlayerPrefs.GetInt("MissionsMode") == 1 ? true : true;

        if(!missionMode)
        {
            pauseMissionName.text = "Free play";
        }

        // No includeInactive argument is passed, so Missions on inactive objects are not
        // collected.
        levels = GetComponentsInChildren<Mission>();

        PlayerPrefs.SetInt("levelMax", levels.Length);

        // A missing key reads as 0, so the first Mission is activated by default.
        int currentLevel = PlayerPrefs.GetInt("currentLevel");

        for (int i = 0; i < levels.Length; i++)
        {
            levels[i].gameObject.SetActive(i == currentLevel);
        }
    }

    void Update()
    {

    }

    public void Restart()
    {
        if (missionMode)
        {
            Mission.Instance.Restart();
        }
    }

    public void Reset()
    {
        if (missionMode)
        {
            for (int i = 0; i < Mission.Instance.tasks.Count; i++)
            {
                Mission.Instance.tasks[i].ResetProgress();
            }
            // NextTask increments first, so -1 restarts at task 0 and activates it.
            Mission.Instance.currentTask = -1;
            Mission.Instance.NextTask();
        }
    }

    /// <summary>
    /// Only the name is shown; the progress argument is not used.
    /// </summary>
    public void SetProgress(string _missionName, string _progress)
    {
        if(!missionMode)
        {
            return;
        }

        missionName.text = _missionName;
        pauseMissionName.text = _missionName;

        // The running fade is stopped before a new one starts, so two fades never write the color
        // at the same time.
        if (missionInfoFadeCoroutine != null)
        {
            StopCoroutine(missionInfoFadeCoroutine);
        }

        missionInfoFadeCoroutine = StartCoroutine(MissionInfoFadeCoroutine());
    }

    IEnumerator MissionInfoFadeCoroutine()
    {
        var c = Color.white;
        missionName.color = c;

        // The hold uses scaled time while the fade uses real time. The alpha drops linearly from 1
        // to 0 over one second; a quarter second in, it is 0.75.
        yield return new WaitForSeconds(3);

        float timeout = Time.realtimeSinceStartup;
        while (timeout + 1f > Time.realtimeSinceStartup)
        {
            c.a = timeout + 1f - Time.realtimeSinceStartup;
            missionName.color = c;
            yield return 0;
        }
        c.a = 0;
        missionName.color = c;
    }
}
