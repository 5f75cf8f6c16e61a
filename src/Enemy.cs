/*
 * Keeps an enemy's health as a fraction shown by a UI image fill. When damage takes it to zero or
 * below, it plays an explosion on the Canvas audio source, leaves particle and wreck objects that
 * expire after 5 and 10 seconds, and tells the mission it is done.
 */
using UnityEngine;
using UnityEngine.UI;

public class Enemy : MonoBehaviour {

	public Image enemySlider;
    public float enemyhealth = 1f;
    public bool isPlyerDestroy;
	public GameObject destroyedBody;
	public AudioSource audioSource;
	public AudioClip explosionSound;
	public GameObject explodParticles;
    private MissionAI mission;

    void Start(){
	mission = FindObjectOfType<MissionAI> ();
	enemySlider.fillAmount = enemyhealth;
	audioSource=GameObject.Find("Canvas").GetComponent<AudioSource>();
	}

 void Update(){
            if (isPlyerDestroy) {
                this.GetComponent<RCC_AICarController> ()._AIType = RCC_AICarController.AIType.FollowWaypoints;
            }
	}

	public void DamageEnemy(float damage){
		enemyhealth-=damage;
		enemySlider.fillAmount -= damage;
		if(enemyhealth<=0){
			audioSource.PlayOneShot (explosionSound);
			Destroy (gameObject);
			GameObject explosion = Instantiate (explodParticles, transform.position,transform.rotation);
			GameObject destoryedBody = Instantiate (destroyedBody, transform.position,transform.rotation);
			Destroy (destoryedBody.gameObject, 10);
			Destroy (explosion.gameObject, 5);
			mission.MissionDone ();
		}
	}

	void OnCollisionEnter(Collision other){
		if (other.gameObject.name == "Destroy") {
			enemyhealth = 0;
			// Health is already zero here, so this call always reaches the kill branch.
			DamageEnemy (1);
		}
	}
}
