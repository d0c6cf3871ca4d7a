/*
 * One slot in the selection carousel, each holding a car and a character. When the glide control
 * settles on this slot, OnTriggerStay makes it the current selection. It shows the price and
 * stats, plays the pulse animation, shows either the models or the locked shadow, and reports the
 * slot id to GlideEvent and SelectEvent. Update then reacts to the shared SelectEvent flags. In
 * the garage it opens a buy tip for a locked car. Elsewhere it offers a purchase, or it starts the
 * game: in map-select mode it plays characterAni[3] and then loads, and otherwise it saves the
 * choice, plays characterAni[2] and opens level select. SureBuy finishes a purchase once the tip
 * has been confirmed.
 */
using UnityEngine;

public class SelectPlayerFrame : MonoBehaviour
{
	public float curMaxSpeedValue = 20f;
	public float curAccelerationValue = 10f;
	public float curCarArmorValue = 10f;
	public float maxMaxSpeedValue = 60f;
	public float maxAccelerationValue = 10f;
	public float maxCarArmorValue = 10f;
	public int playerId;
	public bool isLock;
	public GameObject playerName;
	public int priceMoeny;
	public SelectPlayerInit init;
	public GameObject curFrame;
	public GameObject changeFrame;
	public GameObject subCarShaow;
	public GameObject carModel;
	public GameObject characterModel;
	public string[] characterAni;
	public GameObject characterFoot;
	public GameObject characterShadow;
	public float	   shadowY;
	private Vector3    ShadowPos;
	private float	   rendPlayAniTime;
	private int		   randPlayAniId;
	private bool 	   isPlayAni = true;
	private bool	   isCarRotate = true;
	private bool	   isPlayWinAni = false;
	private bool	   isCarRightRot = false;
	private bool	   isCarLeftRot = false;
	private bool	   isInGaming = false;
	private GameObject selectGlide;
	public GlideEvent ge;
	public SelectEvent se;
	public SelectItemAni sia;
	public SpriteText st;
	private float bossTime = 0;
	
	void Start ()
	{
		// The name starts transparent, and OnTriggerStay raises its alpha to 1 when the slot is
		// selected.
		playerName.renderer.material.color = new Color(0.5f,
														0.5f,
														0.5f,
														0.0f);
		carModel.SetActiveRecursively(false);
		characterModel.SetActiveRecursively(false);
		subCarShaow.SetActiveRecursively(false);
		characterModel.animation.playAutomatically = false;
	}
	
	void Update()
	{
		if (UISkip.lastScene == "CarGarage")
		{
			// The locked shadow is visible only on the selected, locked slot, so only that slot
			// handles purchases here.
			if (subCarShaow.active == true)
			{
				if (se.isBuyPlayer)
				{
					if (isLock)
					{
						// 1000 coins are assumed when there is no profile.
						int curMony = 1000;
						if (StaticInfo.Profile != null)
						{
							curMony = StaticInfo.Profile.Coins;
						}

						bool isOpen = true;
						// Ids below 3 can be bought. Higher ids get the tip with only a close
						// action.
						if (playerId < 3)
							isOpen = true;
						else
							isOpen = false;
						se.CreateBuyTip(curMony,
										priceMoeny,
										isOpen,
										playerId);
						se.isBuyPlayer = false;
					}
					else
					{
						se.isBuyPlayer = false;
					}
				}
				SureBuy();
			}
			else
			{
				carModel.transform.Rotate(0,0,0.2f);
				UpdateStatues();
			}
		}
		else
		{
			// Slots with neither the character model nor the locked shadow shown do nothing this
			// frame.
			if (characterModel.active == false && subCarShaow.active == false)
				return;			
			UpdateStatues();
			SureBuy();
			if (isInGaming == false)
			{
				if (se.isInGame)
				{
					if (isLock)
					{	
						int curMony = 1000;
						if (StaticInfo.Profile != null)
						{
							curMony = StaticInfo.Profile.Coins;
						}
						bool isOpen = true;
						if (playerId < 3)
							isOpen = true;
						else
							isOpen = false;
						se.CreateBuyTip(curMony,
										priceMoeny,
										isOpen,
										playerId);
						se.isInGame = false;
						isInGaming = false;
					}
					else if (CoverEvent.modelType == ModelType.SelectMapModel)
					{
						characterModel.animation.Play(characterAni[3]);
						randPlayAniId = 2;
						isInGaming = true;
						se.isInGame = false;
						se.isEffective = false;
					}	
					else
					{
						// The choice is saved to the profile and to the statics before the win
						// clip starts. isPlayWinAni then makes UpdateStatues open level select
						// once the clip ends.
						if (StaticInfo.Profile != null)
						{
							StaticInfo.Profile.curPlayerId = playerId;
						}
						FileOperation.SaveProfile();
						SelectLevelInit.lastPlayerId = playerId;
						SelectPlayerInit.curPlayerCar = playerId;
						SelectPlayerInit.curSelectStrengthenCar = playerId;
						if (isPlayWinAni == false)
						{
							// The clip is forced to play once, so IsPlaying becomes false and the
							// screen change in UpdateStatues can happen.
							if (characterModel.animation.GetClip(characterAni[2]).wrapMode != WrapMode.Once)
							{
								characterModel.animation.GetClip(characterAni[2]).wrapMode = WrapMode.Once;
							}	
							characterModel.animation.Play(characterAni[2]);
						}
						init.BeginGameAbilityDiTuMove();
						isPlayWinAni = true;
						se.isEffective = false;
					}
				}
				carModel.transform.Rotate(0,0,0.2f);
			}
			// While characterAni[3] plays, the car turns to its fixed heading and the shadow
			// follows the foot. When the clip ends, the screen is swapped for LoadingPrefabs and
			// the music object is destroyed.
			if (isInGaming)
			{
				init.BeginGameAbilityDiTuMove();
				if (characterModel.animation.IsPlaying(characterAni[3]) == false)
				{	
					SelectPlayerInit.curPlayerCar = playerId;
					
					if (StaticInfo.Profile != null)
					{	
						if (CoverEvent.modelType == 1)
						{
							LeavePrefabs curPf = GameObject.Find("LeavePrefabs").GetComponent<LeavePrefabs>();
							Destroy(curPf.curPrefabs);
							GameObject go = (GameObject)Instantiate(Resources.Load("UI/Prefabs/LoadingPrefabs"));
							go.name = "LoadingPrefabs";
							curPf.curPrefabs = go;
							Destroy(GameObject.Find("AudioControlUI"));
						}
						else
						{
							LeavePrefabs curPf = GameObject.Find("LeavePrefabs").GetComponent<LeavePrefabs>();
							Destroy(curPf.curPrefabs);
							GameObject go = (GameObject)Instantiate(Resources.Load("UI/Prefabs/LoadingPrefabs"));
							go.name = "LoadingPrefabs";
							curPf.curPrefabs = go;
							Destroy(GameObject.Find("AudioControlUI"));
						}
					}
					else
					{
						LeavePrefabs curPf = GameObject.Find("LeavePrefabs").GetComponent<LeavePrefabs>();
						Destroy(curPf.curPrefabs);
						GameObject go = (GameObject)Instantiate(Resources.Load("UI/Prefabs/LoadingPrefabs"));
						go.name = "LoadingPrefabs";
						curPf.curPrefabs = go;
						Destroy(GameObject.Find("AudioControlUI"));
					}
				}
				CarCorrectDir();
				CharacterShadowCorrect();
			}
		}
	}
	
