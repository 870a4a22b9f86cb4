/*
 * Pauses the game while tutorial panels are shown, one at a time. OnEnable saves the game state
 * and time scale, then sets time to zero. NextPanel advances and, after the last panel, either
 * restores the saved time scale and state and hides itself, or, if it was opened in the Tutorial
 * state, calls ExitTutorial.
 */
using UnityEngine;

using System.Collections.Generic;

public class Tutorial : MonoBehaviour
{
    public GameObject[] panels;

    public List<string> typesWhiteList;

    LANRIDOR.GameManager.GameState stateOnEnabling;
    float timeScaleOnEnabling;
    int currentPanel = 0;

    void OnEnable()
    {
        stateOnEnabling = LANRIDOR.GameManager.Instance.state;
        timeScaleOnEnabling = Time.timeScale;
        Time.timeScale = 0;
        currentPanel = 0;
        UpdatePanels();
    }

    void UpdatePanels()
    {
        foreach(GameObject obj in panels)
        {
            obj.SetActive(false);
        }
        panels[currentPanel].SetActive(true);
    }

    public void NextPanel()
    {
        currentPanel++;
        if(currentPanel >= panels.Length)
        {
            currentPanel = 0;

            if (stateOnEnabling != LANRIDOR.GameManager.GameState.Tutorial)
            {
                Time.timeScale = timeScaleOnEnabling;
                this.gameObject.SetActive(false);
                LANRIDOR.GameManager.Instance.SetGameState(stateOnEnabling);
            }
            else
            {
                LANRIDOR.GameManager.Instance.ExitTutorial();
            }
        }
        UpdatePanels();
    }
}
