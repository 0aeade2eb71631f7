/*
 * Checks that the flash image fades its alpha in alternation while active, pauses while inactive
 * and restarts after reactivation, and supplies `Frames`, which both this file and the equipment
 * tests use.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in's state is static, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class FlushTests
{
    [Fact]
    public void FadesInTurnWhileActiveAndRunsOneLoopAfterReactivation()
    {
        var scene = new Scene();
        var fades = Scene.Get<Image>(scene.Flush, "_image").alphaFades;
        Frames(6);
        // Six quarter-second frames give four fades; in the inactive stretch the list gains
        // nothing; reactivation starts again at 1 and adds three fades in four frames.
        Assert.Equal(new[] { 1f, 0f, 1f, 0f }, fades);

        scene.Flush.gameObject.SetActive(false);
        Frames(4);
        Assert.Equal(4, fades.Count);

        scene.Flush.gameObject.SetActive(true);
        Frames(4);
        Assert.Equal(new[] { 1f, 0f, 1f, 0f, 1f, 0f, 1f }, fades);
    }

    internal static void Frames(int count)
    {
        // Each step advances the engine one frame of 0.25 seconds.
        for (int i = 0; i < count; i++)
        {
            Engine.Frame(0.25f);
        }
    }
}
