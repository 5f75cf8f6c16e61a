/*
 * Shows a snow-spray particle while the parent car moves on terrain. Entering a trigger named
 * Terrain sets a flag, and leaving one tagged Terrain clears it. Update turns snowParticle2 on
 * when that flag is set, the car's speed is at least 5 and isSelf is true. Once PlayerDead sets
 * isdead, Update stops changing the particle.
 */
using UnityEngine;

public class SnowCreator : MonoBehaviour {
    public GameObject snowParticle, snowParticle2;
    public bool isSelf;
    public bool isdead;
    bool isTerrain;
    bool Stop = true;

    // Use this for initialization
    void Start () {
    

            snowParticle.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
        if (isdead)
        {
            return;
        }

        if (!isdead)
        {
            if (isTerrain && transform.parent.gameObject.GetComponent<RCC_CarControllerV3>().speed >= 5)
            {
                if (isSelf)
                {
                    snowParticle2.SetActive(true);
                }
            }
            else
            {
                if (isSelf) { snowParticle2.SetActive(false); }

            }

        }
    }
    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.name == "Terrain")
        {
            isTerrain = true;
            
        }
    }

    void OnTriggerExit(Collider col)
    {
        if (col.gameObject.tag == "Terrain")
        {
            isTerrain = false;
        }
    }
}
