/*
 * Waypoint that advances its parent Path the first time a collider on the Person or Interactable
 * layer stays inside its trigger.
 */
using UnityEngine;

public class PathNode : MonoBehaviour
{
    public Path pathParent;

    bool activated = false;

    // Start is called before the first frame update
    void Start()
    {
        pathParent = GetComponentInParent<Path>();
    }

    private void OnTriggerStay(Collider col)
    {
        if((col.gameObject.layer == LayerMask.NameToLayer("Person") ||
            col.gameObject.layer == LayerMask.NameToLayer("Interactable")) && !activated)
        {
            // activated makes each node count only once, and the path steps forward whichever node
            // was touched.
            activated = true;
            pathParent.AdvanceNode();
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
