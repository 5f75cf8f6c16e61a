// Stand-in for the RCC car-physics plug-in: plain fields that the host sets as a driver would;
// nothing is simulated. Written for this project; not the plug-in's code.
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour
{
    public float speed;
    public float steerInput;
}

public class RCC_AICarController : MonoBehaviour
{
    public enum AIType
    {
        FollowWaypoints,
        ChasePlayer
    }

    /// <summary>An AI car starts by chasing the player.</summary>
    public AIType _AIType = AIType.ChasePlayer;
}

public class RCC_WheelCollider : MonoBehaviour
{
}
