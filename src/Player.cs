/*
 * Tracks the player car's health and mirrors it on a slider. Collisions with Hurdle- or
 * Bomb-tagged objects, or with an object named Destroy, feed DamagePlayer. At zero or below, every
 * Enemy-tagged object has its car controller disabled and is flagged. An explosion and a wreck are
 * spawned, GameManager.GameOver is called and this object is destroyed.
 */
using UnityEngine;
using UnityEngine.UI;

public class Player : MonoBehaviour {

	public Slider playerSlider;
	public GameObject destroyedBody;


	public  Text scoreText;
	public int  scoreCount;

	GameManager GM;

	 public AudioSource audioSource;
	 public AudioClip explosionSound;
	 public GameObject explodParticles;

	public int playerHealth = 100;
	int totalHealth;
	float percentHealth;
	// Use this for initialization
	void Start () 
	{
		totalHealth = playerHealth;
		GM = FindObjectOfType<GameManager>();
		scoreText.text = Preferences.Instance.Score.ToString();

		playerSlider.maxValue = playerHealth;
		playerSlider.value = playerHealth;
	}
	
	void OnCollisionEnter(Collision other)
	{
		if (other.gameObject.tag == "Hurdle")
		{
			DamagePlayer(3);	
		}

       else if (other.gameObject.tag == "Bomb")
        {
            // Bombs cost 3 health on levels up to 5 and 100 from level 6 on, which kills a car at
            // the default full health of 100.
            if(Preferences.Instance.Level <= 5)
            {
                DamagePlayer(3);
            }


            if (Preferences.Instance.Level >5)
            {
                DamagePlayer(100);
            }

        }

        if (other.gameObject.name == "Destroy")
		{
			playerHealth = 0;
			DamagePlayer(100);

		}
	}
	public void DamagePlayer(int damage)
	{
		playerHealth -= damage;
		playerSlider.value = playerHealth;
		// Remaining health as a percent of the starting value; for example, 40 left of 100 gives
		// 40.
		percentHealth = (float)playerHealth / totalHealth * 100;
		if (playerHealth <= 0)
		{
			GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
			foreach  (GameObject enemy in enemies)
			{
				enemy.gameObject.GetComponent<RCC_CarControllerV3>().enabled = false;
				enemy.GetComponent<Enemy>().isPlyerDestroy = true;
			}
			playerHealth = 0;
			percentHealth = 0;
            audioSource.PlayOneShot(explosionSound);//for Exlode 
            GameObject explosion = Instantiate(explodParticles, transform.position, transform.rotation);
            Instantiate (destroyedBody, transform.position, transform.rotation);
			GM.GameOver();
            Destroy(explosion.gameObject, 7f);
			Destroy (gameObject);
		}

	}

}
