using UnityEngine;

/// <summary>
/// Each frame, records which collectable or placing area the player is aiming at, if it is within
/// reach.
/// </summary>
public class SelectorRayObject : MonoBehaviour
{
    public Camera cameraView;
    public GameObject rayCastTarget;
    public Transform interactionCheck;
    public GameObject gameState;
    public RaycastHit hit;

    private float rayRadius;
    [HideInInspector] public GameObject selectedObject;
    [HideInInspector] public GameObject placingArea;


    // Start is called before the first frame update
    void Start()
    {

        rayRadius = 3.0f;
    }

    // Update is called once per frame
    public void Update()
    {
        if (gameState.GetComponent<GameState>().gameActive)
        {
            // The ray starts at the camera but points along rayCastTarget's forward. Its length is
            // unlimited, so reach is judged afterwards from the hit point.
            if (Physics.Raycast(cameraView.transform.position, rayCastTarget.transform.forward, out hit) && hit.collider.CompareTag("Collectable") && InteractionRange())
            {
                Debug.DrawLine(cameraView.transform.position, hit.point, Color.red, 5.0f);
                selectedObject = hit.collider.gameObject; // only show crosshair ath this point
            }
            else
            {
                selectedObject = null;
            }

            // This second raycast overwrites hit, so any code reading hit after Update sees this
            // result.
            if (Physics.Raycast(cameraView.transform.position, rayCastTarget.transform.forward, out hit) && hit.collider.CompareTag("Placeable") && InteractionRange())
            {
                Debug.DrawLine(cameraView.transform.position, hit.point, Color.green, 5.0f);
                placingArea = hit.collider.gameObject;
            }
            else
            {
                placingArea = null;
            }
        }
    }

    /// <summary>
    /// Reads the hit field, so it is valid only right after a successful raycast. The &amp;&amp;
    /// ordering above guarantees that.
    /// </summary>
    private bool InteractionRange()
    {
        //returns bool true when the raycast is within a certain distance from the player, by calculating the distance to a fixed point.
        return Vector3.Distance(hit.point, interactionCheck.position) < rayRadius;
    }
}
