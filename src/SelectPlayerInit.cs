/*
 * Builds the character-select carousel when the scene starts. For each of playerCount characters
 * it instantiates a frame (the locked or unlocked prefab), a head icon, a name label, a character
 * model with copied animation clips, a car model and an attribute panel, then hands all of them to
 * that frame's SelectPlayerFrame component. Lock state lives in the static isLock array, which
 * InitLock loads from StaticInfo.Profile and ResetSaveLock writes back. Start must run InitLock
 * before Init, because Init picks each frame prefab from isLock. Other components call the reset,
 * money and shadow helpers, and can check isInitFinish.
 */
using UnityEngine;

public class SelectPlayerInit : MonoBehaviour {
	
	public GameObject selectPlayerParent;
	public GameObject guideTip;   
	GameObject curGuideTip; 
	public GlideEvent ge;
	public SelectEvent se;
	public SelectItemAni sia;
	public SpriteText st;
	public SpriteText moneyTextFont;
	public GameObject abilityDiTu;
	public GameObject parent;
	public GameObject[] playerHeads;
	public GameObject[] playerNames;
	public GameObject[] cars;
	public GameObject carSubShadow;
	public GameObject[] characters;
	public GameObject characterShadow;
	public GameObject playerFrame0;
	public GameObject playerFrame1;
	/// <summary>
	/// One entry per character, filled in index order by Init; the reset helpers skip any null
	/// entry.
	/// </summary>
	SelectPlayerFrame[] selectPlayerFrame;
	/// <summary>
	/// Index of the character selected to race. Start centres the carousel on curSelectStrengthenCar,
	/// the character last shown there.
	/// </summary>
	public static int curPlayerCar = 1;
	public static int curSelectStrengthenCar = 1;
	/// <summary>
	/// Every per-character array here and in the Inspector (heads, names, cars, characters, prices,
	/// labels, isLock) is indexed 0 to playerCount-1 and must hold at least this many entries, or
	/// Init throws IndexOutOfRangeException.
	/// </summary>
	public static int playerCount = 7;
	GameObject curCarShadow;
	public bool isInitFinish;
	
	/// <summary>
	/// Purchase price per character index, copied into each frame's priceMoeny.
	/// </summary>
	private int[] buyCharacterMoney = new int[] { 97000, 0, 50000, 100000, 100000, 100000, 100000};
	/// <summary>
	/// Attribute label per character index, written to both text children of that character's car
	/// panel.
	/// </summary>
	private string[] characterAttributeStr = new string[] { "自动吸金", "", "无视障碍", "三段跳跃", "撞飞建筑", "双倍金钱", "遥控UFO" };
	/// <summary>
	/// Static, so lock state persists for the lifetime of the app; true means locked. InitLock
	/// overwrites only indices 0 and 2 from the profile, and the other indices keep these values.
	/// </summary>
	public static bool[] isLock = new bool[]{true,false,true,true,true,true,true};
	
	/// <summary>
	/// Clip names that AddCharacterAni copies from this object's own Animation component; indices 3
	/// to 6 all reuse the same four names.
	/// </summary>
	private string[] MiShuAni = new string[] { "ACT_MiShu_Standby", "ACT_MiShu_Stand", "ACT_MiShu_Win", "ACT_MiShu_Start"};
	private string[] JackyAni = new string[] { "ACT_NanZi_Standby", "ACT_NanZi_Stand", "ACT_NanZi_Win", "ACT_NanZi_Start"};
	private string[] EmilyAni = new string[] { "ACT_LaoBan_Standby", "ACT_LaoBan_Stand", "ACT_LaoBan_Win", "ACT_LaoBan_Start"};
	private string[] XenaAni = new string[] { "ACT_NanZi_Standby", "ACT_NanZi_Stand", "ACT_NanZi_Win", "ACT_NanZi_Start"};
	private string[] WendyAni = new string[] { "ACT_NanZi_Standby", "ACT_NanZi_Stand", "ACT_NanZi_Win", "ACT_NanZi_Start"};
	private string[] VincentAni = new string[] { "ACT_NanZi_Standby", "ACT_NanZi_Stand", "ACT_NanZi_Win", "ACT_NanZi_Start"};
	private string[] FredAni = new string[] { "ACT_NanZi_Standby", "ACT_NanZi_Stand", "ACT_NanZi_Win", "ACT_NanZi_Start"};
	
