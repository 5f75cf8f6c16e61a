using UnityEngine;

public class ChainMove : MonoBehaviour {

	private Renderer renderer;
	public float scrollSpeed = 5f;

	// Use this for initialization
	void Start () {
		renderer = gameObject.GetComponent<Renderer>();
	}
	
	// Update is called once per frame
	void Update () {
		// The parent must have a Rigidbody. The offset comes from Time.time, so the texture jumps
		// to the current offset when the speed rises back over 1.
		if(transform.parent.GetComponent<Rigidbody>().velocity.magnitude>1f)
		{
			float offset = Time.time*scrollSpeed;
			renderer.material.mainTextureOffset = new Vector2(offset,0f);
		}

	}
}
