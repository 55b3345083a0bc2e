/*
 * Builds the mission checklist panel. Construct parents it under the given transform and adds one
 * Toggle row for each condition of the current mission in Globals. Each row is ticked if the
 * condition is already met and labelled with its description. Start calls Construct with the
 * object named Canvas.
 */
using UnityEngine;
using UnityEngine.UI;

public class MarkupUI : MonoBehaviour {

    RectTransform rt;

    public void Construct(Transform parent) {
        rt = GetComponent<RectTransform>();
        rt.SetParent(parent);

        Mission mission = FindObjectOfType<Globals>().currentMission;

        for (int i = 0; i < mission.conditions.Length; i++) {
            Toggle toggle = Instantiate(MenuElements.check, transform).GetComponent<Toggle>();
            // Rows stack downward 100 units apart, starting at -100, so the third condition (i =
            // 2) sits at y = -300.
            toggle.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -i * 100 - 100);
            toggle.isOn = mission.conditions[i].met;
            toggle.transform.GetComponentInChildren<Text>().text = mission.conditions[i].description;
        }
    }

    private void Start() {
        Construct(GameObject.Find("Canvas").transform);
    }
}
