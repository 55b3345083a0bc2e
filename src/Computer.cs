/*
 * Interactable computer that can end a run and swap the scene skybox. Raid with true puts the
 * player in the menu state, which frees the cursor and stops looking around, then spawns the
 * checklist panel centred on Canvas. ToggleSpaceMode uses spaceMode to alternate
 * RenderSettings.skybox between space and defSkybox.
 */
using UnityEngine;

public class Computer : InteractableObject
{
    private bool spaceMode = false;
    public Material space;
    public Material defSkybox;

    public void Raid(bool gameEnd)
    {
        if (gameEnd)
        {
            FindObjectOfType<Player>().SwitchState(Player.PlayerState.InMenu);

            //Load the mission success UI
            GameObject marker = Instantiate(MenuElements.markupUI, GameObject.Find("Canvas").transform);
            marker.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
            marker.name = "MarkupUI";
        }
    }

    public void EndGame()
    {
        Application.Quit();
    }

    public void GoToSpace()
    {
        RenderSettings.skybox = space;
    }

    public void ToggleSpaceMode()
    {
        if (!spaceMode)
        {
            spaceMode = true;
            RenderSettings.skybox = space;
        }
        else
        {
            spaceMode = false;
            RenderSettings.skybox = defSkybox;
        }
    }
}
