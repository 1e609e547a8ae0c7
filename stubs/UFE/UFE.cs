// Stand-in for the Universal Fighting Engine (UFE), which can't be had here: only what the game's scripts call.
using UnityEngine;
using UnityEngine.UI;

public enum GameMode { VersusMode, KnockoutMode, MapMode, MultiEnimies, RankMode }

public class UFE
{
    public static GlobalInfo config;
    public static GameMode gameMode;
    public static bool[] cpu = new bool[3];

    public static void SetCPU(int player, bool cpuControl)
    {
        cpu[player] = cpuControl;
    }

    public static void SetPlayer(int player, CharacterInfo character)
    {
        if (player == 1) config.player1Character = character;
        else config.player2Character = character;
    }

    // Starts the fight: the battle screen comes up.
    public static void StartGame()
    {
        Object.Instantiate(config.battleGUI);
    }
}

public class GlobalInfo
{
    public CharacterInfo player1Character, player2Character;
    public CharacterInfo[] characters;
    public Object battleGUI;
}

public class CharacterInfo
{
    public float currentGaugePoints, maxGaugePoints;
}

public class MoveInfo
{
    public AnimationClip animationClip;
}

public class DefaultBattleGUI : MonoBehaviour
{
    public static DefaultBattleGUI Share;
    public PlayerGUI player1GUI = new PlayerGUI();

    public class PlayerGUI
    {
        public Image gaugeMeter2;
    }

    void Awake()
    {
        Share = this;
    }
}
