/*
 * Runs one level scene: Awake activates the chosen level object, and Start dresses and places the
 * player, moves tagged enemies onto spawn points and hides a blank screen after a short delay.
 * Other scripts report the outcome through GameOver or LevelCompleteFun. Each of these waits two
 * seconds, freezes time and swaps the gameplay panel for a result panel. Time.timeScale is the
 * shared pause switch, and Start resets it to 1 because a frozen value carries over from the scene
 * that loaded this one.
 */
using UnityEngine;
using System.Collections;

public class GameManager : MonoBehaviour
{
    public GameObject dailPause;
    public GameObject dailGamePlay;
    public GameObject gameOver;
    public GameObject dailLevelComplete;
    public GameObject nextButton;
    public GameObject replayButton;
    public GameObject mainButton;
    public GameObject blankScreen;
	public GameObject[] levels;
    public Transform playerPosition;
    public GameObject player;
    public Transform[] enemyPositions;
    public AudioClip buttonSound;
    public MeshRenderer[] body;
    public Material[] bodyMaterials;

    [Header("For Testing Level")]
    public bool testing;
    public int testLevel;

    public AudioSource audioSource;
    private bool isOver = false;
    private bool isComplete = false;
    private int count;
    private float zAxis;
    private bool isPuased;
    private HitPart playerHitPart;
    void Awake()
    {
        // Awake runs before any Start, so the chosen level and its enemies are already active when
        // Start searches for Enemy tags, and that search only finds active objects. In testing
        // mode testLevel is used and the saved Level is ignored.
        if (testing)
            levels[testLevel].SetActive(true);
        else
        {
			for (int i = 0; i < levels.Length; i++) {
				if(i == Preferences.Instance.Level)
					levels[i].SetActive(true);
			}
        }
        ZalrefenSdk.Instance.ShowSequence (1);
    }

    void Start()
    {
        Time.timeScale = 1f;
        foreach(MeshRenderer mesh in body)
        {
            // PlayerNo indexes bodyMaterials directly, so it must be a valid index into that
            // array.
            mesh.material = bodyMaterials[Preferences.Instance.PlayerNo];
        }
		player.transform.position = playerPosition.transform.position;
        player.transform.rotation = playerPosition.transform.rotation;
        count = 0;
        // Enemies take spawn points in the order the search returns them, so enemyPositions needs
        // at least as many entries as there are active enemies.
        GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
        foreach(GameObject tmpEnemy in enemies)
        {
            tmpEnemy.transform.position = enemyPositions[count].transform.position;
            count++;
        }
        
        AudioListener.pause = false;
        audioSource = GameObject.Find("Canvas").GetComponent<AudioSource>();
        dailGamePlay.SetActive(true);
        blankScreen.SetActive(true);
        StartCoroutine(WaitToHideBlankScreen());
        Invoke("LateStart", 2f);
        ZalrefenSdk.Instance.HideBanner ();
		ZalrefenSdk.Instance.LogScreen ("Level : " + (Preferences.Instance.Level + 1));
		ZalrefenSdk.Instance.LogEvent ("player selection", "Player : " + (Preferences.Instance.PlayerNo + 1), "playing", 1);
    }


	IEnumerator WaitToHideBlankScreen() {
		yield return new WaitForSeconds (0.6f);
        blankScreen.SetActive(false);
	}

    public void GameOver()
    {
        isOver = true;
		StartCoroutine(WaitInGameOver());
    }

    IEnumerator WaitInGameOver()
    {
        // WaitForSeconds counts scaled time, so a pause during these two seconds holds the panel
        // back until play resumes.
        yield return new WaitForSeconds(2f);
		Time.timeScale = 0f;
		gameOver.SetActive(true);
        dailGamePlay.SetActive(false);
        ZalrefenSdk.Instance.ShowSequence (2);
        ZalrefenSdk.Instance.ShowBanner();
    }

    


