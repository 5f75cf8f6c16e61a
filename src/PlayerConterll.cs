/*
 * Mirrors the parent car's steering on the sibling Animator every frame: negative steerInput sets
 * MoveLeft, positive sets MoveRight, and zero clears both.
 */
using UnityEngine;

public class PlayerConterll : MonoBehaviour {

	public  Animator animator;
	RCC_CarControllerV3 carController;
	// Use this for initialization
	void Start () {
		// The parent object must carry an RCC_CarControllerV3, because Update reads it every
		// frame.
		carController = transform.parent.gameObject.GetComponent<RCC_CarControllerV3>();
		}
	
	// Update is called once per frame
	void Update () 
	{
		if (carController.steerInput < 0)
		{
			gameObject.GetComponent<Animator>().SetBool("MoveLeft", true);
			gameObject.GetComponent<Animator>().SetBool("MoveRight", false);
		}
		else if (carController.steerInput > 0)
		{
			gameObject.GetComponent<Animator>().SetBool("MoveRight", true);
			gameObject.GetComponent<Animator>().SetBool("MoveLeft", false);
		}
		else if (carController.steerInput == 0)
		{
			gameObject.GetComponent<Animator>().SetBool("MoveRight", false);
			gameObject.GetComponent<Animator>().SetBool("MoveLeft", false);
		}
	}
}
