/*
 * Tests the combo selection menu and the combo gauge of a fight under xUnit, building scenes from
 * Prefabs and moving time forward with Engine.Run. The constructor clears the scene, pending
 * coroutines and saved prefs, and resets the game mode and map level, so each test starts from the
 * same static state; that shared state is also why tests run one at a time. The helpers open a
 * prefab, press a named Button's onClick, check for an active object by name and capture console
 * output, and most of them run a frame afterwards so Awake, Start and Update react. fight() brings
 * up a running battle, and gauge() sets player one's gauge points and lets it update.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test runs the game's scripts as Prefabs and the player loop join them, from a new scene and save.
public class ComboTests
{
    public ComboTests()
    {
        // Clearing first keeps objects and coroutines from an earlier test from running alongside
        // this one.
        Engine.Clear();
        // Deleting PlayerPrefs.txt means coins, unlocks and combo slots saved by an earlier test
        // are not read.
        PlayerPrefs.DeleteAll();
        UFE.gameMode = GameMode.VersusMode;
        GameConstants.MapLevelNo = 0;
        Prefabs.Build();
        // One frame runs Awake and Start on whatever is active in the scene before the test
        // begins.
        Engine.Run(1);
    }

    static GameObject open(string path)
    {
        // The cast holds because Instantiate returns whatever the prefab's build function made;
        // the frame afterwards runs Awake and Start on the new objects.
        GameObject go = (GameObject)Object.Instantiate(Resources.Load(path));
        Engine.Run(1);
        return go;
    }

    static void tap(string name)
    {
        // Find skips inactive objects, so tapping a hidden or missing button throws a
        // NullReferenceException instead of pressing it.
        GameObject.Find(name).GetComponent<Button>().onClick();
        Engine.Run(1);
    }

    static bool shows(string name)
    {
        // True only for an object that is active all the way up its hierarchy, because Find skips
        // the rest.
        return GameObject.Find(name) != null;
    }

    static string output(System.Action act)
    {
        System.IO.StringWriter text = new System.IO.StringWriter();
        System.IO.TextWriter console = System.Console.Out;
        // Debug.Log, AudioSource and the analytics and ads stubs all write to the console, so
        // capturing it shows what they were asked to do.
        System.Console.SetOut(text);
        act();
        System.Console.SetOut(console);
        return text.ToString();
    }

    // Done in MultiEnimies, then INIT's wait; the gauge stays where a test sets it.
    static void fight()
    {
        PlayerPrefs.SetInt("Stamina27", 0);
        UFE.gameMode = GameMode.MultiEnimies;
        open("Menus/ComboSelectionMenu");
        tap("Done");
        // Twenty frames move Time.time forward by 20/60, about 0.33 s, and a coroutine that
        // yielded a WaitForSeconds resumes only once that much game time has passed.
        Engine.Run(20);
    }

    static void gauge(float points)
    {
        UFE.config.player1Character.currentGaugePoints = points;
        // With two frames, Update runs at least once after the new points are set, and anything it
        // activates gets its Awake and Start on the second frame.
        Engine.Run(2);
    }

    static string gaugeFrame()
    {
        // The gauge frame is the Image on gaugeMeter2's parent, and the tests compare its sprite
        // name with the combo they expect, such as Combo2.
        return DefaultBattleGUI.Share.player1GUI.gaugeMeter2.transform.parent.GetComponent<Image>().sprite.name;
    }

    [Fact]
    public void UnlockTakesFiftyCoinsOrSaysThereAreNotEnough()
    {
        GameConstants.updateCoins(120);
        open("Menus/ComboSelectionMenu");
        // 120 coins minus the 50 an unlock costs leaves 70; with 40 coins the next unlock is
        // refused and the balance stays 40.
        tap("Unlock3");
        Assert.True(GameConstants.isItemUnlocked("Combo3"));
        Assert.Null(GameObject.Find("Unlock3"));
        Assert.Equal(70, GameConstants.getCoins());

        GameConstants.updateCoins(40);
        tap("Unlock4");
        Assert.Equal("Not Enough Coins.", GameObject.Find("Description").GetComponent<Text>().text);
        Assert.False(GameConstants.isItemUnlocked("Combo4"));
        Assert.Equal(40, GameConstants.getCoins());
    }

    [Fact]
    public void FightStartHidesTheButtonsAndShowsTheFirstFilledSlotsCombo()
    {
        // Slot 0 holds 0 and slot 1 holds combo 2, so the frame is expected to show Combo2, the
        // first filled slot.
        GameConstants.unlockComboSelect(0, 0);
        GameConstants.unlockComboSelect(1, 2);
        GameConstants.MapLevelNo = 12;
        fight();
        Assert.All(ComboManager.Share.ComboButtons, button => Assert.False(button.activeSelf));
        Assert.False(shows("Fire"));
        // At map level 12 the enemy stamina is expected to be 10.
        Assert.Equal(10f, GameConstants.PlayerStamina2);
        Assert.Equal("Combo2", gaugeFrame());
    }

    [Fact]
    public void GaugeShowsBlockThenComboThenFire()
    {
        fight();
        // The expected steps are: 0 points show nothing, 10 show Block but no combo, 50 show the
        // first combo button, and 95 also show Fire.
        gauge(0);
        Assert.False(shows("Block"));
        gauge(10);
        Assert.True(shows("Block"));
        Assert.False(ComboManager.Share.ComboButtons[0].activeSelf);
        gauge(50);
        Assert.True(ComboManager.Share.ComboButtons[0].activeSelf);
        Assert.False(shows("Fire"));
        gauge(95);
        Assert.True(shows("Fire"));
    }

    [Fact]
    public void ComboTurnsToTheNextFilledSlot()
    {
        // Slot 0 holds combo 3 and slot 2 holds combo 5. At 50 points ComboButtons[2], combo 3,
        // shows. Dropping to 40 hides it and moves the frame on to Combo5, and the next 50 shows
        // ComboButtons[4].
        GameConstants.unlockComboSelect(0, 3);
        GameConstants.unlockComboSelect(2, 5);
        fight();
        gauge(50);
        Assert.True(ComboManager.Share.ComboButtons[2].activeSelf);
        gauge(40);
        Assert.False(ComboManager.Share.ComboButtons[2].activeSelf);
        Assert.Equal("Combo5", gaugeFrame());
        gauge(50);
        Assert.True(ComboManager.Share.ComboButtons[4].activeSelf);
    }

    [Fact]
    public void MenuOpensWithTheUnlockedCombosAndTheSavedSelection()
    {
        PlayerPrefs.SetInt("FirstPlay", 2);
        GameConstants.unlockItem("Combo4");
        GameConstants.unlockComboSelect(1, 4);
        GameObject menu = open("Menus/ComboSelectionMenu");
        // FirstPlay 2 gives the full layout, in which all cells and both arrows exist; Unlock4 is
        // gone because Combo4 is unlocked, while Unlock5 remains.
        Assert.True(shows("FinalCell3") && shows("Cell8") && shows("Left") && shows("Right"));
        Assert.False(shows("Unlock4"));
        Assert.True(shows("Unlock5"));
        // The item in final cell 1 is named 4, matching the saved choice of combo 4 for slot 1.
        Assert.Equal("4", ComboSelectionMenuListener.Share.finalCells[1].transform.GetChild(0).name);
        Assert.True(shows("Done"));

        Object.Destroy(menu);
        // Slot 2 was never set, so after the prefs were wiped all three slots read 0 here and Done
        // is expected to stay hidden.
        GameConstants.unlockComboSelect(0, 0);
        GameConstants.unlockComboSelect(1, 0);
        open("Menus/ComboSelectionMenu");
        Assert.False(shows("Done"));
    }

    [Fact]
    public void FirstPlayShowsTheTutorialLayout()
    {
        PlayerPrefs.SetInt("FirstPlay", 1);
        open("Menus/ComboSelectionMenu");
        // FirstPlay 1 gives the tutorial layout: one select cell, one final cell, no arrows and no
        // scrolling.
        Assert.True(ComboSelectionMenuListener.Share.TutorialImage.enabled && shows("PointArrow"));
        Assert.True(shows("Cell1") && shows("FinalCell1"));
        Assert.False(shows("Cell2") || shows("FinalCell2") || shows("Left") || shows("Right"));
        Assert.False(ComboSelectionMenuListener.Share.scrolRect.enabled);
    }

    [Fact]
    public void ArrowsScroll()
    {
        open("Menus/ComboSelectionMenu");
        tap("Right");
        // One tap of Right is expected to move the scroll position to 0.1 + 1/120, about 0.1083,
        // checked to four decimals; Left brings it back to 0.
        Assert.Equal(0.1 + 1 / 120.0, ComboSelectionMenuListener.Share.scrolRect.horizontalNormalizedPosition, 4);
        tap("Left");
        Assert.Equal(0, ComboSelectionMenuListener.Share.scrolRect.horizontalNormalizedPosition, 4);
    }

    [Fact]
    public void ButtonsPlayTheClick()
    {
        open("Menus/ComboSelectionMenu");
        Assert.Contains("plays Click", output(() => tap("Right")));
    }

    [Fact]
    public void PreviewPlaysTheCombo()
    {
        open("Menus/ComboSelectionMenu");
        // Tapping the item named 3 hides the menu and plays combo 3 on Fighter1: the MoveAction
        // state is expected to be overridden with the clip Move3.
        tap("3");
        Assert.False(shows("ComboSelectionMenu"));
        Animator animator = GameObject.Find("Fighter1").GetComponent<Animator>();
        Assert.Equal("MoveAction", animator.state);
        Assert.Equal("Move3", ((AnimatorOverrideController)animator.runtimeAnimatorController)["MoveAction"].name);
        // Clearing the state shows that Replay plays the move again, rather than the state being
        // left over from the first play.
        animator.state = null;
        tap("Replay");
        Assert.Equal("MoveAction", animator.state);
        tap("Back");
        Assert.True(shows("ComboSelectionMenu"));
        Assert.False(shows("ComboShow"));
    }

    [Fact]
    public void BuyInThePreviewUnlocksTheCombo()
    {
        GameConstants.updateCoins(120);
        open("Menus/ComboSelectionMenu");
        tap("2");
        // Buying costs 50 of the 120 coins, leaving 70; the header's Coins text is expected to
        // update too, and the cell's child at index 1 to be hidden.
        tap("Buy");
        Assert.Equal(70, GameConstants.getCoins());
        Assert.Equal("70", GameObject.Find("Coins").GetComponent<Text>().text);
        Assert.True(GameConstants.isItemUnlocked("Combo2"));
        Assert.False(ComboSelectionMenuListener.Share.SelectCells[1].transform.GetChild(1).gameObject.activeSelf);
        Assert.False(shows("Buy"));
        tap("Back");
        tap("2");
        Assert.False(shows("Buy"));
    }

    [Fact]
    public void DoneInMultiEnimiesSavesTheSelectionAndStartsTheEndlessFight()
    {
        UFE.gameMode = GameMode.MultiEnimies;
        GameConstants.unlockComboSelect(1, 4);
        GameConstants.saveMaximumInfinteLevelPlayed(6);
        open("Menus/ComboSelectionMenu");
        // This is written after the menu opened, and Done is expected to save 1, 4, 0, so slot 2
        // ends at 0 instead of 7.
        GameConstants.unlockComboSelect(2, 7);
        string log = output(() => tap("Done"));
        Assert.Equal(new[] { 1, 4, 0 }, new[] { GameConstants.getunlockComboSelect(0), GameConstants.getunlockComboSelect(1), GameConstants.getunlockComboSelect(2) });
        Assert.Same(UFE.config.characters[0], UFE.config.player1Character);
        Assert.Same(UFE.config.characters[1], UFE.config.player2Character);
        Assert.True(UFE.cpu[2] && !UFE.cpu[1]);
        // With 6 saved as the highest endless level played, Done is expected to raise it to 7.
        Assert.Equal(7, GameConstants.getMaximumInfinteLevelPlayed());
        Assert.Contains(HeaderMenuListener.Share.stages, stage => stage.activeSelf);
        Assert.Contains("banner hidden", log);
        Assert.False(shows("Header") || shows("ComboSelectionMenu") || shows("MenuPlayer"));
        Assert.True(shows("BattleGUI"));
    }

    [Fact]
    public void DoneInAnotherModeOpensVersusMenu()
    {
        open("Menus/ComboSelectionMenu");
        tap("Done");
        Assert.True(shows("VersusMenu"));
        Assert.False(shows("ComboSelectionMenu"));
    }

    [Theory]
    [InlineData(GameMode.VersusMode, "MainMenu")]
    [InlineData(GameMode.KnockoutMode, "KnockoutModeMenu")]
    [InlineData(GameMode.MapMode, "LevelsMenuAsia")]
    [InlineData(GameMode.MultiEnimies, "GameModesMenu")]
    [InlineData(GameMode.RankMode, "RankLevelMenu")]
    public void BackOpensTheGameModesMenu(GameMode mode, string menu)
    {
        UFE.gameMode = mode;
        // With this nested mode set, MapMode is expected to go back to LevelsMenuAsia; each other
        // mode goes back to the menu named in its InlineData.
        GameConstants.NestedgameMode = GameConstants.WorldLevelGameMode.WORLDMAP_LEVEL3;
        open("Menus/ComboSelectionMenu");
        tap("Back");
        Assert.True(shows(menu));
        Assert.False(shows("ComboSelectionMenu"));
    }

    [Theory]
    [InlineData(1, false)]
    [InlineData(2, true)]
    public void EarlyMapLevelsWaitForTheTutorial(int level, bool comboShows)
    {
        GameConstants.MapLevelNo = level;
        fight();
        // The mode becomes MapMode only after the fight has started, so the gauge checks below run
        // in map mode.
        UFE.gameMode = GameMode.MapMode;
        gauge(60);
        Assert.False(shows("Block"));
        Assert.Equal(comboShows, ComboManager.Share.ComboButtons[0].activeSelf);
        // Block is expected to stay hidden until BlockEnable is set, at both level 1 and level 2.
        TutorialManagerNew.Share.BlockEnable = true;
        gauge(60);
        Assert.True(shows("Block"));
    }

    [Theory]
    [InlineData(5, 2f)]
    [InlineData(6, 5f)]
    [InlineData(50, 45f)]
    [InlineData(51, 99f)]
    public void EnemyStaminaStepsWithTheLevel(int level, float stamina)
    {
        // Levels 5, 6 and 50 are expected to set stamina to 2, 5 and 45, while at 51 the 99 preset
        // here stays.
        GameConstants.MapLevelNo = level;
        GameConstants.PlayerStamina2 = 99f;
        fight();
        Assert.Equal(stamina, GameConstants.PlayerStamina2);
    }
}
