using UnityEngine;

/// <summary>
/// Holds steering and position fields; it has no behaviour of its own.
/// </summary>
public class CameraRotate : MonoBehaviour
{
    public float timeCounter;
    public float speed;
    public float width;
    public float height;
    public float turnSpeed;
    public bool rotateU;
    public bool rotateL;
    public Camera camera;
    public CameraMovement cameraMovement;
    public float previousCamPos;
    public Vector3 camPos;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    void LateUpdate()
    {
    }
}
