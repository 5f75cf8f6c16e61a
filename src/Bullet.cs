using UnityEngine;

public class Bullet : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

	/// <summary>
	/// The bullet is destroyed on any collision. Only objects tagged "Enemy" take 0.5 damage, and
	/// they must have an Enemy component.
	/// </summary>
	void OnCollisionEnter(Collision other)
	{
        if (other.gameObject.tag == "Enemy")
        {
            other.gameObject.GetComponent<Enemy>().DamageEnemy(0.5f);
        }
		Destroy(gameObject);
	}
	// Update is called once per frame
	void Update () {
	
	}
}