	void UpdateStatues()
	{
		if (isPlayWinAni)
		{
			// This clip is not watched with IsPlaying. A 4-second timer triggers the screen change
			// instead.
			if (characterAni[2] == "ACT_LaoBan_Win")
			{
				bossTime += Time.deltaTime;
				if (bossTime >= 4)
				{
					isPlayWinAni = false;
					LeavePrefabs curPf = GameObject.Find("LeavePrefabs").GetComponent<LeavePrefabs>();
					Destroy(curPf.curPrefabs);
					GameObject go = (GameObject)Instantiate(curPf.selectLevelPrefabs);
					go.name = "SelectLevelPrefabs";
					curPf.curPrefabs = go;
					curPf.UIFixer(go);
				}
			}
			else if (characterModel.animation.IsPlaying(characterAni[2]) == false)
			{
				isPlayWinAni = false;
				LeavePrefabs curPf = GameObject.Find("LeavePrefabs").GetComponent<LeavePrefabs>();
				Destroy(curPf.curPrefabs);
				GameObject go = (GameObject)Instantiate(curPf.selectLevelPrefabs);
				go.name = "SelectLevelPrefabs";
				curPf.curPrefabs = go;
				curPf.UIFixer(go);
			}
		}
		else
		{		
			// Idle cycle: characterAni[0] plays for 5 seconds, then characterAni[1] plays once,
			// then the cycle returns to 0 with the timer reset. isPlayAni makes sure
			// characterAni[1] is started only once per cycle.
			rendPlayAniTime += Time.deltaTime;
			//ani0
			if (randPlayAniId == 0)
			{
				if (characterModel.animation.IsPlaying(characterAni[0]) == false)
					characterModel.animation.Play(characterAni[0]);
				if (rendPlayAniTime >= 5.0f)
				{
					isPlayAni = true;
					rendPlayAniTime = 0;
					randPlayAniId = 1;
				}
			}
			//ani1
			else if (randPlayAniId == 1)
			{
				if (isPlayAni && characterModel.animation.IsPlaying(characterAni[1]) == false)
				{	
					characterModel.animation.Play(characterAni[1]);
					isPlayAni = false;
				}
				if (characterModel.animation.IsPlaying(characterAni[1]) == false)
				{
					isPlayAni = true;
					rendPlayAniTime = 0;
					randPlayAniId = 0;
				}
			}
		}
	}
	
