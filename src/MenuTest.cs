/*
 * Opens its mission's victim dialogue at scene start, without a portrait.
 */
using UnityEngine;

public class MenuTest : MonoBehaviour
{

    public Popup popup;
    public Choice choice;
    public Character character;
    public Mission mission;

    // Start is called before the first frame update
    void Start()
    {
        mission.Begin();
    }
}
