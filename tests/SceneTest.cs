using System.Linq;
using NUnit.Framework;
using UnityEngine;

/// <summary>
/// Each test starts from an empty engine whose scenes the example host builds, and drives the game
/// with the host's own commands.
/// </summary>
public abstract class SceneTest
{
    [SetUp]
    public void NewEngine()
    {
        PlayerLoop.Reset();
        PlayerLoop.sceneBuilder = Scenes.Build;
    }

    protected static void Do(params string[] commands)
    {
        foreach (string command in commands)
            Program.Do(command);
    }

    protected static GameObject Find(string name) { return PlayerLoop.objects.First(o => o.name == name); }
    protected static T Find<T>(string name) { return Find(name).GetComponent<T>(); }
    protected static bool[] Active(params string[] names) { return names.Select(n => Find(n).activeInHierarchy).ToArray(); }
}
