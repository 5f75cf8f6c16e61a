/*
 * Counts kills toward a per-mission target and tells the scene's GameManager when the target is
 * met. Start picks the target from the mission value and displays it, and each MissionDone call
 * counts one kill.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionAI : MonoBehaviour {
	
	public Mission mission;
	public Text totalEnemies;
	public Text killed;
	private int enemiesToKill;
	private GameManager GM;
	private int killing;
	// Use this for initialization
	void Start () {
		GM = FindObjectOfType<GameManager> ();
		// A mission value with no case leaves the target at 0, so the first kill completes the
		// level.
		switch(mission)
		{
		case Mission.Mission1:
			enemiesToKill = 1;
			totalEnemies.text = enemiesToKill.ToString();
			break;
		case Mission.Mission2:
			enemiesToKill = 1;
			totalEnemies.text = enemiesToKill.ToString();
			break;
		case Mission.Mission3:
			enemiesToKill = 3;
			totalEnemies.text = enemiesToKill.ToString();
			break;
		case Mission.Mission4:
			enemiesToKill = 3;
			totalEnemies.text = enemiesToKill.ToString();
			break;
		case Mission.Mission5:
			enemiesToKill = 4;
			totalEnemies.text = enemiesToKill.ToString();
			break;
		case Mission.Mission6:
			enemiesToKill = 4;
			totalEnemies.text = enemiesToKill.ToString();
			break;
		case Mission.Mission7:
			enemiesToKill = 3;
			totalEnemies.text = enemiesToKill.ToString();
			break;
		case Mission.Mission8:
			enemiesToKill = 4;
			totalEnemies.text = enemiesToKill.ToString();
			break;
		case Mission.Mission9:
			enemiesToKill = 4;
			totalEnemies.text = enemiesToKill.ToString();
			break;
		case Mission.Mission10:
			enemiesToKill = 5;
			totalEnemies.text = enemiesToKill.ToString();
			break;
		}
	}

	public void MissionDone()
	{
		// Counting down and up separately keeps the target display fixed while the killed counter
		// grows.
		enemiesToKill--;
		killing++;
		killed.text = killing.ToString ();
		if(enemiesToKill<=0)
		{
			GM.LevelCompleteFun();
		}

	}
}
