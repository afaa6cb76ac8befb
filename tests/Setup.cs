using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Every test starts from an empty scene, empty PlayerPrefs and time 0.</summary>
public abstract class EngineTest
{
    protected EngineTest()
    {
        Engine.Reset();
    }
}
