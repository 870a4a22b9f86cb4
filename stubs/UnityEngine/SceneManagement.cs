// Stand-in for UnityEngine.SceneManagement: scenes are built by builders the host registers per build index.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement;

public struct Scene
{
    internal Scene(int buildIndex, string name) { this.buildIndex = buildIndex; this.name = name; }
    public int buildIndex { get; }
    public string name { get; }
}

public static class SceneManager
{
    static readonly SortedDictionary<int, (string name, Action build)> builders = new();
    static Scene active = new Scene(-1, "");
    static int? pending;
    static bool loading;

    public static int sceneCountInBuildSettings => builders.Count;
    public static Scene GetActiveScene() => active;

    public static void RegisterScene(int buildIndex, string name, Action build) => builders[buildIndex] = (name, build);

    // Outside a frame the scene loads at once; inside one (or while a scene is being built), at its end.
    public static void LoadScene(int sceneBuildIndex)
    {
        pending = sceneBuildIndex;
        if (!Engine.inFrame && !loading) LoadPending();
    }

    internal static void LoadPending()
    {
        while (pending is int index)
        {
            pending = null;
            if (!builders.TryGetValue(index, out var scene))
            {
                Console.Error.WriteLine("Scene with build index " + index + " couldn't be loaded: no builder is registered for it");
                continue;
            }
            loading = true;
            try
            {
                Engine.DestroyAll();
                active = new Scene(index, scene.name);
                Engine.BeginDefer();
                try { scene.build?.Invoke(); }
                finally { Engine.EndDefer(); }
            }
            finally { loading = false; }
        }
    }

    internal static void ResetState() { active = new Scene(-1, ""); pending = null; loading = false; }
}
