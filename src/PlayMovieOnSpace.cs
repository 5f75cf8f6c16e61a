/*
 * Runs the intro sequence: after a two-second wait, the coroutine plays a streaming video full
 * screen with controls hidden. One second later it shows the loading indicator and loads the
 * MainMenu scene.
 */
using UnityEngine;
using System.Collections;

public class PlayMovieOnSpace : MonoBehaviour {

    string movPath = "zalrefen1080.mp4";
    // Use this for initialization
    void Start () {
        StartCoroutine(PlayStreamingVideo(movPath));
    }

    void waitAndLoadLevel()
    {
        LevelSelection.startDialog();
        Application.LoadLevel("MainMenu");
    }
    IEnumerator PlayStreamingVideo(string url)
    {
        yield return new WaitForSeconds(2f);
        Handheld.PlayFullScreenMovie(url, Color.black, FullScreenMovieControlMode.Hidden);
        Invoke("waitAndLoadLevel", 1f);
    }
}
