// Drives the program as the player does: the player's scene table, the intro scene, then clicks,
// messages and frames. The engine's state is static, so tests run one at a time from a reset.
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Session
{
    protected Session()
    {
        Host.Reset();
        SceneTable.Register();
        Host.LoadScene("PelnovioIntro");
        Host.Step(2);
    }

    protected static string ActiveScene => SceneManager.GetActiveScene().name;

    protected static void Click(string path)
    {
        Assert.True(Host.Click(Host.FindAny(path)), "nothing took the click on " + path);
        Host.Step();
    }

    protected static void Send(string path, string method, object arg = null)
    {
        Assert.True(Host.Send(Host.FindAny(path), method, arg), "no " + method + " on " + path);
        Host.Step();
    }

    // Runs frames until the named scene is active and started, or fails after maxFrames.
    protected static void RunUntilScene(string scene, int maxFrames = 600)
    {
        for (int i = 0; i < maxFrames && ActiveScene != scene; i++)
            Host.Step();
        Assert.Equal(scene, ActiveScene);
        Host.Step();
    }
}
