/*
 * Panel for a Choice: it shows the title and body, then one button per branch. Clicking a button
 * opens that branch's popup in this menu's place, destroys this menu, and may set a mission
 * condition.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChoiceMenu : MonoBehaviour {
    RectTransform rt;
    Choice choiceData;
    Text titleText, bodyText;
    RectTransform choiceButtonsRT;
    Button[] choiceButtons;
    Text[] choiceTexts;

    public void Construct(Vector2 _position, Choice _choiceData) {
        //Position this object
        rt = GetComponent<RectTransform>();
        rt.anchoredPosition = _position;

        //Assign choices sctriptable Object to local variable
        choiceData = _choiceData;

        //Assign everything to UI elements
        titleText = transform.GetChild(0).GetComponent<Text>();
        bodyText = transform.GetChild(1).GetComponent<Text>();
        choiceButtonsRT = transform.GetChild(2).GetComponent<RectTransform>();

        //Set UI Text to Scriptable Object Data
        titleText.text = choiceData.title;
        bodyText.text = choiceData.body;

        // Create each button for the available choices;
        for (int i = 0; i < choiceData.choices.Length; i++) {
            // Buttons stack 80 units apart, so the third one sits at y = -160.
            GameObject tempButton = MenuElements.InitButton(choiceButtonsRT, new Vector2(0, i * -80), choiceData.choicesText[i], Close);
            Button button = tempButton.GetComponent<Button>();

            // A fresh local on each iteration, so each lambda opens its own branch rather than the
            // last one.
            Popup choice = choiceData.choices[i];
            // Opened under this menu's parent, because the next listener destroys this menu.
            button.onClick.AddListener(() => { choice.Create(transform.parent); });
            button.onClick.AddListener(Close);

            //Check if it fufils a condition for a mission
            if (choiceData.choices[i].conditionDes != string.Empty && choiceData.conditionInd == i) {
                button.onClick.AddListener(() => { FindObjectOfType<Globals>().currentMission.SetCondition(choice.conditionDes, choice.conditionVal); });
            }
        }
    }

    public void Close() {
        Destroy(gameObject);
    }
}
