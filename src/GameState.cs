/*
 * Holds the level's puzzle progress and resolves the player's right-click actions. Each active
 * frame it toggles the help panel on Escape and copies the ray selector's selected object and
 * placing area and the inventory's held object into fields. Once three gems are placed, it opens
 * the magic gate. Inventory calls InteractionTrigger on right-click, and that method reads those
 * cached fields, so it acts on the state from the latest Update. Depending on the targeted area it
 * places a gem in a socket, breaks a gem or coal rock loose with the pickaxe, or loads coal into
 * the cart, playing sounds and animations and consuming inventory items.
 */
using UnityEngine;

public class GameState : MonoBehaviour
{
    public GameObject RayCastTarget;
    public GameObject Inventar;
    public GameObject ObjectLibrary;
    public GameObject WorldTagCreator;
    public GameObject AudioController;
    public GameObject animationController;
    public GameObject edelstein3Trigger;
    public GameObject edelstein2Trigger;
    public GameObject edelstein1Trigger;
    public GameObject edelsteinPivot1;
    public GameObject edelsteinPivot2;
    public GameObject edelsteinPivot3;
    public GameObject help;
    /// <summary>
    /// Resolved once in Start from the assigned objects, so Update and InteractionTrigger reuse
    /// them instead of looking them up each frame.
    /// </summary>
    private SelectorRayObject rayCastTargetSkript;
    private Inventory inventarSkript;
    private ObjectLibrary objectLibrary;
    private GameObject selectedObject;
    private GameObject placingArea;
    private GameObject holdingObject;
    /// <summary>
    /// Each successful socket placement adds one; at 3 Update opens the gate.
    /// </summary>
    private int placedGems = 0;
    [HideInInspector]
    public bool gameActive;
    /// <summary>
    /// Coal pieces already delivered to the cart trigger; see the LoreTrigger branch for how it is
    /// counted.
    /// </summary>
    private int coalCount = 0;
    void Start()
    {
        gameActive = false;
        rayCastTargetSkript = RayCastTarget.GetComponent<SelectorRayObject>();
        inventarSkript = Inventar.GetComponent<Inventory>();
        objectLibrary = this.ObjectLibrary.GetComponent<ObjectLibrary>();
    }

    void Update()
    {
        if (gameActive)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                if (help.activeSelf)
                {
                    help.SetActive(false);
                }
                else if (!help.activeSelf)
                {
                    help.SetActive(true);
                }
            }

