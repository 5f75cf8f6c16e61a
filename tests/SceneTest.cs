/*
 * Base for scene tests: the constructor registers scenes, captures the console, resets saved
 * progress and sets time scale to 1. Dispose restores the console and fails the test if the
 * captured output contains "Exception". Helpers load a scene and step once, count printed text,
 * and send collision or trigger messages to objects found by name.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Runs the game on the scenes the host builds, with fresh saved progress and the console captured;
/// a script's exception, which the frame prints, fails the test.
/// </summary>
public abstract class SceneTest : IDisposable
{
    readonly TextWriter console = Console.Out;
    readonly StringWriter output = new StringWriter();

    protected SceneTest()
    {
        Scenes.Register();
        Console.SetOut(output);
        Preferences.Instance.Reset();
        Time.timeScale = 1f;
    }

    public void Dispose()
    {
        Console.SetOut(console);
        Assert.DoesNotContain("Exception", output.ToString());
    }

    protected string Output { get { return output.ToString(); } }

    protected int Count(string text)
    {
        // Pieces minus one gives the number of occurrences: "ab ab" split on "ab" yields three
        // pieces, so 2.
        return Output.Split(text).Length - 1;
    }

    protected static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        Engine.Step(Engine.FrameTime);
    }

    protected static string ActiveScene { get { return SceneManager.GetActiveScene().name; } }

    protected static T Get<T>(string name)
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    protected static void Collide(string name, string other)
    {
        // The receiver gets a Collision wrapping the other object.
        GameObject.Find(name).SendMessage("OnCollisionEnter", new Collision(GameObject.Find(other)));
    }

    protected static void Trigger(string name, string other, string message = "OnTriggerEnter")
    {
        GameObject.Find(name).SendMessage(message, Get<Collider>(other));
    }
}
