/*
 * Menu panel that remembers which interactable opened it. InteractableObject.Start fills
 * IntObject, and that object shows or hides this panel.
 */
using UnityEngine;

public class ObjectMenu : MonoBehaviour
{
    InteractableObject intObject;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public InteractableObject IntObject
    {
        get { return intObject; }
        set { intObject = value;  }
    }
}
