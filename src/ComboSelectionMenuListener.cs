/*
 * Runs the combo loadout screen, where combos from SelectCells are dragged into the three
 * finalCells slots; cell i stands for item "Combo" + (i + 1). Start chooses a tutorial or full
 * layout from the FirstPlay preference and makes owned combos draggable. It then moves each saved
 * selection from getunlockComboSelect into its slot and hides Done when every slot is empty.
 * DoneButtonClicked writes the slots back, storing each item's name parsed as its combo number, or
 * 0 for an empty slot, then starts a MultiEnimies fight or opens the versus menu.
 * ComboButtonClicked hides this menu and opens a preview that reads buttonNumber through Share.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;
using System.Collections.Generic;

public class ComboSelectionMenuListener : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; the ComboShow preview reads buttonNumber and SelectCells through it while this
    /// menu is hidden.
    /// </summary>
    public static ComboSelectionMenuListener Share;
    /// <summary>
    /// Combo number parsed from the name of the last clicked preview button.
    /// </summary>
    public int buttonNumber;
    public GameObject[] finalCells;
    public GameObject[] SelectCells;
    public GameObject DoneButton;

    public Image TutorialImage;
    public GameObject PointArrow,PointArrow2,BgImage;
    public GameObject Content;
    public GameObject leftArrow, rightArrow;


    public ScrollRect scrolRect;
    private float ScrolValue = 0.1f;

    public void Awake()
    {
        Share = this;

        // Hides the first two stage objects; DoneButtonClicked turns one of them back on in
        // MultiEnimies.
        for (int i = 0; i < 2; i++)
        {
            HeaderMenuListener.Share.stages[i].SetActive(false);
        }
    }

    void Start()
    {
        PointArrow2.SetActive(false);
        // FirstPlay 2 or 3 shows every cell and both scroll arrows. A value of 1 shows only the
        // first cell of each row and locks scrolling, and any other value leaves the scene as
        // built.
        if (PlayerPrefs.GetInt("FirstPlay") == 2 || PlayerPrefs.GetInt("FirstPlay") == 3)
        {
            PointArrow.SetActive(false);
            PointArrow2.SetActive(false);
            TutorialImage.enabled = false;

            for (int i = 1; i < 3; i++)
            {
                finalCells[i].SetActive(true);
            }

            for (int i = 1; i < 8; i++)
            {
                SelectCells[i].SetActive(true);
            }
            leftArrow.SetActive(true);
            rightArrow.SetActive(true);
            DoneButton.transform.parent = BgImage.transform;
        }

        if (PlayerPrefs.GetInt("FirstPlay") == 1)
        {
            TutorialImage.enabled = true;
            PointArrow.SetActive(true);
            for (int i = 1; i < 3; i++)
            {
                finalCells[i].SetActive(false);
            }

            for (int i = 1; i < 8; i++)
            {
                SelectCells[i].SetActive(false);
            }
            leftArrow.SetActive(false);
            rightArrow.SetActive(false);
            scrolRect.enabled = false;
        }
        Debug.Log("combo 1 is "+GameConstants.isComboInSet("ComboSet1") + "combo 2 is "+GameConstants.isComboInSet("ComboSet2")
            + "combo 3 is "+GameConstants.isComboInSet("ComboSet3") + "combo 4 is "+GameConstants.isComboInSet("ComboSet4")
            + "combo 5 is "+GameConstants.isComboInSet("ComboSet5") + "combo 6 is "+GameConstants.isComboInSet("ComboSet6"));

        for (int i = 0; i < SelectCells.Length; i++)
        {
            // Child 1 of a cell is its lock cover; hiding it and enabling the DragAndDropCell lets
            // an owned combo be dragged.
            if (GameConstants.isItemUnlocked("Combo" + (i + 1)) && SelectCells[i].transform.GetChild(1).gameObject != null)
            {
                SelectCells[i].transform.GetChild(1).gameObject.SetActive(false);
                SelectCells[i].GetComponent<DragAndDropCell>().enabled = true;
            }
        }

        for (int i = 0; i < 3; i++)
        {
            // A saved value n means combo n sits in slot i. Its item comes from SelectCells[n -
            // 1], previousCell[i] remembers that source, and after the swap the item is moved to
            // sibling index 1; a value of 0 leaves the slot empty.
            if (GameConstants.getunlockComboSelect(i) != 0)
            {
                finalCells[i].transform.GetChild(0).gameObject.SetActive(true);
                DragAndDropItem.previousCell[i] = SelectCells[GameConstants.getunlockComboSelect(i) - 1].GetComponent<DragAndDropCell>();
                SelectCells[i].GetComponent<DragAndDropCell>().SwapItemsNew(SelectCells[GameConstants.getunlockComboSelect(i) - 1].GetComponent<DragAndDropCell>(), finalCells[i].GetComponent<DragAndDropCell>());
                finalCells[i].transform.GetChild(0).SetSiblingIndex(1);
            }
        }

        // A final cell with more than one child holds an item, and count tallies the empty slots.
        // Done is hidden only when all three are empty, so with one filled slot count ends at 2
        // and Done stays.
        int count = 0;
        for (int i = 0; i < 3; i++)
        {
            if (finalCells[i].transform.childCount > 1)
            {
                Debug.Log("finalCells" + i);
            }
            else
            {
                Debug.Log("finalCells J" + count);
                count++;
                if (count > 2)
                {
                    DoneButton.SetActive(false);
                }
            }
        }
        // Combo1 is marked unlocked at the end of every Start, after the lock covers above were
        // set.
        GameConstants.unlockItem("Combo1");
    }

    void Update()
    {
    }

    public void RightScrollClicked()
    {
        // Each click moves the scroll by 0.1 plus half the frame time, so a 0.02 s frame gives a
        // step of 0.11.
        scrolRect.horizontalNormalizedPosition = scrolRect.horizontalNormalizedPosition + ScrolValue +Time.deltaTime/2;
    }

    public void LeftScrollClicked()
    {
        scrolRect.horizontalNormalizedPosition = scrolRect.horizontalNormalizedPosition - ScrolValue - Time.deltaTime / 2;
    }

    public void ComboButtonClicked(GameObject buttonClicked)
    {
        // The clicked button's name must be an integer string, or int.Parse throws.
        buttonNumber = int.Parse(buttonClicked.name);
        Instantiate(Resources.Load("Menus/ComboShow"));
        // The menu root is deactivated rather than destroyed, so the preview's back() can show it
        // again with its state kept.
        this.gameObject.transform.root.gameObject.SetActive(false);
    }

    public void unlockCombo(GameObject buttonClicked)
    {
        // Costs 50 coins; with fewer, only an alert is shown. The button name is the combo number,
        // so cell numselect - 1 loses its lock cover and becomes drag-only.
        int numselect = int.Parse(buttonClicked.name);
        if (GameConstants.getCoins() >= 50)
        {
            GameConstants.updateCoins(GameConstants.getCoins() - 50);
            GameConstants.unlockItem("Combo" + numselect);
            SelectCells[numselect-1].transform.GetChild(1).gameObject.SetActive(false);
            SelectCells[numselect - 1].GetComponent<DragAndDropCell>().cellType = DragAndDropCell.CellType.DragOnly;

            string eventString = "ComboNumberUnlock";
            Dictionary<string, object> eventValue = new Dictionary<string, object>();
            eventValue.Add("combonumberunlock", numselect);
            UnityEngine.Analytics.Analytics.CustomEvent(eventString, eventValue);

        }
        else
        {
            AlertDialogManager.descriptionText = "Not Enough Coins.";
            Instantiate(Resources.Load("SubMenus/AlertDialog"));
        }
    }

    public void DoneButtonClicked()
    {
        for (int i = 0; i < 3; i++)
        {
            // The item's GameObject name is its combo number. An item named "4" in slot 1 saves
            // unlockComboSelect(1, 4), which ComboManager later shows as ComboButtons[3].
            if (finalCells[i].transform.childCount > 1)
            {
                GameConstants.unlockComboSelect(i, int.Parse(finalCells[i].transform.GetChild(0).name));

                Debug.Log("DoneButtonClicked.........  " + int.Parse(finalCells[i].transform.GetChild(0).name));

                string eventString2 = "CombDone";
                Dictionary<string, object> eventValue2 = new Dictionary<string, object>();
                eventValue2.Add("combdone", int.Parse(finalCells[i].transform.GetChild(0).name));
                UnityEngine.Analytics.Analytics.CustomEvent(eventString2, eventValue2);
            }
            else
            {
                GameConstants.unlockComboSelect(i, 0);
            }
        }
        // MultiEnimies goes straight into a fight. Random.Range over ints excludes 2, so one of
        // the two stages is picked; stamina comes from the current player, player 1 is human and
        // player 2 is CPU.
        if (UFE.gameMode == GameMode.MultiEnimies)
        {
            int newstage = Random.Range(0, 2);
            HeaderMenuListener.Share.stages[newstage].SetActive(true);
            GameConstants.PlayerStamina = GameConstants.getStamina(GameConstants.getCurrentPlayer());
            if (AdConstants.shouldBannerShowInMatch == 1)
                GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().HideBannerAd();

            GameConstants.Totalwins = 0;
            GameConstants.PlayFirstTime = true;
            UFE.SetCPU(1, false);
            UFE.SetCPU(2, true);

            // Enemy index 2 is used when the current player is 27, else 1.
            if (GameConstants.getCurrentPlayer() == 27)
            {
                GameConstants.enemyIndexUpdate = 2;
                UFEBridgeScript.instance.enemyIndex = GameConstants.enemyIndexUpdate;
            }
            else
            {
                GameConstants.enemyIndexUpdate = 1;
                UFEBridgeScript.instance.enemyIndex = GameConstants.enemyIndexUpdate;
            }
            
            UFEBridgeScript.instance.selectMyPlayer();
            UFEBridgeScript.instance.selectEnemy();
            UFEBridgeScript.instance.fightMenuCalled();
            UFEBridgeScript.instance.HeaderMenu.SetActive(false);

            // Raises the stored infinite-level count by one, reports it to analytics and saves it
            // before leaving the menu.
            GameConstants.MaximumInfiniteLevelsPlayed = GameConstants.getMaximumInfinteLevelPlayed();
            GameConstants.MaximumInfiniteLevelsPlayed = GameConstants.MaximumInfiniteLevelsPlayed + 1;

            string eventString4 = "InfiniteEnemies";
            Dictionary<string, object> eventValue4 = new Dictionary<string, object>();
            eventValue4.Add("InfiniteEnemieslevel", GameConstants.MaximumInfiniteLevelsPlayed);
            UnityEngine.Analytics.Analytics.CustomEvent(eventString4, eventValue4);

            GameConstants.saveMaximumInfinteLevelPlayed(GameConstants.MaximumInfiniteLevelsPlayed);
            Debug.Log(GameConstants.MaximumInfiniteLevelsPlayed + "........................KKK");

            // Removes the object tagged Player1 and this whole menu.
            Destroy(GameObject.FindGameObjectWithTag("Player1"));
            Destroy(transform.root.gameObject);
        }

        else {
            Instantiate(Resources.Load("SubMenus/VersusMenu"));
            Destroy(transform.root.gameObject);
        }

    }

    public void back()
    {
        Debug.Log ("/////////////////////backButtonClicked");

        // Opens the screen that matches the current game mode, and map mode picks a region's level
        // menu from NestedgameMode.
        if (UFE.gameMode == GameMode.VersusMode) {
            UFEBridgeScript.instance.mainMenuCalled();
        }

		else if (UFE.gameMode == GameMode.KnockoutMode) {
			UFEBridgeScript.instance.GoToKnockoutModeScreen ();
		}

        else if (UFE.gameMode == GameMode.MapMode)
        {
            if (GameConstants.NestedgameMode == GameConstants.WorldLevelGameMode.WORLDMAP_LEVEL1)
                Instantiate(Resources.Load("Menus/LevelsMenuNorthAmerica"));

            if (GameConstants.NestedgameMode == GameConstants.WorldLevelGameMode.WORLDMAP_LEVEL2)
                Instantiate(Resources.Load("Menus/LevelsMenuEurope"));

            if (GameConstants.NestedgameMode == GameConstants.WorldLevelGameMode.WORLDMAP_LEVEL3)
                Instantiate(Resources.Load("Menus/LevelsMenuAsia"));

            if (GameConstants.NestedgameMode == GameConstants.WorldLevelGameMode.WORLDMAP_LEVEL4)
                Instantiate(Resources.Load("Menus/LevelsMenuAustralia"));

            if (GameConstants.NestedgameMode == GameConstants.WorldLevelGameMode.WORLDMAP_LEVEL5)
                Instantiate(Resources.Load("Menus/LevelsMenuSouthAmerica"));
        }

        else if (UFE.gameMode == GameMode.MultiEnimies)
        {
            Instantiate(Resources.Load("Menus/GameModesMenu"));
        }

        else if (UFE.gameMode == GameMode.RankMode)
        {
            Instantiate(Resources.Load("Menus/RankLevelMenu"));
            Destroy(transform.root.gameObject);
        }
        // Every path ends with this menu's root destroyed.
        Destroy(transform.root.gameObject);
    }

    /// <summary>
    /// Lets each UI button pass its own clip to the shared music controller.
    /// </summary>
    public void ButtonSound(AudioClip ButtonSound)
    {
        BackgroundMusicController.instance.playButtonSound(ButtonSound);
    }
}