    public void LevelCompleteFun()
    {
        isComplete = true;
        // Once the game is lost, a later completion report is ignored and no score or unlock is
        // written.
        if (isOver)
            return;
        
        // The score is replaced by the player's scoreToAdd, not added to it. Enemy hit parts keep
        // their own scoreToAdd, so the player's one is picked out.
        foreach (HitPart hitPart in FindObjectsOfType<HitPart>())
            if (hitPart.isSelfPlayer)
                playerHitPart = hitPart;
        Preferences.Instance.Score = playerHitPart.scoreToAdd;
        // Level 10 is the last level, so Next is hidden and the two other buttons are moved to
        // fill the row.
        if (Preferences.Instance.Level == 10)
        {
            nextButton.SetActive(false);
            mainButton.GetComponent<RectTransform>().anchoredPosition = new Vector2(-235, -254f);
            replayButton.GetComponent<RectTransform>().anchoredPosition = new Vector2(235, -254f);
        }
        // Unlock advances only when the level just won is the highest unlocked one. With
        // UnlockLevel 3, winning Level 3 sets it to 4, while winning Level 1 leaves it at 3.
        if (Preferences.Instance.UnlockLevel == Preferences.Instance.Level && Preferences.Instance.Level < 10) 
        {
            Preferences.Instance.UnlockLevel++;
        }
		StartCoroutine (WaitInLevelComplete());
    }

	IEnumerator WaitInLevelComplete() {
		yield return new WaitForSeconds (2f);
		Time.timeScale = 0f;
		dailLevelComplete.SetActive (true);
		dailGamePlay.SetActive (false);
        ZalrefenSdk.Instance.ShowSequence(2);
        ZalrefenSdk.Instance.ShowBanner();
		ZalrefenSdk.Instance.LogEvent("player score","Total Score : Score :"+Preferences.Instance.Score,"total",Preferences.Instance.Score);
		ZalrefenSdk.Instance.LogEvent("Score addition","Added Score : Score :"+playerHitPart.scoreToAdd,"New score",playerHitPart.scoreToAdd);
	}

    public void BtnNext()
    {
        Time.timeScale = 1f;
        if (Preferences.Instance.Level < 10)
        {
            Preferences.Instance.Level++;
        }
        Application.LoadLevel("LoadingSciene");
    }

    IEnumerator lateWinnerAd()
    {
        yield return new WaitForSeconds(3f);
        ZalrefenSdk.Instance.ShowSequence(2);
    }

    public void BtnPause()
    {
        audioSource.PlayOneShot(buttonSound);
        dailGamePlay.SetActive(false);
        dailPause.SetActive(true);
        Time.timeScale = 0f;
        isPuased = true;
        ZalrefenSdk.Instance.ShowBanner();
        ZalrefenSdk.Instance.ShowSequence(2);
    }

    public void BtnResume()
    {
        audioSource.PlayOneShot(buttonSound);
        // Resume does nothing unless BtnPause ran first. If the level-complete panel is showing,
        // the gameplay panel stays hidden.
        if (isPuased)
        {
            Time.timeScale = 1f;
            if (dailLevelComplete.activeInHierarchy)
                dailGamePlay.SetActive(false);
            else
                dailGamePlay.SetActive(true);
            dailPause.SetActive(false);
            ZalrefenSdk.Instance.HideBanner();
            isPuased = false;
        }
    }
    public void BtnMainMenu()
    {

        audioSource.PlayOneShot(buttonSound);
        LevelSelection.startDialog();
        Application.LoadLevel("MainMenu");
        // timeScale is global and survives scene loads, so it is reset here to keep the menu from
        // starting frozen.
        Time.timeScale = 1f;
    }

    public void BtnReplay()
    {
        audioSource.PlayOneShot(buttonSound);
        LevelSelection.startDialog();
        Application.LoadLevel("LoadingSciene");
    }
}
