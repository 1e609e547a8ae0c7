/*
 * The add helpers make a GameObject under an optional parent and return it or a new component, and
 * button also wires a press. The view functions chain these to fill each script's fields with the
 * children it expects. Build makes the header, bridge, music, UI and player objects and the UFE
 * config at once. Each Resources entry gets a Prefab that wraps a builder function, which is not
 * called during Build. The tags passed to add let scripts find objects such as the header or the
 * fire button by tag.
 */
using UnityEngine;
using UnityEngine.UI;

// The game's views, which Unity keeps as prefab and scene files: here, the code that builds them.
// Build() registers every Resources path that the scripts load, and builds the menu scene.
public static class Prefabs
{
    /// <summary>
    /// One clip is shared by every button sound in the combo menu.
    /// </summary>
    static AudioClip click = new AudioClip("Click");

    static GameObject add(string name, GameObject parent, string tag = "Untagged")
    {
        GameObject go = new GameObject(name);
        go.tag = tag;
        if (parent != null)
        {
            // Objects with no parent stay at the scene root.
            go.transform.parent = parent.transform;
        }
        return go;
    }

    /// <summary>
    /// Returns the component, so callers reach its object through .gameObject.
    /// </summary>
    static T add<T>(string name, GameObject parent, string tag = "Untagged") where T : Component, new()
    {
        return add(name, parent, tag).AddComponent<T>();
    }

    static GameObject button(string name, GameObject parent, System.Action press)
    {
        GameObject go = add(name, parent);
        // Assigns rather than adds, so the button carries only this press.
        go.AddComponent<Button>().onClick = press;
        return go;
    }

    public static void Build()
    {
        HeaderMenuListener header = add<HeaderMenuListener>("Header", null, "Header");
        header.coinsText = add<Text>("Coins", header.gameObject);
        header.stages = new GameObject[] { add("Stage1", null), add("Stage2", null) };
        foreach (GameObject stage in header.stages)
        {
            // Both stage backgrounds start inactive.
            stage.SetActive(false);
        }
        add<UFEBridgeScript>("UFEBridge", null).HeaderMenu = header.gameObject;
        add<BackgroundMusicController>("BackgroundMusic", null).gameObject.AddComponent<AudioSource>();
        add<AdController>("UI", null, "UI");
        add("MenuPlayer", null, "Player1");
        UFE.config = new GlobalInfo();
        // There are two characters, at indexes 0 and 1: the player's saved id minus 27 and
        // enemyIndex minus 1 pick from them, so ids 27 and 28 and enemy 1 and 2 stay in range.
        UFE.config.characters = new CharacterInfo[] { new CharacterInfo { maxGaugePoints = 100 }, new CharacterInfo { maxGaugePoints = 100 } };
        UFE.config.battleGUI = new Prefab(battleScreen);

        Resources.Add("Menus/ComboSelectionMenu", new Prefab(comboSelectionMenu));
        Resources.Add("Menus/ComboShow", new Prefab(comboShow));
        foreach (string player in new string[] { "1", "2" })
        {
            // Each foreach pass has its own player variable, so the two lambdas build "Fighter1"
            // and "Fighter2" rather than two of the last.
            Resources.Add("Players/" + player, new Prefab(() => add<Animator>("Fighter" + player, null).gameObject));
        }
        Resources.Add("Players/Karatte", new RuntimeAnimatorController("Karatte"));
        Resources.Add("SubMenus/AlertDialog", new Prefab(alertDialog));
        foreach (string path in new string[] { "SubMenus/VersusMenu", "Menus/LevelsMenuNorthAmerica", "Menus/LevelsMenuEurope", "Menus/LevelsMenuAsia",
            "Menus/LevelsMenuAustralia", "Menus/LevelsMenuSouthAmerica", "Menus/GameModesMenu", "Menus/RankLevelMenu", "Menus/MainMenu", "Menus/KnockoutModeMenu" })
        {
            // The object takes its name from the path after the first slash, so "Menus/MainMenu"
            // builds an empty "MainMenu".
            Resources.Add(path, new Prefab(() => add(path.Substring(path.IndexOf('/') + 1), null)));
        }
    }

