using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts a fresh engine, fresh PlayerPrefs and the example's scenes; a script exception fails it.
public abstract class SceneTest : IDisposable
{
    protected readonly StringWriter errors = new StringWriter();

    protected SceneTest()
    {
        EngineHost.Reset();
        PlayerPrefs.DeleteAll();
        UnityEngine.Random.InitState(1);
        CrossPlatformInputManager.SetAxis("Horizontal", 0);
        CrossPlatformInputManager.SetAxis("Vertical", 0);
        Scenes.wallMovePlayer = false;
        Scenes.Register();
        Console.SetError(errors);
    }

    public virtual void Dispose()
    {
        Assert.Equal("", errors.ToString());
    }

    // Loads a scene as the game does and runs its first frame; the tutorial counts as passed.
    protected static void Load(int scene)
    {
        PlayerPrefs.SetInt("tutorialPassed", 1);
        SceneManager.LoadScene(scene);
        EngineHost.Step();
    }

    protected static T Find<T>() where T : UnityEngine.Object
    {
        return UnityEngine.Object.FindObjectOfType<T>();
    }

    protected static PlayerTriggerCollider Mouth => Player.Instance.GetComponentInChildren<PlayerTriggerCollider>();

    // A player can only press a button that is shown and not cooling down.
    protected static void Click(Button button)
    {
        Assert.True(button.gameObject.activeInHierarchy && button.interactable);
        button.onClick.Invoke();
    }

    // The physics engine's trigger messages, sent as the host does.
    protected static void Enter(Component trigger, GameObject other)
    {
        trigger.SendMessage("OnTriggerEnter", other.GetComponent<Collider>());
    }

    protected static void Exit(Component trigger, GameObject other)
    {
        trigger.SendMessage("OnTriggerExit", other.GetComponent<Collider>());
    }
}
