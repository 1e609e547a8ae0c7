/*
 * Passes menu choices to UFE by setting both fighters from the saved and chosen indexes, starting
 * a fight, or opening menus loaded from Resources.
 */
using UnityEngine;

// Joins the game's menus to UFE.
public class UFEBridgeScript : MonoBehaviour
{
    public static UFEBridgeScript instance;
    public int enemyIndex;
    public GameObject HeaderMenu;

    void Awake()
    {
        instance = this;
    }

    public void selectMyPlayer()
    {
        // Saved ids start at 27, so id 28 picks characters[1].
        UFE.SetPlayer(1, UFE.config.characters[GameConstants.getCurrentPlayer() - 27]);
    }

    public void selectEnemy()
    {
        // enemyIndex counts from 1, so 1 picks characters[0].
        UFE.SetPlayer(2, UFE.config.characters[enemyIndex - 1]);
    }

    public void fightMenuCalled()
    {
        UFE.StartGame();
    }

    public void mainMenuCalled()
    {
        Instantiate(Resources.Load("Menus/MainMenu"));
    }

    public void GoToKnockoutModeScreen()
    {
        Instantiate(Resources.Load("Menus/KnockoutModeMenu"));
    }
}