    static GameObject comboSelectionMenu()
    {
        ComboSelectionMenuListener menu = add<ComboSelectionMenuListener>("ComboSelectionMenu", null);
        GameObject root = menu.gameObject;
        // Combining this with an action through + makes a multicast delegate, so the click plays
        // first and then the action runs.
        System.Action sound = () => menu.ButtonSound(click);
        menu.TutorialImage = add<Image>("Tutorial", root);
        // The tutorial image and the first arrow both start hidden.
        menu.TutorialImage.enabled = false;
        menu.PointArrow = add("PointArrow", root);
        menu.PointArrow.SetActive(false);
        menu.PointArrow2 = add("PointArrow2", root);
        menu.BgImage = add("BgImage", root);
        menu.finalCells = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            menu.finalCells[i] = add<DragAndDropCell>("FinalCell" + (i + 1), menu.BgImage).gameObject;
            // The Placeholder has no DragAndDropItem, so the cell's item lookup still finds
            // nothing in it.
            add("Placeholder", menu.finalCells[i]);
        }
        menu.scrolRect = add<ScrollRect>("Scroll", root);
        menu.Content = add("Content", menu.scrolRect.gameObject);
        menu.SelectCells = new GameObject[8];
        for (int i = 0; i < 8; i++)
        {
            DragAndDropCell cell = add<DragAndDropCell>("Cell" + (i + 1), menu.Content);
            // Every select cell's DragAndDropCell starts disabled.
            cell.enabled = false;
            add<Image>("Frame", cell.gameObject);
            // Both lambdas capture this one variable, so when pressed they see the combo button
            // assigned below: Unlock3 passes button "3", not itself.
            GameObject item = null;
            button("Unlock" + (i + 1), cell.gameObject, sound + (() => menu.unlockCombo(item)));
            // The combo buttons are named "1" to "8", after their combo.
            item = button((i + 1).ToString(), cell.gameObject, sound + (() => menu.ComboButtonClicked(item)));
            item.AddComponent<DragAndDropItem>();
            menu.SelectCells[i] = cell.gameObject;
        }
        menu.DoneButton = button("Done", root, sound + menu.DoneButtonClicked);
        menu.leftArrow = button("Left", root, sound + menu.LeftScrollClicked);
        menu.rightArrow = button("Right", root, sound + menu.RightScrollClicked);
        button("Back", root, sound + menu.back);
        return root;
    }

    static GameObject comboShow()
    {
        ComboShowListener show = add<ComboShowListener>("ComboShow", null);
        // Eight moves, at indexes 0 to 7, with clips Move1 to Move8.
        show.PlayerMoves = new MoveInfo[8];
        for (int i = 0; i < 8; i++)
        {
            show.PlayerMoves[i] = new MoveInfo { animationClip = new AnimationClip("Move" + (i + 1)) };
        }
        show.PlayerPostion = add("PlayerPosition", show.gameObject);
        show.PartnerPostion = add("PartnerPosition", show.gameObject);
        show.buyButton = button("Buy", show.gameObject, show.unlockCombo);
        button("Replay", show.gameObject, show.showMove);
        button("Back", show.gameObject, show.back);
        return show.gameObject;
    }

    static GameObject alertDialog()
    {
        AlertDialogManager dialog = add<AlertDialogManager>("AlertDialog", null);
        dialog.description = add<Text>("Description", dialog.gameObject);
        return dialog.gameObject;
    }

    static GameObject battleScreen()
    {
        DefaultBattleGUI gui = add<DefaultBattleGUI>("BattleGUI", null);
        GameObject root = gui.gameObject;
        // The gauge image sits inside its frame.
        gui.player1GUI.gaugeMeter2 = add<Image>("Gauge", add<Image>("GaugeFrame", root).gameObject);
        ComboManager combos = add<ComboManager>("ComboManager", root);
        combos.ComboSlider = add<Slider>("ComboSlider", root);
        combos.ComboButtons = new GameObject[8];
        // Only the parent carries the ComboButton tag, and its children are left untagged.
        GameObject buttons = add("ComboButtons", root, "ComboButton");
        for (int i = 1; i <= 8; i++)
        {
            // The icon sprites are Combo1 to Combo8, in order.
            add<Image>("Icon", add("ComboButton", buttons)).sprite = new Sprite("Combo" + i);
        }
        // The tag goes on the outer button object, with a plain "Fire" child under it, and the
        // block button has the same shape.
        add("Fire", add("FireComboButton", root, "FireComboButton"));
        add("Block", add("BlockButton", root, "BlockButton"));
        add("GameController", root, "GameController");
        add<TutorialManagerNew>("Tutorial", root);
        return root;
    }
}