	void Start () {
	
		curCarShadow = GameObject.Find("CarShadow");
		InitLock();
				
		// Sized before Init, which fills one slot per character.
		selectPlayerFrame = new SelectPlayerFrame[playerCount];
		
		// Frame i ends up at x = 12 - 12*c + (-24 + 12*i) = 12*(i - c - 1), where c is
		// curSelectStrengthenCar; with c = 1 the parent sits at x = 0, frame 1 at -12 and frame 2
		// at 0.
		parent.transform.position = new Vector3(12+curSelectStrengthenCar*-12,-14f,0);
		Init();
		
		UpdateMoneyFont();
		
		// Runs after Init, so any asset not referenced by the newly built objects can be released.
		Resources.UnloadUnusedAssets();
	}
	
	void Init(){
		// Both objects are looked up by name and must exist in the scene; every name label and
		// every model is parented under them, so all models share one spot and start hidden.
		GameObject selectAbilityUI = GameObject.Find("Select_AbilityDiTu");
		GameObject selectDepositModel = GameObject.Find("Select_DepositModel"); 
		
		for(int i=0; i<playerCount; i++){
			GameObject playerFrameObj = null;
			// Locked characters get the playerFrame1 prefab; playerFrame0 is also handed to every
			// frame as changeFrame.
			if(isLock[i]){
				playerFrameObj = (GameObject)Object.Instantiate(playerFrame1);
			}else{
				playerFrameObj = (GameObject)Object.Instantiate(playerFrame0);
			}
			playerFrameObj.name = "playerFrame"+i;						
			// Frames sit 12 units apart, starting 24 units left of the parent and 2 units nearer
			// on z.
			playerFrameObj.transform.position = parent.transform.position + new Vector3(-24+i*12,0,-2);
			playerFrameObj.transform.parent = parent.transform;
		
			GameObject head = (GameObject)Object.Instantiate(playerHeads[i]);
			// PlayerHeadsPos supplies a per-character offset inside the frame.
			head.transform.position = playerFrameObj.transform.position + PlayerHeadsPos(i);
			head.transform.parent = playerFrameObj.transform;
			
			GameObject selectPlayerName = (GameObject)Object.Instantiate(playerNames[i]);
			selectPlayerName.transform.position = selectAbilityUI.transform.position + new Vector3(0,8.7f,-5);
			selectPlayerName.transform.parent = selectAbilityUI.transform; 
			selectPlayerFrame[i] = playerFrameObj.GetComponent<SelectPlayerFrame>();

			GameObject characterModel = (GameObject)Object.Instantiate(characters[i]);
			characterModel.transform.localRotation = Quaternion.Euler(0,180,0);
			characterModel.transform.position = new Vector3(0,-8,12);
			characterModel.transform.parent = selectDepositModel.transform;
			// These lookups need the rig's footsteps bone and a child named Shadow in every
			// character prefab.
			GameObject characterFoot = GetCharacterFoot(characterModel, i);
			GameObject characterShadowObj = GetCharacterShadow(characterModel);
			// The shadow copy follows the model's Shadow child, and shadowY records that child's
			// world height at build time.
			GameObject shadow = (GameObject)Object.Instantiate(this.characterShadow);
			shadow.transform.position = characterShadowObj.transform.position;
			shadow.transform.parent = characterShadowObj.transform;
			
			
			GameObject carModel = (GameObject)Object.Instantiate(cars[i]);
			carModel.transform.localRotation = Quaternion.Euler(-90,180,0);
			carModel.transform.parent = selectDepositModel.transform;
			
			//subCarShadow
			GameObject subCarShadow = (GameObject)Object.Instantiate(carSubShadow);	
			subCarShadow.transform.parent = selectDepositModel.transform;
			// The car panel prefab must have children named Font and Font2; both get the same
			// label.
			SpriteText Font = subCarShadow.transform.FindChild("Font").GetComponent<SpriteText>();
		    Font.Text = characterAttributeStr[i];
			SpriteText Font2 = subCarShadow.transform.FindChild("Font2").GetComponent<SpriteText>();
		    Font2.Text = characterAttributeStr[i];
			
			selectPlayerFrame[i].curFrame = playerFrameObj; 
			selectPlayerFrame[i].changeFrame = playerFrame0;
			selectPlayerFrame[i].subCarShaow = subCarShadow;
			selectPlayerFrame[i].carModel = carModel;
			selectPlayerFrame[i].priceMoeny = buyCharacterMoney[i];
			selectPlayerFrame[i].playerName = selectPlayerName;
			selectPlayerFrame[i].init = this;
			selectPlayerFrame[i].playerId = i;
			selectPlayerFrame[i].characterShadow = shadow;
			selectPlayerFrame[i].shadowY = characterShadowObj.transform.position.y;
			selectPlayerFrame[i].characterFoot  = characterFoot;
			selectPlayerFrame[i].isLock = isLock[i];
			selectPlayerFrame[i].ge = ge;
			selectPlayerFrame[i].se = se;
			selectPlayerFrame[i].sia = sia;
			selectPlayerFrame[i].st = st;
			
			// Only characters 0 to 2 read stats from the profile, and only when a profile is
			// loaded; the others keep whatever values SelectPlayerFrame starts with.
			if(i==0){
				if(StaticInfo.Profile != null){
					selectPlayerFrame[i].curMaxSpeedValue = StaticInfo.Profile.Speed_Lady;
					selectPlayerFrame[i].curAccelerationValue = StaticInfo.Profile.SprayDistance_Lady;
					selectPlayerFrame[i].curCarArmorValue = StaticInfo.Profile.MaxHP_Lady;
				}
				characterModel = AddCharacterAni(characterModel, MiShuAni);
				selectPlayerFrame[i].characterAni = MiShuAni;
			}else if(i==1){
				if(StaticInfo.Profile != null){
					selectPlayerFrame[i].curMaxSpeedValue = StaticInfo.Profile.Speed_Yellow;
					selectPlayerFrame[i].curAccelerationValue = StaticInfo.Profile.SprayDistance_Yellow;
					selectPlayerFrame[i].curCarArmorValue = StaticInfo.Profile.MaxHP_Yellow;
				}
				characterModel = AddCharacterAni(characterModel, JackyAni);	
				selectPlayerFrame[i].characterAni = JackyAni;
			}else if(i==2){
				if(StaticInfo.Profile != null){
					selectPlayerFrame[i].curMaxSpeedValue = StaticInfo.Profile.Speed_Boss;
					selectPlayerFrame[i].curAccelerationValue = StaticInfo.Profile.SprayDistance_Boss;
					selectPlayerFrame[i].curCarArmorValue = StaticInfo.Profile.MaxHP_Boss;
				}
				characterModel = AddCharacterAni(characterModel,EmilyAni);
				selectPlayerFrame[i].characterAni = EmilyAni;
			}else if(i==3){
				characterModel = AddCharacterAni(characterModel,XenaAni);
				selectPlayerFrame[i].characterAni = XenaAni;
			}else if(i==4){
				characterModel = AddCharacterAni(characterModel,WendyAni);
				selectPlayerFrame[i].characterAni = WendyAni;
			}else if(i==5){
				characterModel = AddCharacterAni(characterModel,VincentAni);
				selectPlayerFrame[i].characterAni = VincentAni;
			}else if(i==6){
				characterModel = AddCharacterAni(characterModel,FredAni);
				selectPlayerFrame[i].characterAni = FredAni;
			}
			
			selectPlayerFrame[i].characterModel = characterModel;
			// Everything starts hidden; ResetPlayerModel hides the same three objects again later.
			characterModel.SetActiveRecursively(false);
			carModel.SetActiveRecursively(false);
			subCarShadow.SetActiveRecursively(false);
		}
		// Set only after every frame has been built.
		isInitFinish = true;
	}
	
