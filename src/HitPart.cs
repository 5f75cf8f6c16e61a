/*
 * Handles trigger contacts on a car part. When the player car touches a part not flagged as the
 * player's, the player loses 6 health at speed 2 or more, otherwise 3. When an enemy touches a
 * player part at speed 7 or more, this adds 701 score and deals 0.4 damage; at speed 3 or more it
 * adds 502 and deals 0.3, and the score text is refreshed.
 */
using UnityEngine;

public class HitPart : MonoBehaviour {

	Enemy enemy;
    Player player;
	private float hitForce;
	AudioSource audioSource;
	public bool isSelfPlayer;
	public int scoreToAdd;

	void Start(){
		audioSource=GameObject.Find("Canvas").GetComponent<AudioSource>();
		enemy = FindObjectOfType<Enemy> ();
        player = FindObjectOfType<Player>();
        // Score starts from the saved preference value and is shown at once.
        scoreToAdd =Preferences.Instance.Score;
		player.scoreText.text = scoreToAdd.ToString ();
		hitForce = 0;
	}
          
	void OnTriggerEnter(Collider other){

        if (other.gameObject.tag == "MainPlayer") {
            hitForce = other.gameObject.GetComponent<Rigidbody> ().velocity.magnitude;
            if (hitForce >= 2f) {
                if (!isSelfPlayer) {
                    other.gameObject.GetComponent<Player> ().DamagePlayer (6);
                }
            } else {
                if (!isSelfPlayer) {
				other.gameObject.GetComponent<Player> ().DamagePlayer (3);
                }
            }

        } else if (other.gameObject.tag == "Enemy" && gameObject.tag == "HitPartEnemy") {
            // Enemy-tagged parts ignore other enemies, so enemies never damage each other through
            // these triggers.
            return;
        } else if (other.gameObject.tag == "Enemy" && gameObject.GetComponent<HitPart>().isSelfPlayer) {
			hitForce=other.gameObject.GetComponent<Rigidbody>().velocity.magnitude;
			if (hitForce >= 7) {
				scoreToAdd += 701;
				if (isSelfPlayer) {
					other.gameObject.GetComponent<Enemy> ().DamageEnemy (0.4f);
				}
			} else if (hitForce >= 3) {
				scoreToAdd += 502;
				if (isSelfPlayer) {
					other.gameObject.GetComponent<Enemy> ().DamageEnemy (0.3f);
				}
			}
			player.scoreText.text = scoreToAdd.ToString ();
		}
          
            
        
	}
}
