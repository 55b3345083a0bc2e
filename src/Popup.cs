/*
 * Data for one dialog box: title, body and button text, an optional nextPopup shown after
 * continuing, and an optional mission condition to set. Create opens a PopupMenu centred under the
 * parent.
 */
using UnityEngine;
using UnityEngine.UI;

[CreateAssetMenu]
public class Popup : ScriptableObject {
    public string title;
    public string body;
    public string continueButton;
    public Popup nextPopup;
    public string conditionDes;
    public bool conditionVal;
    public int conditionInd;

    public virtual void Create(Transform parent) {
        PopupMenu menu = Instantiate(MenuElements.popupMenu, parent).GetComponent<PopupMenu>();
        menu.Construct(Vector2.zero, this);
    }
}
