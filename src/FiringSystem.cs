/*
 * One second after start and then every five seconds, plays a shot sound and pushes a new bullet
 * along this object's up axis, destroying the bullet three seconds later.
 */
using UnityEngine;

public class FiringSystem : MonoBehaviour {

	public GameObject bulletPref;
	public Transform bulletPosition;
	public AudioClip fireSound;
	AudioSource audioSource;

	void Start () {
		audioSource = GameObject.Find ("Canvas").GetComponent<AudioSource> ();
		InvokeRepeating ("Firing", 1, 5);
	}

	void Firing(){
		audioSource.PlayOneShot (fireSound);
		GameObject bullet=Instantiate(bulletPref,bulletPosition.transform.position,bulletPosition.transform.rotation);
		Rigidbody rb=bullet.GetComponent<Rigidbody>();
		rb.AddForce (4000*transform.up);
		Destroy (bullet, 3);
	}
}
