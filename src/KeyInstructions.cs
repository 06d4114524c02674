using UnityEngine;
using UnityEngine.UIElements;

public class KeyInstructions : MonoBehaviour
{
    public VisualElement root;

    /// <summary>
    /// Cached in Awake, so any other script's Start can already read root.
    /// </summary>
    private void Awake()
    {
        root = GetComponent<UIDocument>().rootVisualElement;
    }
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
