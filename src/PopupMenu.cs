/*
 * Panel for one Popup. Construct fills the title, body and button label from the asset. Continue
 * chains to the next popup, records a mission condition, and closes.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupMenu : MonoBehaviour {
    RectTransform rt;
    Popup popupData;
    Text titleText, bodyText, continueButtonText;
    Button continueButton;

    public void Construct(Vector2 _position, Popup _popupData) {
        //Position this object
        rt = GetComponent<RectTransform>();
        rt.anchoredPosition = _position;

        //Assign popup sctriptable Data to pop variable
        popupData = _popupData;

        //Assign everything to UI elements
        titleText = transform.GetChild(0).GetComponent<Text>();
        bodyText = transform.GetChild(1).GetComponent<Text>();
        continueButton = transform.GetChild(2).GetComponent<Button>();
        continueButtonText = continueButton.transform.GetChild(0).GetComponent<Text>();

        //Set UI Text to Scriptable Object Data

        titleText.text = popupData.title;
        bodyText.text = popupData.body;
        continueButtonText.text = popupData.continueButton;

        continueButton.onClick.AddListener(Continue);
    }


    void Continue() {
        // The next popup shares this panel's parent, so it takes this panel's place.
        if (popupData.nextPopup != null)
            popupData.nextPopup.Create(transform.parent);

        // If the condition is not found, SetCondition throws, Destroy is skipped, and this panel
        // stays open.
        if (popupData.conditionDes != string.Empty)
            FindObjectOfType<Globals>().currentMission.SetCondition(popupData.conditionDes, popupData.conditionVal);
        Destroy(gameObject);
    }
}
