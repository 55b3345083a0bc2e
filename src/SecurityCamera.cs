/*
 * Aims at the person every frame during the opening. Once the Path concludes, it turns its camera
 * off a single time and hands control to the player in the Normal state.
 */
using UnityEngine;

public class SecurityCamera : MonoBehaviour
{
    public Transform person;
    Camera cam;

    // Start is called before the first frame update
    void Start()
    {
        cam = GetComponentInChildren<Camera>();
    }

    // Update is called once per frame
    void Update()
    {
        transform.LookAt(person);
        if(cam.enabled && FindObjectOfType<Path>().pathConcluded)
        {
            cam.enabled = false;
            FindObjectOfType<Player>().SwitchState(Player.PlayerState.Normal);
        }
    }
}
