// Stand-in for the Unity engine's phone services (PlayerPrefs, Application, Handheld): saved values
// go to a file beside the program, and what the phone would show is printed as one line. Written
// for this project; not Unity's code.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, int> values;

        static string FilePath { get { return Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt"); } }

        /// <summary>Read from the file at first use.</summary>
        static Dictionary<string, int> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, int>();
                    if (File.Exists(FilePath))
                        foreach (string line in File.ReadAllLines(FilePath))
                        {
                            int split = line.LastIndexOf('=');
                            values[line.Substring(0, split)] = int.Parse(line.Substring(split + 1));
                        }
                }
                return values;
            }
        }

        public static int GetInt(string key, int defaultValue)
        {
            return Values.TryGetValue(key, out int value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
        }

        public static void DeleteAll()
        {
            Values.Clear();
        }

        /// <summary>
        /// Only this call writes the file. Unity also saves PlayerPrefs when the application quits,
        /// which Application.Quit here does not do.
        /// </summary>
        public static void Save()
        {
            File.WriteAllLines(FilePath, Values.Select(pair => pair.Key + "=" + pair.Value));
        }
    }

    public static class Application
    {
        /// <summary>Set by Quit; the host stops on it.</summary>
        public static bool quitting { get; private set; }

        public static int loadedLevel { get { return SceneManager.GetActiveScene().buildIndex; } }

        public static void LoadLevel(string name)
        {
            SceneManager.LoadScene(name);
        }

        public static void LoadLevel(int index)
        {
            // The index counts scenes in the order this run first loaded them, not in Unity's
            // build settings order.
            SceneManager.LoadScene(SceneManager.names[index]);
        }

        public static void OpenURL(string url)
        {
            Console.WriteLine("Open URL: " + url);
        }

        public static void Quit()
        {
            Console.WriteLine("Application quit");
            quitting = true;
        }
    }

    public enum AndroidActivityIndicatorStyle
    {
        Large
    }

    public enum FullScreenMovieControlMode
    {
        Hidden
    }

    public static class Handheld
    {
        public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style)
        {
            Console.WriteLine("Activity indicator style: " + style);
        }

        public static void StartActivityIndicator()
        {
            Console.WriteLine("Activity indicator started");
        }

        public static void PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode)
        {
            Console.WriteLine("Full screen movie: " + path + ", controls " + controlMode);
        }
    }
}
