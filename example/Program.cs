// The host: plays Unity's part for the game. It loads "Splash", then reads commands, one a line,
// from standard input, and runs one frame after each; end of input or Application.Quit ends it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Register must run before the first LoadScene, so that the sceneLoaded handler is already in
    /// place to build Splash.
    /// </summary>
    public static void Main()
    {
        Scenes.Register();
        SceneManager.LoadScene("Splash");
        string line;
        // A blank or spaces-only line is skipped by the continue below, so it runs no frame; every
        // other line runs exactly one frame after its command.
        while (!Application.quitting && (line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
                continue;
            // Echo only redirected input, so a transcript read from a file shows each command
            // above its output; typed commands are already on screen.
            if (Console.IsInputRedirected)
                Console.WriteLine("> " + line);
            // Only these exception kinds are reported and survive; any other exception from Run
            // ends the program. A command missing a word, such as "wait" alone, indexes past the
            // end of words and prints "Missing a word".
            try
            {
                Run(words);
            }
            catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException || e is InvalidCastException)
            {
                Console.WriteLine(e is IndexOutOfRangeException ? "Missing a word: " + line : e.Message);
            }
            // The frame runs even after an unknown or failed command, so every accepted line
            // advances game time by FrameTime.
            Engine.Step(Engine.FrameTime);
        }
    }

    static void Run(string[] words)
    {
        switch (words[0])
        {
            case "click":
                Click(words[1], words.Length > 2 ? words[2] : null);
                break;
            case "wait":
                // Engine.Run rounds seconds to whole frames: "wait 1" runs 50 frames and "wait
                // 0.5" runs 25, each followed by the one frame Main adds.
                Engine.Run(Number(words[1]));
                break;
            case "collide":
                // Only the first object gets the message; the Collision names the second as the
                // other body, and the second object is not told.
                Named(words[1]).SendMessage("OnCollisionEnter", new Collision(Named(words[2])));
                break;
            case "trigger":
                Named(words[1]).SendMessage("OnTriggerEnter", Named(words[2]).GetComponent<Collider>());
                break;
            case "leave":
                Named(words[1]).SendMessage("OnTriggerExit", Named(words[2]).GetComponent<Collider>());
                break;
            case "drive":
                GameObject car = Named(words[1]);
                RCC_CarControllerV3 controller = car.GetComponent<RCC_CarControllerV3>();
                controller.speed = Number(words[2]);
                controller.steerInput = Number(words[3]);
                // Velocity points along the car's facing at the given speed: with no rotation,
                // "drive PlayerCar 10 0" sets it to (0, 0, 10).
                car.GetComponent<Rigidbody>().velocity = car.transform.rotation * new Vector3(0f, 0f, controller.speed);
                break;
            case "toggle":
                // Any third word other than "on" turns the toggle off.
                Named(words[1]).GetComponent<Toggle>().isOn = words[2] == "on";
                break;
            case "look":
                foreach (GameObject root in Active(SceneManager.GetActiveScene().GetRootGameObjects()))
                    Look(root, "");
                break;
            default:
                Console.WriteLine("Unknown command: " + words[0]);
                break;
        }
    }

    static float Number(string word)
    {
        // Invariant culture makes "0.5" parse the same on every machine; "0,5" throws
        // FormatException, which Main reports.
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    static GameObject Named(string name)
    {
        // The ArgumentException is caught in Main, so a wrong name prints the message and the
        // command is dropped.
        return GameObject.Find(name) ?? throw new ArgumentException("No active object named " + name);
    }

    static IEnumerable<GameObject> Active(IEnumerable<GameObject> objects)
    {
        return objects.Where(go => go.activeSelf);
    }

    static IEnumerable<GameObject> ActiveChildren(GameObject go)
    {
        return Active(go.transform.Cast<Transform>().Select(child => child.gameObject));
    }

    static IEnumerable<GameObject> Tree(GameObject go)
    {
        // Depth-first, parent before children; an inactive child is left out together with its
        // whole subtree.
        return new[] { go }.Concat(ActiveChildren(go).SelectMany(Tree));
    }

    /// <summary>Calls the method on the first active behaviour that has it, as a tapped button would.</summary>
    static void Click(string methodName, string argument)
    {
        // The search goes through roots in scene order, then depth-first through active objects,
        // then through each object's enabled behaviours in component order; the first match wins.
        foreach (MonoBehaviour behaviour in Active(SceneManager.GetActiveScene().GetRootGameObjects()).SelectMany(Tree)
                     .SelectMany(go => go.GetComponents<MonoBehaviour>()).Where(b => b.enabled))
        {
            // DeclaredOnly means public methods a behaviour only inherits are not matched.
            MethodInfo method = behaviour.GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
            if (method == null)
                continue;
            ParameterInfo[] parameters = method.GetParameters();
            try
            {
                // Only the first parameter is filled, converted from the third word; "click M 3"
                // passes 3 to a method taking an int. Without the word, null cannot convert to a
                // value type and throws InvalidCastException, which Main reports.
                method.Invoke(behaviour, parameters.Length == 0 ? null : new[] { Convert.ChangeType(argument, parameters[0].ParameterType, CultureInfo.InvariantCulture) });
            }
            catch (TargetInvocationException e)
            {
                // An exception inside the called method is printed but still counts as handled, so
                // the search stops here.
                Console.WriteLine(e.InnerException);
            }
            return;
        }
        Console.WriteLine("No active button calls " + methodName);
    }

    /// <summary>The active objects as an indented tree, with what each shows.</summary>
    static void Look(GameObject go, string indent)
    {
        string line = indent + go.name;
        Text text = go.GetComponent<Text>();
        Slider slider = go.GetComponent<Slider>();
        Image image = go.GetComponent<Image>();
        Button button = go.GetComponent<Button>();
        if (text != null)
            line += " \"" + text.text + "\"";
        if (slider != null)
            line += " value " + slider.value.ToString("0.##", CultureInfo.InvariantCulture);
        if (image != null)
            line += " fill " + image.fillAmount.ToString("0.##", CultureInfo.InvariantCulture) + (image.sprite != null ? " sprite " + image.sprite.name : "");
        // Only a disabled button is marked; an enabled button adds nothing to the line.
        if (button != null && !button.enabled)
            line += " disabled";
        Console.WriteLine(line);
        // Each level of depth indents by two more spaces.
        foreach (GameObject child in ActiveChildren(go))
            Look(child, indent + "  ");
    }
}
