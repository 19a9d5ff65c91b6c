/*
 * Returns to the MAIN scene and records in PlayerPrefs which menu screen should open.
 */
using UnityEngine;

public class goToMAIN_MENU : MonoBehaviour {
    public enum actionType { FULL_LOAD, GALAXY_SELECTION, LEVEL_SELECTION }
    public actionType menuActionType;

    void OnPress(bool down)
    {
        // Only the release acts; the press-down event is ignored.
        if (down) return;

        goToMenu(menuActionType);
    }

    static void goToMenu(actionType menuActionType)
    {
        // FULL_LOAD stays 0, GALAXY_SELECTION gives 1 and LEVEL_SELECTION gives 2.
        int menuNum = 0;
        if (menuActionType == actionType.GALAXY_SELECTION)
        {
            menuNum = 1;
        }
        else if (menuActionType == actionType.LEVEL_SELECTION)
        {
            menuNum = 2;
        }
       
        PlayerPrefs.SetInt("menu", menuNum);

        Application.LoadLevel("MAIN");
    }
}
