/*
 * Turns the camera's parent toward a yaw and pitch held in rotation. Mouse drags with the right
 * button held change those angles, CameraWhite and CameraBlack reset them, and LateUpdate eases
 * the parent toward them each frame.
 */
using UnityEngine;

public class MainCamera : MonoBehaviour
{
    // controlls rotation of camera.
    public static MainCamera Instance { get; set; }
    private Transform transformParent;
    /// <summary>
    /// Holds yaw in x and pitch in y, in degrees.
    /// </summary>
    private Vector3 rotation;

    private const float MouseSensitivity = 3f;
    private const float CameraMoving = 10f;
    private const float tiltDown = -40f;
    private const float tiltUp = 16f;

    private void Start()
    {
        Instance = this;
        transformParent = transform.parent;
    }

    private void LateUpdate()
    {
        if (Input.GetKey(KeyCode.Mouse1))
        {
            CameraFineTuning();
        }

        Quaternion playerNewRotation = Quaternion.Euler(rotation.y, rotation.x, 0);
        // Lerp covers deltaTime times 10 of the remaining gap each frame, about a sixth at 60
        // frames per second, so the turn slows as it nears the target.
        transformParent.rotation = Quaternion.Lerp(transformParent.rotation, playerNewRotation, Time.deltaTime * CameraMoving);
    }

    private void CameraFineTuning() //-40 grader ner 16 grader op           X add: - for move left / ned neg for opp Y
    {
        if (Input.GetAxis("Mouse X") != 0f || Input.GetAxis("Mouse Y") != 0f)
        {
            rotation.x += Input.GetAxis("Mouse X") * MouseSensitivity;
            rotation.y += Input.GetAxis("Mouse Y") * MouseSensitivity;

            // Pitch is held between -40 and 16 degrees; yaw has no limit.
            if (rotation.y < tiltDown)
                rotation.y = tiltDown;
            else if (rotation.y > tiltUp)
                rotation.y = tiltUp;
        }
    }

    public void CameraWhite() //changes the rotation of camera 
    {
        rotation.x = 0;
        rotation.y = 0;
        rotation.z = 0;
    }

    public void CameraBlack() //changes the rotation of camera 
    {
        rotation.x = 180;
        rotation.y = 0;
        rotation.z = 0;
    }
}
