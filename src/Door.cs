/*
 * Slides two door halves apart along local z and back again. Update starts OpenDoor once while the
 * door is closed and opening is set. When opening finishes, the door stays open for openTime
 * seconds and then CloseDoor runs. OpenDoor clears opening, so the door only reopens if something
 * sets opening true again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Door : MonoBehaviour {
    public bool opening = true;
    public Transform leftDoor, rightDoor;
    /// <summary>
    /// At 8 units per second, reaching the 15-unit open threshold takes about 1.9 seconds.
    /// </summary>
    Vector3 doorSpeed = new Vector3(0, 0, 8);
    float openThreshold =  15f;
    float closedThreshold = 0.125f;
    bool closed = true;
    bool open = false;
    float openTime = 8f;
    float timer;

    private void Start() {
        opening = true;        
    }

    void Update() {
        if (closed)
            if (opening) {
                closed = false;
                StartCoroutine(OpenDoor());
            }

        if (open) {
            timer += Time.deltaTime;
            if (timer >= openTime) {
                open = false;
                StartCoroutine(CloseDoor());
            }
        }
    }

    IEnumerator CloseDoor() {
        // The loop ends as soon as either half passes the small threshold beyond zero. While
        // closing, both closed and open are false, so Update does nothing.
        while (leftDoor.localPosition.z > -closedThreshold && rightDoor.localPosition.z < closedThreshold) {
            leftDoor.localPosition -= doorSpeed * Time.deltaTime;
            rightDoor.localPosition += doorSpeed * Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }
        closed = true;
        timer = 0;
    }

    IEnumerator OpenDoor() {
        while (leftDoor.localPosition.z < openThreshold && rightDoor.localPosition.z > -openThreshold) {
            leftDoor.localPosition += doorSpeed * Time.deltaTime;
            rightDoor.localPosition -= doorSpeed * Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }
        open = true;
        opening = false;
        timer = 0;
    }
}
