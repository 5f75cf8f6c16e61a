/*
 * Toggles a fixed set of particle objects as a group: ActivateParticles sets every element of the
 * particles array active or inactive to match the flag.
 */
using UnityEngine;

public class CarBodyParticles : MonoBehaviour 
{
    public GameObject[] particles;

	// Use this for initialization
	void Start () 
	{
		
	}
	
	public void  ActivateParticles(bool flag)
	{
	   if(flag)
        {
          foreach(GameObject obj in particles)
          {
            obj.SetActive(true);
          }
        }
        else if(!flag)
        {
            foreach (GameObject obj in particles)
            {
                obj.SetActive(false);
            }
        }
	}
}
