using UnityEngine;
using UnityEngine.UI;

// The header bar: the coins, and the fight's two stage backgrounds.
public class HeaderMenuListener : MonoBehaviour
{
    public static HeaderMenuListener Share;
    public GameObject[] stages;
    public Text coinsText;

    void Awake()
    {
        Share = this;
    }

    void Start()
    {
        updateCoins();
    }

    public void updateCoins()
    {
        coinsText.text = GameConstants.getCoins().ToString();
    }
}
