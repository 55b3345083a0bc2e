/*
 * Static cache of UI prefabs and a sprite, loaded from Resources/UI when the class is first used.
 * The menu scripts instantiate these.
 */
using UnityEngine;
using UnityEngine.UI;

public static class MenuElements {
    public delegate void NullDel();

    /// <summary>
    /// A missing asset, or one of the wrong type, leaves the field null instead of throwing, so the
    /// failure shows up later when the field is used.
    /// </summary>
    public static GameObject button = Resources.Load("UI/Button") as GameObject;
    public static GameObject popupMenu = Resources.Load("UI/Popup") as GameObject;
    public static GameObject choiceMenu = Resources.Load("UI/Choice") as GameObject;
    public static GameObject characterDialogue = Resources.Load("UI/CharacterDialogue") as GameObject;
    public static GameObject check = Resources.Load("UI/Check") as GameObject;
    public static GameObject markupUI = Resources.Load("UI/MarkupUI") as GameObject;
    public static Sprite personPortrait = Resources.Load("UI/PersonPortrait") as Sprite;

    /// <summary>
    /// Clones the button prefab under parent at the anchored position and sets the label on its
    /// first child's Text. Callers attach their own click listeners.
    /// </summary>
    public static GameObject InitButton(Transform parent, Vector2 position, string text, NullDel function) {
        GameObject tempButton = GameObject.Instantiate(button, parent);
        RectTransform buttonRT = tempButton.GetComponent<RectTransform>();
        buttonRT.anchoredPosition = position;
        Text buttonText = tempButton.transform.GetChild(0).GetComponent<Text>();
        buttonText.text = text;
        return tempButton;
    }
}
