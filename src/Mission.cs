/*
 * Mission asset holding the victim and the checklist conditions, each a description plus a met
 * flag. Begin opens the victim's dialogue, and conditions are found and set by their description
 * text.
 */
using UnityEngine;
using UnityEngine.UI;

[CreateAssetMenu]
public class Mission : ScriptableObject {
    public Character victim;
    [SerializeField] Character[] suspects = null;
    public Condition[] conditions;

    public void Begin(Sprite portraitSprite = null) {
        victim.SpeakTo(portraitSprite);
    }

    public void SetCondition(string description, bool value) {
        GetCondition(description).met = value;
    }

    public Condition GetCondition(string description) {
        Condition condition = null;
        // Linear search where the first matching description wins, so a later duplicate can never
        // be found or set.
        for (int i = 0; i < conditions.Length; i++) {
            if (conditions[i].description == description) {
                condition = conditions[i];
                break;
            }
        }

        // When nothing matches, the null result reaches SetCondition, which then throws while
        // assigning met.
        if (condition == null)
            Debug.LogWarning("Condition: '" + description + "' was not found.");

        return condition;
    }

    [System.Serializable]
    public class Condition {
        public string description;
        public bool met;
    }

}
