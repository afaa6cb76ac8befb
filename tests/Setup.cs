using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Every test starts from an empty scene, empty PlayerPrefs and time 0.</summary>
public abstract class EngineTest
{
    protected EngineTest()
    {
        Engine.Reset();
        SceneManager.buildList = new string[] { "Splash", "Menu", "Battle" };
        GameManager.boo_WatchAd = false;
    }

    /// <summary>A new object holding one component of type T.</summary>
    protected static T Make<T>() where T : Component
    {
        return new GameObject(typeof(T).Name).AddComponent<T>();
    }
}
