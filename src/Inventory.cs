/*
 * Keeps up to seven picked-up objects, lets the number keys choose one as the held object, and
 * draws the slots and thumbnails on a UI overlay. A left click on the object the ray selector
 * points at stores it and, after 0.3 seconds, moves it into the hand. A right click with a filled
 * slot hands control to GameState.InteractionTrigger, which may call ObjectUsed back to remove the
 * item. Both mouse buttons share one cooldown flag, and only the selected item stays active in the
 * scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UIElements;

public class Inventory : MonoBehaviour
{
    [HideInInspector]
    public bool mouseCoolDown = true;
    public GameObject inventoryCanvas;
    public GameObject rayCastHolder;
    public GameObject handTarget;
    public PhysicMaterial frictionMaterial;
    public PhysicMaterial noFrictionMaterial;
    public GameObject gameState;
    public GameObject animationController;
    private GameObject selectedObject;
    private GameObject placingArea;
    private VisualElement rootUI;
    private List<GameObject> inventar;
    /// <summary>
    /// One-based slot number from 1 to 7; slot n shows inventar[n - 1]. It may point past the end
    /// of the list, which means the hand is empty.
    /// </summary>
    private int inventarSelection;
    private int inventarGroesse;
    private string selectedInventarFieldName;
    [HideInInspector]
    public GameObject holdingObject;
    [HideInInspector]
    public GameObject mySelectedObject;

    void Start()
    {
        inventar = new List<GameObject>();
        inventarSelection = 1;
        inventarGroesse = 7;
    }

    void Update()
    {   
        if (gameState.GetComponent<GameState>().gameActive){
            selectedObject = rayCastHolder.GetComponent<SelectorRayObject>().selectedObject;
            rootUI = inventoryCanvas.GetComponent<InventoryOverlay>().root;
            placingArea = rayCastHolder.GetComponent<SelectorRayObject>().placingArea;

            if (Input.GetMouseButtonDown(0) && selectedObject != null && mouseCoolDown)
            {
                mouseCoolDown = false;
                mySelectedObject = selectedObject;
                // When the inventory is full, the click still starts the cooldown but adds nothing
                // and plays no pickup.
                if (inventar.Count < inventarGroesse)
                {   
                    animationController.GetComponent<AnimationController>().PickUp(true);
                    inventar.Add(mySelectedObject);
                    // Selects the new item; for example, adding a third item sets the selection to
                    // 3. The hand update waits for HoldingCoolDown.
                    inventarSelection = inventar.Count;
                    StartCoroutine(HoldingCoolDown());
                }
                StartCoroutine(MouseCoolDown());
                
            }
            else if (Input.GetMouseButtonDown(0) && mouseCoolDown){
                mouseCoolDown = false;
                animationController.GetComponent<AnimationController>().PickUp(false);
                StartCoroutine(MouseCoolDown());
            }

            if (Input.GetKeyDown(KeyCode.Alpha1)){
                inventarSelection = 1;
                inventarSelectionChange();
            }else if (Input.GetKeyDown(KeyCode.Alpha2)){
                inventarSelection = 2;
                inventarSelectionChange();
            }else if (Input.GetKeyDown(KeyCode.Alpha3)){
                inventarSelection = 3;
                inventarSelectionChange();
            }else if (Input.GetKeyDown(KeyCode.Alpha4)){
                inventarSelection = 4;
                inventarSelectionChange();
            }else if (Input.GetKeyDown(KeyCode.Alpha5)){
                inventarSelection = 5;
                inventarSelectionChange();
            }else if (Input.GetKeyDown(KeyCode.Alpha6)){
                inventarSelection = 6;
                inventarSelectionChange();
            }else if (Input.GetKeyDown(KeyCode.Alpha7)){
                inventarSelection = 7;
                inventarSelectionChange();
            }

            //Highlight selected inventar object
            for (int i = inventarGroesse; i > 0; i--){
                string inventarFieldName = "InventarField" + i.ToString();
                rootUI.Q(inventarFieldName).style.backgroundColor = new Color(0.0f, 0.0f, 0.0f, 0.5f);
            }      
            selectedInventarFieldName = "InventarField" + inventarSelection.ToString();
            rootUI.Q(selectedInventarFieldName).style.backgroundColor = new Color(1.0f, 1.0f, 1.0f, 1.0f);


            if(Input.GetMouseButtonDown(1) && placingArea != null && mouseCoolDown){
                mouseCoolDown = false;
                // Calls into GameState only when the selected slot holds an item; with placingArea
                // null, GameState falls through to the pickaxe swing check.
                if(inventar.Count >= inventarSelection){
                    gameState.GetComponent<GameState>().InteractionTrigger();
                }
                StartCoroutine(MouseCoolDown());
            }else if(Input.GetMouseButtonDown(1) && mouseCoolDown){
                mouseCoolDown = false;
                if(inventar.Count >= inventarSelection){
                    gameState.GetComponent<GameState>().InteractionTrigger();
                }
                StartCoroutine(MouseCoolDown());
            }
        }
    }

    IEnumerator MouseCoolDown(){
        yield return new WaitForSeconds(1f);
        mouseCoolDown = true;
    }

    /// <summary>
    /// The one-second mouse cooldown outlasts this 0.3 second delay, so mySelectedObject still
    /// refers to the item picked up.
    /// </summary>
    IEnumerator HoldingCoolDown(){
        yield return new WaitForSeconds(0.3f);
        HoldingObject(mySelectedObject);
        UpdateVisualInventar();
        inventarSelectionChange();
    }
    /// <summary>
    /// The clicked collider object gets the no-friction material on its first found collider type.
    /// Its parent is the part that moves: the parent's Rigidbody is destroyed, then it is snapped
    /// to the hand's pose and parented there so it follows the hand. A parent transform is
    /// required.
    /// </summary>
    private void HoldingObject(GameObject tempObject){
        if(tempObject.GetComponent<MeshCollider>()){
            tempObject.GetComponent<MeshCollider>().material = noFrictionMaterial;
        }
        else if(tempObject.GetComponent<BoxCollider>()){
            tempObject.GetComponent<BoxCollider>().material = noFrictionMaterial;
        }
        else if(tempObject.GetComponent<SphereCollider>()){
            tempObject.GetComponent<SphereCollider>().material = noFrictionMaterial;
        }
        GameObject tempGameObject = tempObject.transform.parent.gameObject;
        Destroy(tempGameObject.GetComponent<Rigidbody>());
        tempGameObject.transform.position = handTarget.transform.position;
        tempGameObject.transform.rotation = handTarget.transform.rotation; 
        tempGameObject.transform.SetParent(handTarget.transform);
    }

    /// <summary>
    /// Clears all seven slot images, then fills slots 1 to Count from Resources at
    /// Images/Thumbnails/ plus the object's name; with no matching texture, the slot gets a null
    /// image.
    /// </summary>
    private void UpdateVisualInventar(){
        for (int i = 0; i < inventarGroesse; i++){
            string inventarFieldName = "InventarField" + (i + 1).ToString();
            rootUI.Q(inventarFieldName).style.backgroundImage = null;
        }
        for (int i = 0; i < inventar.Count; i++){
            string inventarFieldName = "InventarField" + (i + 1).ToString();
            string imagePath =  "Images/Thumbnails/" + inventar[i].name;
            rootUI.Q(inventarFieldName).style.backgroundImage = Resources.Load<Texture2D>(imagePath);
        }
    }

    private void PlaceSelectedObject(){
    }
    /// <summary>
    /// Hides every carried object, then shows and holds the one in the selected slot, or clears
    /// holdingObject if that slot is empty.
    /// </summary>
    private void inventarSelectionChange(){
        foreach (GameObject i in inventar){
            i.SetActive(false);
        }
        if(inventar.Count >= inventarSelection){
            holdingObject = inventar[inventarSelection-1];
            inventar[inventarSelection - 1].SetActive(true);
        }else{
            holdingObject = null;
        }
    }

    /// <summary>
    /// Requires a filled selected slot. Later items shift down one slot while the selection number
    /// stays; for example, with [A, B, C] and slot 2 selected, B is removed and C becomes held.
    /// </summary>
    public void ObjectUsed(){
        inventar[inventarSelection-1].SetActive(false);
        inventar.RemoveAt(inventarSelection-1);
        rootUI.Q(selectedInventarFieldName).style.backgroundImage = null;
        UpdateVisualInventar();
        inventarSelectionChange();
    }
}
