/*
 * Popup with branches: choices and choicesText are parallel arrays, and Create opens a ChoiceMenu
 * centred under the given parent.
 */
using UnityEngine;
using UnityEngine.UI;

[CreateAssetMenu]
public class Choice : Popup {
    public Popup[] choices;
    public string[] choicesText;

    public override void Create(Transform parent) {
        ChoiceMenu menu = Instantiate(MenuElements.choiceMenu, parent).GetComponent<ChoiceMenu>();
        menu.Construct(Vector2.zero, this);
    }
}
