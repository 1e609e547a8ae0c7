using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test runs the game's scripts as Prefabs and the player loop join them, from a new scene and save.
public class ComboTests
{
    public ComboTests()
    {
        Engine.Clear();
        PlayerPrefs.DeleteAll();
        UFE.gameMode = GameMode.VersusMode;
        GameConstants.MapLevelNo = 0;
        Prefabs.Build();
        Engine.Run(1);
    }

    static GameObject open(string path)
    {
        GameObject go = (GameObject)Object.Instantiate(Resources.Load(path));
        Engine.Run(1);
        return go;
    }

    static void tap(string name)
    {
        GameObject.Find(name).GetComponent<Button>().onClick();
        Engine.Run(1);
    }

    [Fact]
    public void UnlockTakesFiftyCoinsOrSaysThereAreNotEnough()
    {
        GameConstants.updateCoins(120);
        open("Menus/ComboSelectionMenu");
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
}
