/*
 * Ordered waypoint list that a walker follows. Each PathNode reports arrival through AdvanceNode
 * until the last node marks the path concluded.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Path : MonoBehaviour
{
    public List<PathNode> nodes = new List<PathNode>();
    public PathNode currentNode;
    public int nodeIndex = 0;
    public bool pathConcluded = false;



    // Start is called before the first frame update
    void Start()
    {
        // Order follows the child hierarchy, and at least one node is needed or the next line
        // throws.
        nodes = GetComponentsInChildren<PathNode>().ToList();
        currentNode = nodes[nodeIndex];
    }

    public void AdvanceNode()
    {
        // With three nodes, arriving while nodeIndex is 2 sets pathConcluded and leaves
        // currentNode on the last node.
        if ((nodeIndex + 1) == nodes.Count)
        {
            pathConcluded = true;
        }
        else
        {
            nodeIndex++;
            currentNode = nodes[nodeIndex];
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
