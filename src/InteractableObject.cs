/*
 * Base for anything the player can aim at and use. Start gathers every material on this object's
 * mesh renderers and those of its descendants, tints their outline colour from Globals, and links
 * the optional ObjectMenu back to this object. Each frame Player sets Outlined while aiming here,
 * and Update turns that flag into an outline width. OnInteraction and OnCancel show and hide the
 * menu.
 */
using System.Collections.Generic;
using UnityEngine;

public class InteractableObject : MonoBehaviour
{
    protected bool outlined = false;
    public List<Material> outlines = new List<Material>();
    public float outlineWidth = 0.2f;
    public ObjectMenu menu;
    public Color outlineColour;

    protected void Start()
    {
        Initialise();
        FindOutlines(gameObject);

        if (menu != null)
            menu.IntObject = this;

        outlineColour = FindObjectOfType<Globals>().outlineColour;
        if (outlines.Count > 0)
        {
            foreach (Material material in outlines)
            {
                material.SetColor("_OutlineColor", outlineColour);
            }
        }
    }

    protected void FindOutlines(GameObject obj)
    {
        MeshRenderer render = obj.GetComponent<MeshRenderer>();
        if (render != null)
        {
            outlines.AddRange(render.materials);
        }

        int children = obj.transform.childCount;
        // Recursion is skipped when neither this object nor any descendant has a MeshRenderer.
        if (children > 0 && obj.GetComponentsInChildren<MeshRenderer>().Length > 0)
        {
            for (int i = 0; i < children; ++i)
            {
                FindOutlines(obj.transform.GetChild(i).gameObject);
            }
        }
    }


    protected void Initialise()
    {
    }

    /// <summary>
    /// Toggles the outline of the model
    /// </summary>
    protected void Outline(bool selected)
    {
        // A width of 0 hides the outline, and outlineWidth (0.2 by default) shows it on every
        // collected material.
        float width = 0f;
        if(selected)
            width = outlineWidth;
        if (outlines.Count > 0)
        {
            foreach(Material material in outlines)
            {
                material.SetFloat("_Outline", width);
            }
        }
    }

    public bool Outlined
    {
        get { return outlined; }
        set { outlined = value; }
    }

    /// <summary>
    /// Called from the player object to interact with the object
    /// </summary>
    /// <returns> A bool that symbolises whether the player should enter the 'inMenu' state </returns>
    public virtual bool OnInteraction()
    {
        Debug.Log("Interacting with " + name);
        if (menu != null)
        {
            menu.gameObject.SetActive(true);
        }
        // The base version always returns true, so Player switches to InMenu.
        return true;
    }

    public virtual void OnCancel()
    {
        if (menu != null)
            menu.gameObject.SetActive(false);
    }

    // Update is called once per frame
    protected void Update()
    {
        // Outlined is cleared after use, so the outline lasts only while Player keeps setting it
        // on each frame it aims here.
        Outline(outlined);
        outlined = false;
    }
}
