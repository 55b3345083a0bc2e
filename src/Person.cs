/*
 * Character that walks the scene's Path during the opening, then turns around and can be talked
 * to. Update keeps the base outline logic, plays talk animations while talking, and steers toward
 * the current node until the path concludes. Interacting begins the current mission's dialogue
 * using this person's portrait.
 */
using UnityEngine;

public class Person : InteractableObject
{
    private CharacterDialogueScript dialog;
    private Animator personAnimator;
    public Path path;
    public Transform pTransform;
       public Sprite portraitSprite;
    float rotSpeed = 3.5f;
    float walkSpeed = 36f;
    private bool cutsceneOver = false;
    private bool talking = false;

    public override bool OnInteraction()
    {

        Mission m = FindObjectOfType<Globals>().currentMission;
        //Move to talking state
        m.Begin(portraitSprite);
        talking = true;
        return base.OnInteraction();
    }

    public override void OnCancel()
    {
        base.OnCancel();
        talking = false;
    }

    /// <summary>
    /// This hides the base Start, so the base version is called explicitly to keep the outline
    /// setup.
    /// </summary>
    public new void Start()
    {
        base.Start();
        path = FindObjectOfType<Path>();
        personAnimator = GetComponentInParent<Animator>();
    }

    public void TalkAnimRandom()
    {
        // Integer Range excludes the upper bound, so rand is 0, 1 or 2.
        int rand = UnityEngine.Random.Range(0, 3);
        string[] talkTypes = {"Person_NO", "Person_YES", "Person_TALK" };
        TalkAnim(talkTypes[rand]);
    }

    public void TalkAnim(string stateName, bool _override = false)
    {
        // Without _override, a new state starts only from Idle on layer 0, so a clip that is
        // already playing is not cut off.
        if (_override || (personAnimator.GetCurrentAnimatorStateInfo(0).IsName("Idle"))) 
        {
            personAnimator.Play(stateName, 0);
        }
    }

    public new void Update()
    {
        base.Update();

        if (Input.GetKeyDown(KeyCode.T))
        {
            TalkAnimRandom();
        }
        if (talking)
        {
            // During even whole seconds, such as 4.0 to 4.99, a random clip is tried every frame
            // and starts once the animator is back in Idle.
            if (Mathf.Floor(Time.time) % 2 == 0)
            {
                TalkAnimRandom();
            }
        }

        if (!path.pathConcluded)
        {
            FollowPath();
        }
        else
        {
            personAnimator.SetBool("Walking", false);
            if (!cutsceneOver)
            {
                // Runs once: a single 180 degree turn about Y after the last node is reached.
                pTransform.Rotate(new Vector3(0, -180, 0));
                cutsceneOver = true;
            }
        }

    }

    private void FollowPath()
    {
        personAnimator.SetBool("Walking", true);

        //Getting the direction of the next node in the path
        Quaternion deltaRot = Quaternion.LookRotation(path.currentNode.transform.position - pTransform.position);
        //Smoothly Damp rotate the person to the next node
        pTransform.rotation = Quaternion.Slerp(pTransform.rotation, deltaRot, rotSpeed * Time.deltaTime);
        // Moves straight toward the node at 36 units per second, which is about 0.6 units per
        // frame at 60 frames per second.
        pTransform.position += (path.currentNode.transform.position - pTransform.position).normalized * walkSpeed * Time.deltaTime;
    }
}
