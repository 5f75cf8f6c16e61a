/*
 * Handles the level-select panel. Start locks the buttons beyond the saved unlock index, and
 * SelectLevel stores the chosen level in Preferences and opens player selection. The static helper
 * shows the large handheld activity indicator, which the intro-movie script uses.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using GameStately;

public class LevelSelection : MonoBehaviour
{
	public Button [] levels;
	public GameObject dailLevelSelection,dailPlayerSelection,dailMainMenu;
	public Sprite lockSprite;
	int x;
	public AudioSource audioSource;
	 public AudioClip buttonSound;

	float zAxis;

	float zAxis1;
	
	void Start()
		{
			
			
			for(int i=0;i<=levels.Length-1;i++)
			{
				// Indices up to and including UnlockLevel stay clickable; for example, UnlockLevel
				// 2 leaves buttons 0, 1 and 2 enabled and swaps the rest to the lock sprite.
				if(i<=Preferences.Instance.UnlockLevel)
				{
					levels[i].enabled = true;
				}
				else
				{
				    levels[i].GetComponent<Image>().sprite = lockSprite;
					levels[i].enabled = false;
				}
			}

		}
	
	public void SelectLevel(int LevelNo)
	{
        audioSource.PlayOneShot(buttonSound);
		Preferences.Instance.Level = LevelNo;
		dailLevelSelection.SetActive(false);
		dailPlayerSelection.SetActive(true);
	}
	public void BtnNext()
	{
        audioSource.PlayOneShot(buttonSound);
    }
	
	public void BtnPrevious()
	{
        audioSource.PlayOneShot(buttonSound);
	}

	public void  MoveButtonRigh(int BtnNo)
	{
	}

	public void BackFromLevelSelection()
	{
        audioSource.PlayOneShot(buttonSound);
        dailMainMenu.SetActive(true);
		dailLevelSelection.SetActive(false);
	}

    //Static methods to render small screen loading 
    public static void startDialog()
    {
        Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
        Handheld.StartActivityIndicator();
    }



}
