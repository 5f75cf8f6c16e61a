/*
 * Ends the run when the driver's trigger touches anything not tagged Destroy. It plays a boo sound
 * and sets the Dead animation, then strips the parent car's wheel colliders and controller, zeroes
 * its velocity and disables Player. Finally it calls GameOver and sets the snow creator's isdead
 * flag, which makes that script's Update return early.
 */
using UnityEngine;

public class PlayerDead : MonoBehaviour {

	public Animator animator;
    public AudioSource audioSource;
    public AudioClip booSound;
    SnowCreator snowCreater;
    // Use this for initialization
    void Start ()
	{ snowCreater =GameObject.Find("_particles").GetComponent<SnowCreator>();
        }
	
	void OnTriggerEnter(Collider col)
	{
		print ("Collision With: "+col.gameObject.name);
		if (col.gameObject.tag == "Destroy")
		{
			return;
		}

         audioSource.PlayOneShot(booSound);
        animator.SetBool("Dead", true);
		RCC_WheelCollider [] coliiders = gameObject.transform.parent.GetComponentsInChildren<RCC_WheelCollider> ();
		foreach (RCC_WheelCollider collider in coliiders)
		{
			Destroy(collider);
		}
		Destroy(gameObject.transform.parent.GetComponent<RCC_CarControllerV3>() );
		gameObject.transform.parent.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
		gameObject.transform.parent.GetComponent<Player>().enabled = false;
		FindObjectOfType<GameManager>().GameOver();

         snowCreater.isdead = true;
         }
}
