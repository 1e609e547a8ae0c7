/*
 * Shows and hides player 1's combo, fire and block buttons in battle as player 1's gauge fills and
 * empties, and refills both fighters' gauges every frame. INIT, started from Start, gathers the
 * tagged buttons and hides them. It also sets the player 2 refill rate from the map level and puts
 * the first chosen combo's icon on the gauge frame. Update treats each SliderCheck flag and its
 * ButtonCheck partner as a latch: a button is enabled once when its threshold is crossed and
 * disabled once when the gauge falls back. GameConstants.comboSeqNo walks the three combo slots
 * and skips slots whose stored combo number is 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class ComboManager : MonoBehaviour {

	/// <summary>
	/// Found again by tag in INIT, so any Inspector value is replaced.
	/// </summary>
	public GameObject CFinputButtons;
    public Slider ComboSlider;
	public bool SliderCheck = false;
	public bool SliderCheckFire = false;
	public bool SliderCheckBlock = false;
	public bool ButtonCheck = false;
	public bool ButtonCheckFire = false;
	public bool ButtonCheckBlock = false;
	private int randomenumber;
	/// <summary>
	/// Set in Awake so other scripts reach the live instance; a later instance overwrites it.
	/// </summary>
	public static ComboManager Share;

	/// <summary>
	/// Player 1 and player 2 gauge ratios, current over max points, recomputed every frame; 1 means
	/// full.
	/// </summary>
	float CurrentGauge, CurrentGauge2;

	public GameObject CFButtons;

	/// <summary>
	/// Must already be sized when INIT runs. INIT fills it, in child order, with each child of
	/// CFButtons named "ComboButton", and Combo reads index n - 1 for combo number n.
	/// </summary>
	public GameObject[] ComboButtons;

	public GameObject Fire;
	public GameObject Block; 
	/// <summary>
	/// Next free index in ComboButtons while INIT collects children.
	/// </summary>
	int comboindex;

	public bool BlockCheck;
	public bool zeroIndex;
	/// <summary>
	/// Slot index used only to preview the next icon, so ComboBaseAssign leaves comboSeqNo
	/// unchanged.
	/// </summary>
	int LocalCombovar;

	void Awake(){
		
		randomenumber = 5;
		Share = this;
	}

	void Start () {
        StartCoroutine("INIT");
    }

    IEnumerator INIT()
	{
		// A zero-second wait defers the setup until after Start has returned.
		yield return new WaitForSeconds (0.0f);

        ComboSlider.value = 0;

        CFinputButtons = GameObject.FindGameObjectWithTag ("GameController");

		SliderCheck = true;
		ButtonCheck = false;
		ButtonCheckFire = false;
		ButtonCheckBlock = false;
			
		
		CFButtons = GameObject.FindGameObjectWithTag ("ComboButton");
		Fire = GameObject.FindGameObjectWithTag ("FireComboButton");
		Block = GameObject.FindGameObjectWithTag ("BlockButton");
		foreach(Transform child in CFButtons.transform)
		{			
			if(child.name == "ComboButton")
			{
				ComboButtons [comboindex] = child.gameObject;
				comboindex++;
			}
		}

		SliderCheckFire = true;

		SliderCheck = true;
		SliderCheckBlock = true;
		Fire.transform.GetChild (0).gameObject.SetActive (false);
		Block.transform.GetChild (0).gameObject.SetActive (false);

		// Fire and block are hidden at once, while the combo buttons stay up for 0.2 s before all
		// are switched off.
		yield return new WaitForSeconds (0.2f);
		foreach (GameObject btn in ComboButtons) {
			btn.SetActive (false);
		}

		GameConstants.comboSeqNo = 0;

        // Bands of five map levels set the player 2 refill rate. Level 7 falls in 6–10 and gets 5,
        // any level of 5 or less gets 2, and levels above 50 keep the previous value.
        if (GameConstants.MapLevelNo <= 5)
        {
            GameConstants.PlayerStamina2 = 2f;
        }
        if (GameConstants.MapLevelNo <= 10 && GameConstants.MapLevelNo > 5)
        {
            GameConstants.PlayerStamina2 = 5f;
        }
        if (GameConstants.MapLevelNo <= 15 && GameConstants.MapLevelNo > 10)
        {
            GameConstants.PlayerStamina2 = 10f;
        }
        if (GameConstants.MapLevelNo <= 20 && GameConstants.MapLevelNo > 15)
        {
            GameConstants.PlayerStamina2 = 15f;
        }
        if (GameConstants.MapLevelNo <= 25 && GameConstants.MapLevelNo > 20)
        {
            GameConstants.PlayerStamina2 = 20f;
        }
        if (GameConstants.MapLevelNo <= 30 && GameConstants.MapLevelNo > 25)
        {
            GameConstants.PlayerStamina2 = 25f;
        }
        if (GameConstants.MapLevelNo <= 35 && GameConstants.MapLevelNo > 30)
        {
            GameConstants.PlayerStamina2 = 30f;
        }
        if (GameConstants.MapLevelNo <= 40 && GameConstants.MapLevelNo > 35)
        {
            GameConstants.PlayerStamina2 = 35f;
        }
        if (GameConstants.MapLevelNo <= 45 && GameConstants.MapLevelNo > 40)
        {
            GameConstants.PlayerStamina2 = 40f;
        }
        if (GameConstants.MapLevelNo <= 50 && GameConstants.MapLevelNo > 45)
        {
            GameConstants.PlayerStamina2 = 45f;
        }

        FirsttimeCombo ();
	}

	/// <summary>
	/// Shows the icon of the first non-empty slot from comboSeqNo on. It advances comboSeqNo past
	/// each slot holding 0 and calls itself again.
	/// </summary>
	void FirsttimeCombo()
	{
		if (GameConstants.getunlockComboSelect (GameConstants.comboSeqNo) != 0)
        {
            DefaultBattleGUI.Share.player1GUI.gaugeMeter2.transform.parent.GetComponent<Image> ().sprite = ComboButtons [GameConstants.getunlockComboSelect (GameConstants.comboSeqNo) - 1].transform.GetChild (0).GetComponent<Image> ().sprite;
        }

        else
        {
			GameConstants.comboSeqNo += 1;
            FirsttimeCombo ();
		}
	}

	void Update () 
	{

		CurrentGauge = (UFE.config.player1Character.currentGaugePoints/ UFE.config.player1Character.maxGaugePoints);
		CurrentGauge2 = (UFE.config.player2Character.currentGaugePoints/ UFE.config.player2Character.maxGaugePoints);

		// Player 1 refills at PlayerStamina points per second until the ratio is exactly 1.
		if (CurrentGauge != 1)
		{
			UFE.config.player1Character.currentGaugePoints = UFE.config.player1Character.currentGaugePoints + GameConstants.PlayerStamina * Time.deltaTime;
		}

        if (CurrentGauge2 != 1)
        {
            // Player 2's refill also scales with the map level: at level 7 with PlayerStamina2 of
            // 5, it gains 35 points per second.
            UFE.config.player2Character.currentGaugePoints = UFE.config.player2Character.currentGaugePoints + GameConstants.PlayerStamina2 * Time.deltaTime * GameConstants.MapLevelNo;
        }

		// Block needs any gauge at all. The combo needs half and fire needs 95 percent, and each
		// is checked separately below.
		if (CurrentGauge > 0)
		{
			if (SliderCheckBlock)
			{

                // On map levels 1 to 3, the block button waits for the tutorial to allow it.
                if (GameConstants.MapLevelNo == 1 || GameConstants.MapLevelNo == 2 || GameConstants.MapLevelNo == 3)
				{
					if (TutorialManagerNew.Share.BlockEnable) 
					{
						BlockButtonEnable ();
						SliderCheckBlock = false;
						ButtonCheckBlock = true;
					}
				}


                // Outside levels 1 to 3, or when getCurrentPlayer() - 26 is not 1, or in Knockout
                // and Rank modes, block is enabled without the tutorial gate.
                if ((GameConstants.MapLevelNo != 1 && GameConstants.MapLevelNo != 2 && GameConstants.MapLevelNo != 3) || (GameConstants.getCurrentPlayer() - 26 != 1 || UFE.gameMode == GameMode.KnockoutMode || UFE.gameMode == GameMode.RankMode))
                {
                    BlockButtonEnable();
                    SliderCheckBlock = false;
                    ButtonCheckBlock = true;
                }
            }
		} 
		else 
		{
			if (ButtonCheckBlock)
			{
				StartCoroutine ("BlockButtonDisable");
				ButtonCheckBlock = false;
			}
		}

		// When getCurrentPlayer() - 26 is 1, the combo stays off on map levels 1 and 3 unless the
		// mode is Knockout, Rank or MultiEnimies. In every other case, half a gauge is enough.
		if (CurrentGauge >= 0.5f && ((GameConstants.getCurrentPlayer()-26 == 1 && GameConstants.MapLevelNo != 1 && GameConstants.MapLevelNo != 3) || (GameConstants.getCurrentPlayer()-26 != 1)) || (CurrentGauge >= 0.5f && (UFE.gameMode == GameMode.KnockoutMode || UFE.gameMode == GameMode.RankMode || UFE.gameMode == GameMode.MultiEnimies))) 
		{
			if (SliderCheck) 
			{
				Combo ();
				SliderCheck = false;

				ButtonCheck = true;
				Debug.Log ("if running ......");
			} 
		} 
		else 
		{
			// Once the gauge drops below half after a combo was shown, DisableCombo hides it and
			// moves on to the next slot.
			if (ButtonCheck) 
			{
				StartCoroutine ("DisableCombo");
				ButtonCheck = false;
				Debug.Log ("else running ......");
			}
		}


        // Fire uses the same latch at 0.95. It is held back on map levels 1 and 2 when
        // getCurrentPlayer() - 26 is 1, except in Knockout, Rank and MultiEnimies.
        if (CurrentGauge >= 0.95f && ((GameConstants.getCurrentPlayer() - 26 == 1 && GameConstants.MapLevelNo > 2) || GameConstants.getCurrentPlayer() - 26 != 1) || (CurrentGauge >= 0.95f && (UFE.gameMode == GameMode.KnockoutMode || UFE.gameMode == GameMode.RankMode || UFE.gameMode == GameMode.MultiEnimies)))
        {
			if (SliderCheckFire)
			{
				FireButtonEnable ();
				SliderCheckFire = false;
				ButtonCheckFire = true;
			}
		} 
		else 
		{
			if (ButtonCheckFire)
			{
				StartCoroutine ("FireButtonDisable");
				ButtonCheckFire = false;
			}
		}
	}

	/// <summary>
	/// Values above 2 wrap to slot 0, and a slot holding 0 is skipped by advancing and recursing.
	/// With slots holding 0, 4, 2 and comboSeqNo at 0, it shows ComboButtons[3] after one step.
	/// </summary>
	public void Combo()
	{
        if (GameConstants.comboSeqNo > 2)
        {
            GameConstants.comboSeqNo = 0;
        }

        if (GameConstants.getunlockComboSelect(GameConstants.comboSeqNo) != 0)
        {
            ComboButtons[GameConstants.getunlockComboSelect(GameConstants.comboSeqNo) - 1].SetActive(true);
            DefaultBattleGUI.Share.player1GUI.gaugeMeter2.transform.parent.GetComponent<Image>().sprite = ComboButtons[GameConstants.getunlockComboSelect(GameConstants.comboSeqNo) - 1].transform.GetChild(0).GetComponent<Image>().sprite;
        }
        else
        {
            GameConstants.comboSeqNo += 1;
            Combo();
        }
	}

	public void FireButtonEnable()
	{
		Fire.transform.GetChild (0).gameObject.SetActive (true);
	}

	public void BlockButtonEnable()
	{
		Block.transform.GetChild (0).gameObject.SetActive (true);
	}

	/// <summary>
	/// Hides the combo that was shown, re-arms the combo latch and advances comboSeqNo. The value
	/// can reach 3 here and is wrapped by the next Combo call.
	/// </summary>
	IEnumerator DisableCombo()
	{
		yield return new WaitForSeconds (0);
        ComboSlider.value = 0;

        ComboButtons [GameConstants.getunlockComboSelect (GameConstants.comboSeqNo) - 1].SetActive (false);
		SliderCheck = true;
		GameConstants.comboSeqNo += 1;
		LocalCombovar = GameConstants.comboSeqNo;
		ComboBaseAssign ();
	}
		
	/// <summary>
	/// Puts the next non-empty slot's icon on the gauge frame ahead of time, using Combo's wrap and
	/// skip rules on LocalCombovar.
	/// </summary>
	void ComboBaseAssign()
	{
		if (LocalCombovar > 2) {
			LocalCombovar = 0;
		}

		if (GameConstants.getunlockComboSelect (LocalCombovar) != 0) {
			DefaultBattleGUI.Share.player1GUI.gaugeMeter2.transform.parent.GetComponent<Image> ().sprite = ComboButtons [GameConstants.getunlockComboSelect (LocalCombovar) - 1].transform.GetChild (0).GetComponent<Image> ().sprite;
		} else {
			LocalCombovar += 1;
			ComboBaseAssign ();
		}
	}

	/// <summary>
	/// Re-arming SliderCheckFire lets Update enable the button again on the next full gauge.
	/// </summary>
	IEnumerator FireButtonDisable()
	{
		yield return new WaitForSeconds (0);

        Fire.transform.GetChild(0).gameObject.SetActive (false);
		SliderCheckFire = true;
	}

	IEnumerator BlockButtonDisable()
	{
		yield return new WaitForSeconds (0);

        Block.transform.GetChild (0).gameObject.SetActive (false);
		SliderCheckBlock = true;
	}

	void FixedUpdate () 
	{
    }
}
