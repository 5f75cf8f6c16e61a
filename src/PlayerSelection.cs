/*
 * Runs the car-selection screen: BtnNext and BtnPrevious step count up and down, and NextPre then
 * repaints the body meshes with the matching material. NextPre also records the index in
 * Preferences and shows Start or Buy depending on whether that car is owned. Car 0 is always
 * available, while cars 1-4 count as owned once their Player1-Player4 counter in Preferences is at
 * least 1. btnBuyPlayer raises that counter by spending score, and SelectPlayer saves the index
 * and leaves for the loading scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using GameStately;

public class PlayerSelection : MonoBehaviour
{

	public Button btnNext,btnPrevous;
	public GameObject [] carsPricesObject;
	public GameObject [] carsHealht;
	public MeshRenderer[] body;
	public Material[] bodyMaterials;
	
	/// <summary>
	/// Index of the car on show; it starts at 0 and changes only in BtnNext and BtnPrevious, which
	/// disable their own button at 4 and 0 respectively.
	/// </summary>
	int count;
	public AudioClip buttonSound,startSound;
	AudioSource audioSource;
	public Text scoreText;
        public GameObject btnStart, btnBuy;

    
    void Start()
    {
        // Hides every price tag at start, since car 0 is on show and needs none.
        foreach (GameObject carPrice in carsPricesObject)
        {
            carPrice.SetActive(false);
        }
        // Switches the menu's AudioSource off and this object's on; clicks play through this one.
        FindObjectOfType<CanvasMenu>().GetComponent<AudioSource>().enabled = false;
        FindObjectOfType<PlayerSelection>().GetComponent<AudioSource>().enabled = true;
        scoreText.text = Preferences.Instance.Score.ToString();
        // Cached after the lookups above; every click on this screen plays through this source.
        audioSource = FindObjectOfType<PlayerSelection>().GetComponent<AudioSource>();
    }

	public void BtnNext()
	{
        audioSource.PlayOneShot(buttonSound);
        count++;
		NextPre();
		btnPrevous.enabled = true;
		// Only the Button component is disabled, so the button stays visible but stops taking
		// clicks once index 4 is reached.
		if(count == 4)
		{
			btnNext.enabled = false;
		}
		else
		{
			btnNext.enabled = true;
		}
	}
	
	public void BtnPrevious()
	{
        audioSource.PlayOneShot(buttonSound);
        count--;
		NextPre();
		btnNext.enabled = true;
		if(count == 0)
		{
			btnPrevous.enabled = false;
		}
		else
		{
			btnPrevous.enabled = true;
		}
	}

	void  NextPre()
    {
        audioSource.PlayOneShot(buttonSound);
        // Visits every car slot: the slot matching count gets its health bar, price tag and button
        // state set, and every other slot has its health bar and price tag hidden.
        for (int i=0; i<carsPricesObject.Length; i++)
        {
            if (count == i)
            {
                // Every body renderer gets the same material, so a body split over several
                // renderers is recoloured as one car.
                foreach (MeshRenderer mat in body)
                {
                    mat.material = bodyMaterials[i];
                }
                // Storing the index here lets Preferences follow the car on display before Start
                // is pressed.
                Preferences.Instance.PlayerNo = i;
                switch (count)
                {
                    // Car 0 needs no purchase, so Start is shown whatever the stored counters
                    // hold.
                    case 0:
                        btnStart.SetActive(true);
                        btnBuy.SetActive(false);
                        break;
                    case 1:
                        // A counter of 1 or more means the car is bought; for example, Player1 = 0
                        // shows Buy and the price tag, and Player1 = 1 shows Start.
                        if(Preferences.Instance.Player1 >= 1)
                        {
                            btnBuy.SetActive(false);
                            btnStart.SetActive(true);
                            carsPricesObject[i].SetActive(false);
                        }
                        else
                        {
                            btnBuy.SetActive(true);
                            btnStart.SetActive(false);
                            carsPricesObject[i].SetActive(true);
                        }
                        break;
                    case 2:
                        if (Preferences.Instance.Player2 >= 1)
                        {
                            btnBuy.SetActive(false);
                            btnStart.SetActive(true);
                            carsPricesObject[i].SetActive(false);
                        }
                        else
                        {
                            btnBuy.SetActive(true);
                            btnStart.SetActive(false);
                            carsPricesObject[i].SetActive(true);
                        }
                        break;
                    case 3:
                        if (Preferences.Instance.Player3 >= 1)
                        {
                            btnBuy.SetActive(false);
                            btnStart.SetActive(true);
                            carsPricesObject[i].SetActive(false);
                        }
                        else
                        {
                            btnBuy.SetActive(true);
                            btnStart.SetActive(false);
                            carsPricesObject[i].SetActive(true);
                        }
                        break;

                    case 4:
                        if (Preferences.Instance.Player4 >= 1)
                        {
                            btnBuy.SetActive(false);
                            btnStart.SetActive(true);
                            carsPricesObject[i].SetActive(false);
                        }
                        else
                        {
                            btnBuy.SetActive(true);
                            btnStart.SetActive(false);
                            carsPricesObject[i].SetActive(true);
                        }
                        break;
                }
                carsHealht[i].SetActive(true);
            }
            else
            {
                carsHealht[i].SetActive(false); 
                carsPricesObject[i].SetActive(false);
            }
        }
	}
	public void SelectPlayer()
	{
        audioSource.PlayOneShot(buttonSound);
        // Saves count again because NextPre only runs after Next or Previous; starting with car 0
        // without pressing either still records index 0.
        Preferences.Instance.PlayerNo = count;
        // Leaves the menu scene by name, while Level and PlayerNo remain in Preferences for the
        // next scene.
        Application.LoadLevel("LoadingSciene");
	}
    public void btnBuyPlayer()
    {
        audioSource.PlayOneShot(buttonSound);
        // Prices rise with the index: 3000, 5000, 7000 and 10000 for cars 1-4. With too little
        // score, or with count 0, nothing changes. For example, a score of 6000 on car 2 leaves
        // 1000 and raises Player2 by one.
        switch (count)
        {
            case 1:
                if (Preferences.Instance.Score >= 3000)
                {
                    Preferences.Instance.Score -=  3000;
                    Preferences.Instance.Player1++;
                    btnBuy.SetActive(false);
                    btnStart.SetActive(true);
                    carsPricesObject[count].SetActive(false);
                    // The number in the logged label is count plus one.
                    ZalrefenSdk.Instance.LogEvent("player unlock","Player : Player : 2","unlocked",1);
                }
                break;
            case 2:
                if (Preferences.Instance.Score >= 5000)
                {
                    Preferences.Instance.Score -= 5000;
                    Preferences.Instance.Player2++;
                    btnBuy.SetActive(false);
                    btnStart.SetActive(true);
                    carsPricesObject[count].SetActive(false);
                    ZalrefenSdk.Instance.LogEvent("player unlock", "Player : Player : 3", "unlocked", 1);
                }
                break;
            case 3:
                if (Preferences.Instance.Score >= 7000)
                {
                    Preferences.Instance.Score -= 7000;
                    Preferences.Instance.Player3++;
                    btnBuy.SetActive(false);
                    btnStart.SetActive(true);
                    carsPricesObject[count].SetActive(false);
                    ZalrefenSdk.Instance.LogEvent("player unlock", "Player : Player : 4", "unlocked", 1);
                }
                break;

            case 4:
                if (Preferences.Instance.Score >= 10000)
                {
                    Preferences.Instance.Score -= 10000;
                    Preferences.Instance.Player4++;
                    btnBuy.SetActive(false);
                    btnStart.SetActive(true);
                    carsPricesObject[count].SetActive(false);
                    ZalrefenSdk.Instance.LogEvent("player unlock", "Player : Player : 5", "unlocked", 1);
                }
                break;
            

        }
        // Refreshes the displayed score even when no purchase happened.
        scoreText.text = Preferences.Instance.Score.ToString();
    }

}
