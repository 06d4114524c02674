/*
 * Sets the camera's pitch from the vertical mouse position each frame and its yaw from the
 * player's heading, keeping the cursor confined and hidden.
 */
using UnityEngine;

public class MouseView : MonoBehaviour
{   
    public GameObject cameraView;
    public GameObject playerObject;
    [HideInInspector]
    public Vector3 rotationMovement;
    public float xAngle;
    public float yAngle;
    [HideInInspector]
    public float relXPosition;
    public float defaultCameraXRotation;
    void Start()
    {
        xAngle = 40; //Default: 40
        yAngle = 20; //Default: 20
        defaultCameraXRotation = 15;
        Cursor.lockState = CursorLockMode.Confined; //Default: Confined
    }
    void Update()
    {
        float mouseY = Input.mousePosition.y;
        float mouseX = Input.mousePosition.x;
        // Maps mouse height to 1 at the bottom edge and -1 at the top; relXPosition maps left to
        // right as -1 to 1.
        float relY = ((mouseY / (Screen.height * .5f))-1) * -1;
        relXPosition = ((mouseX / (Screen.width * .5f))-1);
        // Pitch is relY times xAngle, clamped to -75..25, plus 15; the screen centre gives 15, the
        // top -40 + 15 = -25, and the bottom 25 + 15 = 40.
        rotationMovement = new Vector3(((Mathf.Clamp(relY * xAngle, -75, 25)) + defaultCameraXRotation), playerObject.transform.rotation.eulerAngles.y, cameraView.transform.rotation.eulerAngles.z);
        cameraView.transform.rotation = Quaternion.Euler(rotationMovement);
        if(Cursor.visible){
            Cursor.visible = false;
        }
    }
}