            selectedObject = rayCastTargetSkript.selectedObject;
            placingArea = rayCastTargetSkript.placingArea;
            holdingObject = inventarSkript.holdingObject;
            Debug.Log(placingArea + " " + holdingObject);
            // Checked every frame, so the gate's openDoor bool is set again on each frame once the
            // count reaches 3; setting a bool that is already true leaves the animator unchanged.
            if (placedGems == 3)
            {
                openDoor();
            }
        }
    }

    /// <summary>
    /// Compares placingArea first with the three socket triggers and then with objects found by
    /// name, and only the first matching branch runs. Inside each branch the held object must be
    /// one of the accepted items, otherwise nothing happens. If no area matches but the pickaxe is
    /// held, only the swing animation plays.
    /// </summary>
    public void InteractionTrigger()
    {
        if (placingArea == edelstein1Trigger)
        {
            // Any of the three gems fits any socket, but the socket always reveals its own fixed
            // gem from ObjectLibrary; for example, placing Edelstein3 in socket 1 shows
            // Edelstein1. ObjectUsed then removes the held gem from the inventory.
            if (holdingObject == GameObject.Find("Edelstein1") || holdingObject == GameObject.Find("Edelstein2") || holdingObject == GameObject.Find("Edelstein3"))
            {
                edelstein1Trigger.SetActive(false);
                AudioController.GetComponent<AudioController>().PlaceGem();
                objectLibrary.Edelstein1.SetActive(true);
                inventarSkript.ObjectUsed();
                placedGems++;
            }

        }
        else if (placingArea == edelstein2Trigger)
        {
            if (holdingObject == GameObject.Find("Edelstein1") || holdingObject == GameObject.Find("Edelstein2") || holdingObject == GameObject.Find("Edelstein3"))
            {
                edelstein2Trigger.SetActive(false);
                AudioController.GetComponent<AudioController>().PlaceGem();
                objectLibrary.Edelstein2.SetActive(true);
                inventarSkript.ObjectUsed();
                placedGems++;
            }
        }
        else if (placingArea == edelstein3Trigger)
        {
            if (holdingObject == GameObject.Find("Edelstein1") || holdingObject == GameObject.Find("Edelstein2") || holdingObject == GameObject.Find("Edelstein3"))
            {
                edelstein3Trigger.SetActive(false);
                AudioController.GetComponent<AudioController>().PlaceGem();
                objectLibrary.Edelstein3.SetActive(true);
                inventarSkript.ObjectUsed();
                placedGems++;
            }
        }
        else if (placingArea == GameObject.Find("Edelstein1"))
        {
            if (holdingObject == GameObject.Find("Pickel"))
            {
                AudioController.GetComponent<AudioController>().Spitzhacke();
                // Moving the pivot under Collectables and turning off kinematic hands the gem over
                // to physics, then ResetTags rebuilds the world tags and the pickaxe animation
                // plays.
                edelsteinPivot1.transform.SetParent(GameObject.Find("Collectables").transform);
                edelsteinPivot1.GetComponent<Rigidbody>().isKinematic = false;
                WorldTagCreator.GetComponent<WorldTagCreator>().ResetTags();
                animationController.GetComponent<AnimationController>().Pickel();
            }
        }
        else if (placingArea == GameObject.Find("Edelstein2"))
        {
            if (holdingObject == GameObject.Find("Pickel"))
            {
                AudioController.GetComponent<AudioController>().Spitzhacke();
                edelsteinPivot2.transform.SetParent(GameObject.Find("Collectables").transform);
                edelsteinPivot2.GetComponent<Rigidbody>().isKinematic = false;
                WorldTagCreator.GetComponent<WorldTagCreator>().ResetTags();
                animationController.GetComponent<AnimationController>().Pickel();
            }
        }
        else if (placingArea == GameObject.Find("Edelstein3"))
        {
            if (holdingObject == GameObject.Find("Pickel"))
            {
                AudioController.GetComponent<AudioController>().Spitzhacke();
                edelsteinPivot3.transform.SetParent(GameObject.Find("Collectables").transform);
                edelsteinPivot3.GetComponent<Rigidbody>().isKinematic = false;
                WorldTagCreator.GetComponent<WorldTagCreator>().ResetTags();
                animationController.GetComponent<AnimationController>().Pickel();
            }
        }
        else if (placingArea == GameObject.Find("Kohle5"))
        {
            if (holdingObject == GameObject.Find("Pickel"))
            {
                AudioController.GetComponent<AudioController>().Spitzhacke();
                // Same release as the gem rocks, but the coal pivot is looked up by name;
                // GameObject.Find only returns active objects, so the pivot must be active here.
                GameObject.Find("CoalPivot5").transform.SetParent(GameObject.Find("Collectables").transform);
                GameObject.Find("CoalPivot5").GetComponent<Rigidbody>().isKinematic = false;
                WorldTagCreator.GetComponent<WorldTagCreator>().ResetTags();
                animationController.GetComponent<AnimationController>().Pickel();
            }
        }
        else if (placingArea == GameObject.Find("Kohle3"))
        {
            if (holdingObject == GameObject.Find("Pickel"))
            {
                AudioController.GetComponent<AudioController>().Spitzhacke();
                GameObject.Find("CoalPivot3").transform.SetParent(GameObject.Find("Collectables").transform);
                GameObject.Find("CoalPivot3").GetComponent<Rigidbody>().isKinematic = false;
                WorldTagCreator.GetComponent<WorldTagCreator>().ResetTags();
                animationController.GetComponent<AnimationController>().Pickel();
            }
        }
        else if (placingArea == GameObject.Find("Kohle2"))
        {
            if (holdingObject == GameObject.Find("Pickel"))
            {
                AudioController.GetComponent<AudioController>().Spitzhacke();
                GameObject.Find("CoalPivot2").transform.SetParent(GameObject.Find("Collectables").transform);
                GameObject.Find("CoalPivot2").GetComponent<Rigidbody>().isKinematic = false;
                WorldTagCreator.GetComponent<WorldTagCreator>().ResetTags();
                animationController.GetComponent<AnimationController>().Pickel();
            }
        }
        else if (placingArea == GameObject.Find("LoreTrigger"))
        {
            // The held piece must be one of the six named coal objects; each call runs
            // GameObject.Find once per name.
            if (holdingObject == GameObject.Find("Kohle1") || holdingObject == GameObject.Find("Kohle2") || holdingObject == GameObject.Find("Kohle3") || holdingObject == GameObject.Find("Kohle4") || holdingObject == GameObject.Find("Kohle5") || holdingObject == GameObject.Find("Kohle6"))
            {
                Debug.Log("Start");
                // The first five deliveries raise coalCount from 0 to 5. The sixth arrives with
                // coalCount at 5, consumes the coal, disables the trigger, and starts the
                // generator sound and the rope and cart PullLore animations.
                if (coalCount == 5)
                {
                    AudioController.GetComponent<AudioController>().Spitzhacke();
                    inventarSkript.ObjectUsed();
                    GameObject.Find("LoreTrigger").SetActive(false);
                    AudioController.GetComponent<AudioController>().Generator();
                    GameObject.Find("Seil").GetComponent<Animator>().SetBool("PullLore", true);
                    GameObject.Find("Lore").GetComponent<Animator>().SetBool("PullLore", true);
                }
                else
                {
                    Debug.Log("Stop");
                    AudioController.GetComponent<AudioController>().Spitzhacke();
                    inventarSkript.ObjectUsed();
                    coalCount++;
                }
            }
        }
        else if (holdingObject == GameObject.Find("Pickel"))
        {
            animationController.GetComponent<AnimationController>().Pickel();
        }
    }
    /// <summary>
    /// Starts the gate animation by setting openDoor on the object named MagischesTor.
    /// </summary>
    private void openDoor()
    {
        GameObject.Find("MagischesTor").GetComponent<Animator>().SetBool("openDoor", true);
    }
}