	/// <summary>
	/// Indices 0 and 2 use a rig rooted at Bip001, the rest use Bip01; an id outside 0 to 6 returns
	/// null. If a bone is missing, FindChild returns null and the .gameObject access throws.
	/// </summary>
	GameObject GetCharacterFoot(GameObject characterObj, int id){
		GameObject characterFoot = null;
		if(id==0){
		     characterFoot = characterObj.transform.FindChild("Bip001").FindChild("Bip001 Footsteps").gameObject;
		}else if(id==1){
			 characterFoot = characterObj.transform.FindChild("Bip01").FindChild("Bip01 Footsteps").gameObject;
		}else if(id==2){
		     characterFoot = characterObj.transform.FindChild("Bip001").FindChild("Bip001 Footsteps").gameObject;
		}else if(id==3){
			 characterFoot = characterObj.transform.FindChild("Bip01").FindChild("Bip01 Footsteps").gameObject;
		}else if(id==4){
			 characterFoot = characterObj.transform.FindChild("Bip01").FindChild("Bip01 Footsteps").gameObject;
		}else if(id==5){
			 characterFoot = characterObj.transform.FindChild("Bip01").FindChild("Bip01 Footsteps").gameObject;
		}else if(id==6){
			 characterFoot = characterObj.transform.FindChild("Bip01").FindChild("Bip01 Footsteps").gameObject;
		}
		return characterFoot;
	}
	