	void SureBuy()
	{
		// With a profile, coins are deducted only if Coins > price. For example, 500 coins and a
		// price of 300 leave 200. Otherwise nothing is bought, but the flag is still cleared.
		// Without a profile the purchase always succeeds for free.
		if (se.isSureBuy)
		{	
			if (StaticInfo.Profile != null)
			{
				if (StaticInfo.Profile.Coins > priceMoeny)
				{
					StaticInfo.Profile.Coins -= priceMoeny;
					BuySucceed();
				}
			}
			else
			{
				BuySucceed();
			}
			se.isSureBuy = false;
		}
	}
	
	void CharacterShadowCorrect()
	{
		ShadowPos = characterFoot.transform.position;
		ShadowPos.y = shadowY;
		characterShadow.transform.position = ShadowPos;
	}
	
	/// <summary>
	/// The first call picks a direction by comparing the y angle with 220. The car then turns 5
	/// degrees per frame until y passes 220, and is then snapped to Euler(270, 220, 0). curRot is
	/// read before the Rotate call, so the snap happens one frame after the crossing.
	/// </summary>
	void CarCorrectDir()
	{
		Vector3 curRot = carModel.transform.localEulerAngles;
		if (isCarRotate == true)
		{
			if (curRot.y < 220)
			{
				isCarRightRot = true;
				isCarRotate = false;
			}
			else
			{
				isCarLeftRot = true;
				isCarRotate = false;
			}
		}
		if (isCarRightRot == true)
		{
			carModel.transform.Rotate(0,0,5.0f);
			if (curRot.y > 220.0f)
			{
				carModel.transform.rotation = Quaternion.Euler(270.0f,220.0f,0);
				isCarRightRot = false;
			}
		}
		if (isCarLeftRot == true)
		{
			carModel.transform.Rotate(0,0,-5.0f);
			if (curRot.y < 220.0f)
			{
				carModel.transform.rotation = Quaternion.Euler(270.0f,220.0f,0);
				isCarLeftRot = false;
			}
		}
	}
	
	/// <summary>
	/// Unlocks the slot both locally and in the static isLock array, and persists it through
	/// ResetSaveLock. It refreshes the money display and copies changeFrame's button setup onto
	/// curFrame. Clearing isBuyLock stops EZUse from raising isBuyPlayer for this car.
	/// </summary>
	private void BuySucceed()
	{
		subCarShaow.SetActiveRecursively(false);
		characterModel.SetActiveRecursively(true);
		carModel.SetActiveRecursively(true);
		isLock = false;
		SelectPlayerInit.isLock[playerId] = false;
		SelectPlayerInit spi = GameObject.Find("SelectPlayerInit").GetComponent<SelectPlayerInit>();
		spi.ResetSaveLock();
		spi.UpdateMoneyFont();
		isLock = false;
		if (spi.GetCurCarShadow() != null)
		{	
			spi.GetCurCarShadow().SetActiveRecursively(true);
		}
		UIButton curButton = curFrame.GetComponent<UIButton>();
		UIButton chnButton = changeFrame.GetComponent<UIButton>();
		curButton.Copy(chnButton);
		se.isBuyLock = false;
	}
	
	void OnTriggerEnter(Collider other)
	{
		
	}
	
	void OnTriggerStay(Collider other)
	{
		// This block acts once per settle, because it sets ge.isFixed to false.
		if (ge.isFixed)
		{
			st.Text = priceMoeny.ToString();
			characterModel.animation.Play(characterAni[0]);
			isPlayAni = true;
			rendPlayAniTime = 0;
			randPlayAniId = 0;
			sia.ResetPBValue();
			sia.SetMaxSpeed1Value(curMaxSpeedValue, maxMaxSpeedValue);
			sia.SetAcceleration1Value(curAccelerationValue, maxAccelerationValue);
			sia.SetCarArmor1Value(curCarArmorValue, maxCarArmorValue);
			init.ResetPlayerNameAplha();
			playerName.renderer.material.color = new Color(0.5f,
															0.5f,
															0.5f,
															1.0f);
			init.ResetPlayerModel();
			if (isLock)
				subCarShaow.SetActiveRecursively(true);
			else
			{
				carModel.transform.rotation = Quaternion.Euler(270.0f,180.0f,0);
				characterModel.SetActiveRecursively(true);
				carModel.SetActiveRecursively(true);
			}
			if (init.GetCurCarShadow() != null)
			{
				if (isLock)
				{
					init.GetCurCarShadow().SetActiveRecursively(false);
				}
				else
				{
					init.GetCurCarShadow().SetActiveRecursively(true);
				}
			}
			animation.Play("PlayerFrame");
			// The glide ids are one less than playerId: for example, playerId 3 gives 2.
			ge.autoMoveId = playerId - 1;
			ge.lastAutoMoveId = playerId - 1;
			ge.isFixed = false;
			se.isBuyLock = isLock;
			SelectPlayerInit.curSelectStrengthenCar = playerId;
		}
	}
	
	void OnTriggerExit(Collider other)
	{
		// The scale is reset to 1 so that the slot is not left at whatever scale the pulse
		// animation was stopped at.
		animation.Stop("PlayerFrame");
		transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
	}
}
