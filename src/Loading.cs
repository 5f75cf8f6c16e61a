/*
 * Loads the environment scene for the stored level in the background and holds its activation
 * until a tweened progress slider is full. _Loading re-tweens the slider to the current progress
 * and re-invokes itself half a second after each tween, until progress reaches 0.9. It then tweens
 * to 1 over four seconds and lets the scene activate. A coroutine shows a native ad after one
 * second, and banner and native ads are hidden around the switch.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using GameStately;

public class Loading : MonoBehaviour
{
		public Slider load;
		AsyncOperation async;
     
    void Start()
		{
			Time.timeScale = 1f;
			// Levels 0-2 map to Environment1 and 3-5 to Environment2; anything else, negatives
			// included, maps to Environment3.
			if(Preferences.Instance.Level >= 0 && Preferences.Instance.Level <= 2)
			{
             async = SceneManager.LoadSceneAsync("Environment1");
			}
         else if (Preferences.Instance.Level >= 3 && Preferences.Instance.Level <= 5)
           {
            async = SceneManager.LoadSceneAsync("Environment2");
            }
         else
            {
            async = SceneManager.LoadSceneAsync("Environment3");
            }

         async.allowSceneActivation = false;
         _Loading();
        StartCoroutine(WaitToShowNative());
        ZalrefenSdk.Instance.HideBanner();

        }

    IEnumerator WaitToShowNative()
    {
        yield return new WaitForSeconds(1f);
        ZalrefenSdk.Instance.ShowNative();
    }

    public void _Loading()
    {
        // While allowSceneActivation is false, Unity holds progress at 0.9, so reaching 0.9 means
        // the load itself is finished.
        if (async.progress >= 0.9f)
        {
            load.DOValue(1, 4, false).OnComplete(() => { async.allowSceneActivation = true;
                ZalrefenSdk.Instance.HideBanner();
                ZalrefenSdk.Instance.HideNative();

            }).WaitForCompletion();
        }
        else
        {
            load.DOValue(async.progress, 1f,false).OnComplete(() => { Invoke("_Loading", 0.5f); }).WaitForCompletion();
 
        }
    }
    void Update1()
    {
        if (async != null)
        {
            if (async.progress >= 0.9f)
            {
                load.value = 1f;
                
            }else { load.value = async.progress; }
            
        }
    }
}
