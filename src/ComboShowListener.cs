/*
 * Previews one combo picked in the selection menu. It spawns the current player's model under
 * PlayerPostion and plays that combo's clip through an override of the "MoveAction" animation
 * state. The combo number comes from ComboSelectionMenuListener.Share.buttonNumber, so that menu
 * must still exist, hidden, while this runs. Buying here updates the hidden menu's cell, and back
 * reactivates it.
 */
using UnityEngine;
using UnityEngine.UI;

public class ComboShowListener : MonoBehaviour
{
    public MoveInfo[] PlayerMoves;

    public GameObject PlayerPostion;
    public GameObject PartnerPostion;
    GameObject Player;
    GameObject Partner;
    Animator animator;
    Animator animator2;
    AnimatorOverrideController overrideController;
    int playerNumber;
    public GameObject buyButton;

    #region MonoBehaviour implementation
    void Start()
    {
        if (GameConstants.isItemUnlocked("Combo" + ComboSelectionMenuListener.Share.buttonNumber))
        {
            buyButton.SetActive(false);
        }

        playerNumber = GameConstants.getCurrentPlayer() - 26;
        // The prefab path is "Players/" plus getCurrentPlayer() - 26, so player 27 loads
        // "Players/1".
        Player = (GameObject)Instantiate(Resources.Load("Players/" + playerNumber));
        Player.transform.parent = PlayerPostion.transform;
        Player.transform.localPosition = new Vector3(0, 0, 0);
        Player.transform.localScale = new Vector3 (1, 1, 1);
        Player.transform.localRotation = Quaternion.Euler (0, 0, 0);

        animator = Player.GetComponent<Animator>();
        animator.runtimeAnimatorController = Resources.Load("Players/Karatte") as RuntimeAnimatorController;
        overrideController = new AnimatorOverrideController(animator.runtimeAnimatorController);
        // Combo number n plays PlayerMoves[n - 1] in place of the base controller's MoveAction
        // clip.
        overrideController["MoveAction"] = PlayerMoves[ComboSelectionMenuListener.Share.buttonNumber-1].animationClip;
        animator.runtimeAnimatorController = overrideController;
        animator.Play("MoveAction");
        Debug.Log("index="+ComboSelectionMenuListener.Share.buttonNumber);


    }

    void Update()
    {

    }
    #endregion

    public void showMove()
    {
        animator.Play("MoveAction");
    }

    public void unlockCombo()
    {
        int comnum = ComboSelectionMenuListener.Share.buttonNumber;
        if (GameConstants.getCoins() >= 50)
        {
            GameConstants.updateCoins(GameConstants.getCoins() - 50);
            GameObject.FindGameObjectWithTag("Header").GetComponent<HeaderMenuListener>().updateCoins();
            GameConstants.unlockItem("Combo" + comnum);
            // Same 50-coin purchase as the menu, but this path also refreshes the header coin
            // display and enables the cell's DragAndDropCell.
            ComboSelectionMenuListener.Share.SelectCells[comnum - 1].transform.GetChild(1).gameObject.SetActive(false);
            ComboSelectionMenuListener.Share.SelectCells[comnum - 1].GetComponent<DragAndDropCell>().enabled = true;
            buyButton.SetActive(false);
        }
        else
        {
            AlertDialogManager.descriptionText = "Not Enough Coins.";
            Instantiate(Resources.Load("SubMenus/AlertDialog"));
        }
    }

    public void back()
    {
        ComboSelectionMenuListener.Share.gameObject.transform.root.gameObject.SetActive(true);
        Destroy(transform.root.gameObject);
    }
}
