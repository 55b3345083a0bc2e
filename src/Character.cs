/*
 * Named character asset. SpeakTo opens a dialogue panel under Canvas at (400, 0), and that panel
 * builds the character's hubChoice and shows the optional portrait.
 */
using UnityEngine;
using UnityEngine.UI;

[CreateAssetMenu]
public class Character : ScriptableObject {
    public new string name;
    public Choice hubChoice;

    public void SpeakTo(Sprite portraitSprite = null) {
        CharacterDialogueScript characterDialogue = Instantiate(MenuElements.characterDialogue, GameObject.Find("Canvas").transform).GetComponent<CharacterDialogueScript>();
        characterDialogue.Construct(new Vector2(400, 0), this, portraitSprite);
    }
}
