/*
 * Holds one level's ordered task list, activates the current task, and moves on to the next one as
 * tasks report completion. Progress is a static entry point that forwards progress events to the
 * active task, and only in mission mode. If the list is empty at start, tasks are generated from
 * MissionManager.availableTasks. Reaching the end of the list pays winReward and calls Win. The
 * task index is stored in PlayerPrefs under a key built from the object's name.
 */
using UnityEngine;
using System.Collections.Generic;

public class Mission : MonoBehaviour
{
    static Mission instance;
    public static Mission Instance
    {
        get
        {
            if(instance == null)
            {
                instance = FindObjectOfType<Mission>();
            }
            return instance;
        }
    }

    public bool generate;

    public List<Task> tasks;
    public int currentTask;

    public int winReward;

    GamePrefabs gamePrefabs;
    TaskType lastTaskType = TaskType.None;

    public static bool Progress(TaskType progressType, int count)
    {
        if (!MissionManager.Instance.missionMode) return false;

        bool wasProgressed = false;

        // If the index is out of range, as it is after the last task, no progress is recorded.
        if(Instance.currentTask < Instance.tasks.Count)
        {
            wasProgressed = Instance.tasks[Instance.currentTask].SetProgress(progressType, count);
        }

        return wasProgressed;
    }

	void Start ()
	{
        if (!MissionManager.Instance.missionMode)
        {
            return;
        }

        gamePrefabs = GamePrefabs.Instance;

        if(generate)
        {
            Generate();
        }
        
        currentTask = 0;
        // With no tasks, 20% of starts begin at index 1. The loop then generates tasks until the
        // index is in range, so two tasks are made and the first one is skipped.
        if(currentTask >= tasks.Count)
        {
            float rnd = Random.value;

            if(rnd < 0.2f)// 20%
            {
                currentTask = 1;
                PlayerPrefs.SetInt("Mission_"+name+"_progress", 1);
            }
            while (currentTask >= tasks.Count)
            {
                Generate();
            }
        }
        
        tasks[currentTask].Activate();
    }

    public void Restart()
    {
        PlayerPrefs.SetInt("Mission_" + name + "_progress", 0);
    }

    void Generate()
    {
        int level = PlayerPrefs.GetInt("difficulty", 1);

        TaskType tType = TaskType.None;

        // At least one available type other than None and the last generated type must exist, or
        // this loop never ends.
        while (tType == TaskType.None || tType == lastTaskType)
        {
            tType = MissionManager.Instance.availableTasks.RandomItem();
        }

        // Task strength is the floor of the square root of the difficulty: difficulty 1 gives 1, 5
        // gives 2, and 9 gives 3.
        tasks.Add(new Task(tType, (int)UnityEngine.Mathf.Sqrt(level)));
        lastTaskType = tType;
    }

    /// <summary>
    /// Running past the end of the list is the win condition. Reset sets the index to -1 before
    /// calling this so that play restarts at 0.
    /// </summary>
    public void NextTask()
    {
        currentTask++;
        PlayerPrefs.SetInt("Mission_" + name + "_progress", currentTask);
        if (currentTask >= tasks.Count)
        {
            LANRIDOR.GameManager.Instance.levelReward.text = winReward.ToString();
            LANRIDOR.GameManager.Instance.AddMoney(winReward);
            LANRIDOR.GameManager.Instance.Win();
        }
        else
        {
            tasks[currentTask].Activate();
        }
    }
}
