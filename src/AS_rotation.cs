using UnityEngine;

public class AS_rotation : MonoBehaviour
{
    public Vector3 Speed;

    // Use this for initialization
    void Start()
    {

    }

    void Update()
    {
        // Speed is in degrees per frame, so the turn rate follows the frame rate.
        transform.Rotate(Speed);
    }
}
