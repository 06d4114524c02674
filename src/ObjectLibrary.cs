/*
 * Holds the three socket gems that GameState reveals on placement.
 */
using UnityEngine;

public class ObjectLibrary : MonoBehaviour
{
    public GameObject Edelstein1;
    public GameObject Edelstein2;
    public GameObject Edelstein3;
}