	GameObject GetCharacterShadow(GameObject characterObj){
		return characterObj.transform.FindChild("Shadow").gameObject;
	}
	
	/// <summary>
	/// Adds an Animation component if there is none, then registers each named clip, taken from
	/// this object's own Animation, under the same name. The character can therefore only get clips
	/// that this object's Animation holds.
	/// </summary>
	GameObject AddCharacterAni(GameObject character, string[] aniName){
		if(character.animation == null){
			character.AddComponent<Animation>();
		}
		for(int i=0; i<aniName.Length; i++){
			character.animation.AddClip(animation.GetClip(aniName[i]), aniName[i]);
		}
		
		return character;
	}
	
	void CreateGuideTip(){

	}

	// Update is called once per frame
	void Update () {

	}
	
	/// <summary>
	/// Does nothing when no profile is loaded, so the label keeps its previous text.
	/// </summary>
	public void UpdateMoneyFont(){
		if(StaticInfo.Profile != null){
		    moneyTextFont.Text = StaticInfo.Profile.Coins.ToString();
		}
	}
	
	/// <summary>
	/// Sets every name label to grey with alpha 0, hiding all of them.
	/// </summary>
	public void ResetPlayerNameAplha(){
		for(int i=0; i<playerCount; i++){
			if(selectPlayerFrame[i] == null)continue;
			selectPlayerFrame[i].playerName.renderer.material.color = new Color(0.5f,0.5f,0.5f,0);
		}
	}
	
	/// <summary>
	/// Hides the car, character and car panel of every character.
	/// </summary>
	public void ResetPlayerModel(){
		for(int i=0; i<playerCount; i++){
			if(selectPlayerFrame[i] == null)continue;
			selectPlayerFrame[i].carModel.SetActiveRecursively(false);
			selectPlayerFrame[i].characterModel.SetActiveRecursively(false);
			selectPlayerFrame[i].subCarShaow.SetActiveRecursively(false);
		}
	}
		
	/// <summary>
	/// Per-character head offset inside its frame; the z of -1 keeps the head in front of the
	/// frame.
	/// </summary>
	Vector3 PlayerHeadsPos(int id){
		switch(id){
		case 0:
			return new Vector3(0,0.3f,-1);
		case 1:
			return new Vector3(0,0.6f,-1);
		case 2:
			return new Vector3(0,0.2f,-1);
		case 3:
			return new Vector3(-0.4f,0.6f,-1);
		case 4:
			return new Vector3(0,0.3f,-1);
		case 5:
			return new Vector3(0,0.35f,-1);
		case 6:
			return new Vector3(0,0.25f,-1);
		default:
			return new Vector3(0,0,-1);
		}
	}
	
	/// <summary>
	/// Call before Init. Copies HasLadyCar and HasBossCar into indices 0 and 2; the shop clears
	/// these flags on purchase, so true means still locked.
	/// </summary>
	public void InitLock(){
		if(StaticInfo.Profile != null){
		    isLock[0] = StaticInfo.Profile.HasLadyCar;
		    isLock[2] = StaticInfo.Profile.HasBossCar;
		}
	}
	
	/// <summary>
	/// Reverse of InitLock: writes indices 0 and 2 back to the profile and saves it.
	/// </summary>
	public void ResetSaveLock(){
		if(StaticInfo.Profile != null){
			StaticInfo.Profile.HasLadyCar = isLock[0];
			StaticInfo.Profile.HasBossCar = isLock[2];
		    FileOperation.SaveProfile();
		}
	}
	
	/// <summary>
	/// Moves the panel 0.5 units along its own right axis on each call.
	/// </summary>
	public void BeginGameAbilityDiTuMove(){
		abilityDiTu.transform.Translate(Vector3.right * 0.5f);
	}
	
	/// <summary>
	/// Returns the object found by the name CarShadow in Start; this is null before Start runs or
	/// if no such object exists.
	/// </summary>
	public GameObject GetCurCarShadow(){
		return curCarShadow;
	}
}
