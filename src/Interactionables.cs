/*
 * Each active frame scans a sphere around interactionCheck for colliders tagged Interactionable.
 * The found object is published as currentInteractableObject for the animation controller. The
 * F-key hint is shown while one is in range and hidden otherwise.
 */
using UnityEngine;
using UnityEngine.UIElements;

public class Interactionables : MonoBehaviour
{   
    public Transform interactionCheck;
    public float interactionRadius = 2f;
    public GameObject keyInstructions;
    public GameObject gameState;
    [HideInInspector]
    public GameObject currentInteractableObject;
    private VisualElement rootUI;
    private GameObject previewInteractable;
    private bool foundInteractable = false;

    void Start()
    {
        rootUI = keyInstructions.GetComponent<KeyInstructions>().root;
        rootUI.Q("FKey").visible = false;
    }
    void Update()
    {

        if (gameState.GetComponent<GameState>().gameActive){
            rootUI = keyInstructions.GetComponent<KeyInstructions>().root;   

            Collider[] hitColliders = Physics.OverlapSphere(interactionCheck.position, interactionRadius);
            // When several tagged colliders overlap, the last one in the returned array wins.
            foreach(var hitCollider in hitColliders){
                if(hitCollider.gameObject.CompareTag("Interactionable")){
                    foundInteractable = true;
                    previewInteractable = hitCollider.gameObject;
                }
            }

            // The flag is cleared right after use so the next frame's scan starts fresh; without
            // that, an object that left the radius would stay current.
            if(foundInteractable){
                currentInteractableObject = previewInteractable;
                foundInteractable = false;
                ShowInteractionButton();
            }else{
                currentInteractableObject = null;
                rootUI.Q("FKey").visible = false;
            }
        }
    }

    void ShowInteractionButton(){
        rootUI.Q("FKey").visible = true;
    }
}
