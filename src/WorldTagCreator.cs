/*
 * Walks the direct children of the object named "- World -" and, by each child's name, sets tags
 * or layers on its contents so other scripts can tell collectables, placeables, interactive
 * objects and ground apart. ResetTags runs once at Start and is public, so it can be called again
 * after the hierarchy changes.
 */
using UnityEngine;

public class WorldTagCreator : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        ResetTags();
    }

    public void ResetTags()
    {
        // GameObject.Find only finds active objects; if no active object has this name it returns
        // null and the loop throws.
        foreach (Transform area in GameObject.Find("- World -").transform)
        {
            if (area.name == "Collectables")
            {

                // Only two levels are tagged, each item and its direct children; deeper
                // descendants keep their existing tags.
                foreach (Transform parent in area.transform)
                {
                    parent.tag = "Collectable";

                    foreach (Transform child in parent.transform)
                    {
                        child.tag = "Collectable";
                    }
                }
            }
            else if (area.name == "Placeables")
            {
                foreach (Transform parent in area.transform)
                {
                    parent.tag = "Placeable";

                    foreach (Transform child in parent.transform)
                    {
                        child.tag = "Placeable";
                    }
                }
            }
            else if (area.name == "Map")
            {

                foreach (Transform node in area.transform)
                {
                    if (node.name == "Ground")
                    {
                        foreach (Transform parent in node.transform)
                        {
                            // Ground items and their direct children both get layer 6, two levels
                            // deep, in the same way as the tagging.
                            parent.gameObject.layer = 6; // layer Ground -> so the player ground detection doesnt only works on specific gameobjects

                            foreach (Transform child in parent.transform)
                            {
                                child.gameObject.layer = 6;
                            }

                        }
                    }
                    else if (node.name == "Obstacles")
                    {
                        foreach (Transform obstacle in node.transform) // IMPORTANT the obstacles must be a direct child from the "Obstacles" object! (not in a subcontainer)
                        {
                            obstacle.gameObject.layer = 6; // Layer Ground
                        }
                    }
                }
            }
            else if (area.name == "Interactionables")
            {
                // Uses the same two-level tagging as the collectable branch.
                foreach (Transform parent in area.transform)
                {
                    parent.tag = "Interactionable";
                    foreach (Transform child in parent.transform)
                    {
                        child.tag = "Interactionable";
                    }
                }
            }
        }
    }
}
