/*
 * First-person controller with three states. In Normal it handles mouse look in LateUpdate and
 * raycasts from the screen centre to outline and click interactables. A click that returns true
 * moves to InMenu, which frees the cursor until ExitMenu. Cutscene, chosen from Globals at start,
 * blocks both. An efficiency rating drops slowly once non-cutscene time passes a threshold.
 */
using UnityEngine;
using UnityEngine.UI;

public class Player : MonoBehaviour
{
    public Camera cam;
    Vector2 mouseLook;
    Vector2 smoothV;
    public float sensitivity = 1.5f;
    public float smoothing = 2f;
    Ray selectionRay;
    RaycastHit hit;
    public Image marker;


    private PlayerState state;
    private InteractableObject currentObject;
    bool exitMenu = false;
    public Texture2D cursorText;

    float maxEfficiency = 5f;
    float efficiencyRating = 5f;
    float efficiencyThreshold = 300f; // Amount of time passed before efficiency begins to drop
    float efficiencyTimer = 0;

    public enum PlayerState
    {
        Normal = 0,
        InMenu = 1,
        Cutscene = 2
    }

    void Start()
    {
        if (FindObjectOfType<Globals>().playWithCutscene)
        {
            state = PlayerState.Cutscene;
            marker.enabled = false;
        }
        else
        {
            state = PlayerState.Normal;
            marker.enabled = true;
        }

        HideCursor();
    }

    void Update()
    {
        // Efficiency time accrues in Normal and InMenu but not during the cutscene.
        if(state != PlayerState.Cutscene)
            ComputeEfficiency();

        if (state == PlayerState.Normal)
            Interact();
        if (state == PlayerState.InMenu)
            MenuInteract();
        // This is checked after MenuInteract, so Escape in a menu both exits the menu and calls
        // Application.Quit.
        if (Input.GetKeyDown(KeyCode.Escape))
            Application.Quit();
    }

    void ComputeEfficiency()
    {
        efficiencyTimer += Time.deltaTime;
        if (efficiencyTimer > efficiencyThreshold)
        {
            float extraTime = efficiencyTimer - efficiencyThreshold;
            // At 350.7 seconds, for example, the extra time floors to 50 and the rating becomes 5
            // - 0.5 = 4.5. It has no lower bound and goes below zero after 800 seconds.
            efficiencyRating = maxEfficiency - (Mathf.Floor(extraTime) * 0.01f);
        }
    }

    void MenuInteract()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            ExitMenu();            
        }

        if (exitMenu == true)
        {
            exitMenu = false;
            return;
        }
    }

    /// <summary>
    /// The state changes first, then the object hides its menu. currentObject must be non-null
    /// here. It holds the object last clicked, since Interact does not run while in a menu.
    /// </summary>
    public void ExitMenu()
    {
        SwitchState(PlayerState.Normal);
        currentObject.OnCancel();
        currentObject = null;
        exitMenu = true;
    }

    void Interact()
    {
        selectionRay = cam.ViewportPointToRay(new Vector3(0.5f, 0.5f, 0));
        // Only the Interactable and Block layers are hit, up to 1000 units away. A nearer Block
        // collider hides anything behind it, and nothing is outlined.
        if (Physics.Raycast(selectionRay, out hit, 1000, LayerMask.GetMask("Interactable", "Block")))
        {
            if (hit.transform.gameObject.layer == LayerMask.NameToLayer("Block"))
            {
                Debug.Log("Blocked by: " + hit.transform.name);
                return;
            }

            // Overwritten on every hit, while a miss leaves the previous object in place.
            currentObject = hit.transform.GetComponent<InteractableObject>();
            
            if (currentObject != null)
            {
                currentObject.Outlined = true;
                if (Input.GetKeyDown(KeyCode.Mouse0))
                {
                    if(currentObject.OnInteraction())
                        SwitchState(PlayerState.InMenu);
                }                
            }
            else 
            {
                Debug.LogWarning("Interactable Object Script not found!");
            }
        }
    }

    void LateUpdate()
    {
        switch (state)
        {
            case PlayerState.InMenu:
                break;
            case PlayerState.Normal:
                // Mouse look runs only in Normal, so the view freezes in menus and during the
                // cutscene.
                CameraControl(); 
                break;
            default:
                break;
        }
    }

    public void SwitchState(PlayerState _newState)
    {
        // Requesting the current state again only logs, so the cursor and marker setup is not
        // re-applied.
        if(state != _newState)
        {
            state = _newState;
            switch(state)
            {
                case PlayerState.Normal:
                    HideCursor();
                    marker.enabled = true;
                    break;
                case PlayerState.InMenu:
                    ShowCursor();
                    marker.enabled = false;
                    break;
                case PlayerState.Cutscene:
                    HideCursor();
                    marker.enabled = false;
                    break;
            }
        }
        else
        {
            Debug.Log("Same state");
        }
    }

    void HideCursor()
    {
        Cursor.SetCursor(cursorText, Vector2.zero, CursorMode.ForceSoftware);
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;
    }

    void ShowCursor()
    {
        Cursor.SetCursor(cursorText, Vector2.zero, CursorMode.ForceSoftware);
        Cursor.lockState = CursorLockMode.None;
        Cursor.visible = true;
    }

    void CameraControl()
    {
        Vector2 mouseDir = new Vector2(Input.GetAxis("Mouse X"), Input.GetAxis("Mouse Y"));

        // Input is first scaled by sensitivity * smoothing, which is 3 with the defaults.
        Vector2 sensEq = new Vector2(sensitivity * smoothing, sensitivity * smoothing);

        mouseDir = Vector2.Scale(mouseDir, sensEq);

        // Lerping by 1 / smoothing moves the smoothed delta halfway toward the new input each
        // frame, so a steady input of 3 gives 1.5, then 2.25, then 2.625.
        smoothV.x = Mathf.Lerp(smoothV.x, mouseDir.x, 1f / smoothing);
        smoothV.y = Mathf.Lerp(smoothV.y, mouseDir.y, 1f / smoothing);

        mouseLook += smoothV;

        // Accumulated yaw is limited to ±90 degrees and pitch to ±60.
        mouseLook.x = Mathf.Clamp(mouseLook.x, -90, 90);
        mouseLook.y = Mathf.Clamp(mouseLook.y, -60, 60);
        

        // Pitch turns only the camera, negated so that moving the mouse up looks up, while yaw
        // turns the player body.
        cam.transform.localRotation = Quaternion.AngleAxis(-mouseLook.y, Vector3.right);

        transform.localRotation = Quaternion.AngleAxis(mouseLook.x, Vector3.up);
    }


    #region Accessors/Mutators
    /// <summary>
    /// A value set here lasts only until ComputeEfficiency recalculates it past the threshold.
    /// </summary>
    public float EfficiencyRating
    {
        get { return efficiencyRating; }
        set { efficiencyRating = value; }
    }
    #endregion

}
