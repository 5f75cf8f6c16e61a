/*
 * Drives the main-menu canvas: every button handler plays a click through one shared AudioSource,
 * then switches which panel GameObjects are active. Start must run before any handler, because it
 * fetches that AudioSource and shows the main menu. Start also unpauses audio and asks the SDK
 * singleton for a banner, an ad sequence and a screen log. The rate-us and more-fun buttons open
 * URLs supplied by the SDK, and the exit confirmation quits the application.
 */
using UnityEngine;
using GameStately;

public class CanvasMenu : MonoBehaviour
{

    public GameObject playerSelection, mainMenu;
	public GameObject exitMenu, rateUsMenu;
	public GameObject helpScreen, loading,dailLevelSelection;
	public GameObject[] canvasPlayers;
    private AudioSource audiosource;
    public AudioClip buttonSound,gamePlaySound;

    //For UI Menu
    public GameObject mainRotat, mediumUpRotate, mediumDoRotate, smallRote;
    public GameObject textExit;
    private float zAxis;


	// Use this for initialization
	void Start () 
	{
        // Takes the AudioSource of the first CanvasMenu found in the scene; PlayerSelection later
        // disables this same source and plays its clicks through its own.
        audiosource = FindObjectOfType<CanvasMenu>().GetComponent<AudioSource>();
        // AudioListener.pause is global and outlives scene loads, so clearing it here lets menu
        // sounds play even if another scene paused audio.
        AudioListener.pause = false;
        mainMenu.SetActive (true);
            
        ZalrefenSdk.Instance.ShowBanner();
        ZalrefenSdk.Instance.ShowSequence(0);

    ZalrefenSdk.Instance.LogScreen("Main Menu");

    }
	
	public void BtnPlay()
	{
        audiosource.PlayOneShot(buttonSound);
		dailLevelSelection.SetActive (true);
		mainMenu.SetActive (false);

		}
	public void BtnHelp()
	{
        audiosource.PlayOneShot(buttonSound);
		mainMenu.SetActive (false);
		helpScreen.SetActive (true);
	}

	public void BackFromHelp()
	{
        audiosource.PlayOneShot(buttonSound);
		helpScreen.SetActive (false);
		mainMenu.SetActive (true);
	}

	public void BtnRateUsNo()
	{
        audiosource.PlayOneShot(buttonSound);
		rateUsMenu.SetActive (false);
		mainMenu.SetActive (true);
	}
	public void BtnRateUsYes()
	{
        audiosource.PlayOneShot(buttonSound);
		Application.OpenURL(ZalrefenSdk.Instance.RateUsURL());
		rateUsMenu.SetActive (false);
		mainMenu.SetActive (true);

	}
	public void BtnExit()
	{
        audiosource.PlayOneShot(buttonSound);
		mainMenu.SetActive (false);
		exitMenu.SetActive (true);
	}
	public void BtnExitYes()
	{
        audiosource.PlayOneShot(buttonSound);
		Application.Quit ();
	}
	public void BtnExitNo()
	{
        audiosource.PlayOneShot(buttonSound);
		exitMenu.SetActive (false);
		mainMenu.SetActive (true);
	}
	
	public void BackFromSelection()
	{        audiosource.PlayOneShot(buttonSound);
        // Reloads the current scene by index, which returns every menu panel to its state at scene
        // start.
        Application.LoadLevel (Application.loadedLevel);
		playerSelection.SetActive (false);
		mainMenu.SetActive (true);
	}

	public void BtnMoreFun()
	{        audiosource.PlayOneShot(buttonSound);
		Application.OpenURL(ZalrefenSdk.Instance.MoreFunURL());
	}
}
