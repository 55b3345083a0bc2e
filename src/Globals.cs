/*
 * Scene-wide settings that other scripts fetch with FindObjectOfType: outline colour, active
 * mission and the cutscene switch.
 */
using UnityEngine;

public class Globals : MonoBehaviour
{
    public Color outlineColour;
    public Mission currentMission;
    public bool playWithCutscene = true;
}
