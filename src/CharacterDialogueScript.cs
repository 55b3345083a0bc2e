/*
 * Dialogue panel for one character. Construct positions it, shows or hides the portrait, builds
 * the character's hubChoice inside it, and writes the name into its first child.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharacterDialogueScript : MonoBehaviour {
    RectTransform rt;
    Character character;
    Text nameText;
    public Image portrait;

    public void Construct(Vector2 _position, Character _character, Sprite portraitSprite = null) {
        //Position this object
        rt = GetComponent<RectTransform>();
        rt.anchoredPosition = _position;

        if (portraitSprite == null) {
            portrait.enabled = false;
        }
        else {
            portrait.sprite = portraitSprite;
        }

        character = _character;

        //Create the character's choice dialogue.
        character.hubChoice.Create(transform);

        //Assign name of character to name text
        nameText = transform.GetChild(0).GetComponent<Text>();
        nameText.text = character.name;        
    }

    public void Close() {
        // Exiting first restores the Normal state and hides the clicked object's menu, then the
        // panel is destroyed.
        FindObjectOfType<Player>().ExitMenu();
        Destroy(gameObject);
    }
}
