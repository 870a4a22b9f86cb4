/*
 * A serializable mission task whose constructor picks a random goal count for its type and builds
 * a display name. SetProgress adds only counts of the matching type, sends "progress/needed" text
 * to MissionManager, and on reaching the goal marks the task complete, adds 50 money and moves the
 * mission to its next task. Activate clamps the goal and publishes the starting counter.
 */
using UnityEngine;

[System.Serializable]
public class Task {

    public string name;
    bool completed;
    public TaskType type;
    public int difficulty;
    public GameObject targetObject;
    [SerializeField]
    int progress;
    public int neededProgress = 1;

    public Task(TaskType _type, int _difficulty) {
        // спавним задачу
        difficulty = _difficulty;
        type = _type;

        switch (type)
        {
            case TaskType.Eat:
                // The int Range excludes its maximum, so a difficulty of 4 gives 1 to 3 and a
                // difficulty of 1 gives 1.
                neededProgress = Random.Range(1, difficulty);
                name = "Eat " + neededProgress + " times";
                break;

            case TaskType.KillPeacefulAnimal:
                neededProgress = Random.Range(1, difficulty);
                name = "Kill " + neededProgress + " peaceful animals";
                break;

            case TaskType.KillPredator:
                neededProgress = Random.Range(1, difficulty);
                name = "Kill " + neededProgress + " predators";
                break;

            // A boss task always needs exactly one success.
            case TaskType.KillBoss:
                name = "Hunt for human";
                neededProgress = 1;
                break;
        }
    }
    public bool Completed {
        get {
            return completed;
        }
    }
    /// <summary>
    /// Clears the count and the completed flag without refreshing the displayed counter.
    /// </summary>
    public void ResetProgress() {
        progress = 0;
        completed = false;
    }
    public bool SetProgress(TaskType progressType, int count)
    {
        // Calls for other types still refresh the display and check the goal, but leave progress
        // unchanged.
        if(type == progressType) 
            progress += count;

        MissionManager.Instance.SetProgress(name, progress.ToString() + "/" + neededProgress.ToString());     

        // A single call can overshoot; for example, 2 of 3 plus a count of 2 completes the task.
        if (progress >= neededProgress)
        {
            completed = true;
            LANRIDOR.GameManager.Instance.AddMoney(50);
            Mission.Instance.NextTask();

            return true;
        }

        return false;
    }
    public Task Activate() {
        // With a goal of 0, the SetProgress call below would complete the task at once on zero
        // progress.
        if (neededProgress < 1)
            neededProgress = 1;

        SpawnObjects();
        // Passing None with 0 only publishes the current counter.
        SetProgress(TaskType.None, 0);
        return this;
    }

    void SpawnObjects() {
        
    }
}
