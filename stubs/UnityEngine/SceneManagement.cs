// Stand-in for the Unity engine's scene manager, which is not rebuilt: in place of scene files and
// build settings, the host registers each scene's name with the code that builds it.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement;

public class Scene
{
    public string name;
}

public static class SceneManager
{
    public static Dictionary<string, Action> builders = new();
    internal static Scene dontDestroyOnLoad = new Scene { name = "DontDestroyOnLoad" };
    static Scene active = new Scene { name = "" };
    static string pending;

    public static Scene GetActiveScene() => active;

    // Takes effect at the start of the next frame.
    public static void LoadScene(string sceneName)
    {
        if (builders.ContainsKey(sceneName))
        {
            pending = sceneName;
        }
        else
        {
            Console.Error.WriteLine($"Scene '{sceneName}' couldn't be loaded because it has not been added to the build settings.");
        }
    }

    public static void MoveGameObjectToScene(GameObject g, Scene scene) => g.scene = scene;

    internal static void LoadPending()
    {
        if (pending != null)
        {
            Scene old = active;
            active = new Scene { name = pending };
            pending = null;
            Engine.objects.RemoveAll(g => g.scene == old);
            builders[active.name]();
        }
    }
}
