using UnityEngine;

public class FiringSystem : MonoBehaviour {

	public GameObject bulletPref;
	public Transform bulletPosition;
	public AudioClip fireSound;
	AudioSource audioSource;

	void Start () {
		audioSource = GameObject.Find ("Canvas").GetComponent<AudioSource> ();
		// The first shot comes after 1 second, then one every 5 seconds.
		InvokeRepeating ("Firing", 1, 5);
	}

	void Firing(){
		audioSource.PlayOneShot (fireSound);
		GameObject bullet=Instantiate(bulletPref,bulletPosition.transform.position,bulletPosition.transform.rotation) as GameObject;
		Rigidbody rb=bullet.GetComponent<Rigidbody>();
		// The force follows this object's up axis, not the spawn point's rotation.
		Vector3 forcetoAdd=4000*transform.up;
		rb.AddForce (forcetoAdd);
		Destroy (bullet, 3);
	}
}
