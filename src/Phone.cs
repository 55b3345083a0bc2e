/*
 * Interactable phone. Call opens the given character's dialogue using this phone's portrait.
 */
using UnityEngine;

public class Phone : InteractableObject
{
    public Sprite portraitSprite;

    public void Call(Character character)
    {
        character.SpeakTo(portraitSprite);
    }
}
