/*
 * Shows the in-game tutorial and warning overlays. Each Create method instantiates a prefab,
 * places it at UIParent's position shifted by -2 on z, parents it there and points its button at a
 * private EZ handler by method name. Start picks a warning for certain levels of map 0. Update
 * advances the timed states: the one-shot magnet prompt, the held rocket hint, the five-tap
 * lightning overlay and the speed-up overlay that closes when gEvent reports a swipe. The shop
 * steps chain through their handlers: Shop, then ShopBuy, then ShopReturn.
 */
using UnityEngine;

public class GuideGame : MonoBehaviour {
	public UnityEngine.GameObject guideClickJump;
	public UnityEngine.GameObject guideClickJump2;
	public UnityEngine.GameObject guideSpeedUp;
	public UnityEngine.GameObject guideSpeedUp2;
	public UnityEngine.GameObject guideClickRocket;
	public UnityEngine.GameObject guideClickFly;
	public UnityEngine.GameObject guideClickShop;
	public UnityEngine.GameObject guideClickShopBuy;
	public UnityEngine.GameObject guideClickShopReturn;
	public UnityEngine.GameObject guideMagnetTip;
	public UnityEngine.GameObject guideNitrogenFinger;
	/// <summary>
	/// Its five values are all set to 1 when the nitrogen finger hint appears.
	/// </summary>
	public UIBar bar;
	public UnityEngine.GameObject guideClickDangerous;
	public bool isDangerousTouch;
	//UI的父级
	public UnityEngine.GameObject UIParent;
	/// <summary>
	/// The lightning overlay. While it exists, EZContinuationJump counts taps in clickdown and
	/// Update closes it at 5.
	/// </summary>
	private UnityEngine.GameObject curContinuationJump;
	/// <summary>
	/// Only one tap-to-jump hint exists at a time, because CreateClickJump does nothing while this
	/// is set.
	/// </summary>
	private UnityEngine.GameObject curGuideClickJump;
	private UnityEngine.GameObject curGuideSpeedUp;
	/// <summary>
	/// Shared slot for the rocket, fly, shop, magnet and warning overlays. DestoryGuideFrame and
	/// DestroyAll destroy it.
	/// </summary>
	private UnityEngine.GameObject curGuideFrame;
	//制造火箭引导计时，使停止动画效果自动消耗
	private bool isGuide2CreateRocket;
	/// <summary>
	/// Seconds since the level-1 rocket hint appeared, compared with 2.5 in Update.
	/// </summary>
	private float guide2CreateRocketTime;
	//自动消除时间
	private float autoDestroyTime;
	//购买火箭能的种类ID
	private int shopBuyTypeId;
	public  FingerControl fc;
	/// <summary>
	/// Supplies isSpeedUp and receives clickdown and prop text refreshes.
	/// </summary>
	public GamingEvent gEvent;
	//解除闪电的点击次数
	private int clickdown;
	//磁力强化引导计时
	private float magnetTipTime;
	//点击屏幕进行跳跃说明的序号
	private int jumpTipCount;
	//向前划屏幕进行加速说明的序号
	private int speedUpTipCount;
	private UnityEngine.GameObject curNitrogenFinger;

	private string[] tipLanguage = {"痰气加速","跳跃","跳跃","2断跳跃","疯狂点击","痰气加速","2断痰气加速"};

	/// <summary>
	/// 1 means waiting, 2 means show on the next Update and 3 means already shown. Nothing sets it
	/// back to 1, so the magnet prompt appears at most once per component.
	/// </summary>
	private int magnetTipState = 1;
	/// <summary>
	/// Runs only with a profile, outside map-selection mode and when the selected level index is
	/// not 97. On map 0, level 3 gets the nitrogen warning plus finger hint, and levels 9 and 6 get
	/// danger warnings. Level 2 and all other levels get nothing.
	/// </summary>
	void Start () {
		if (StaticInfo.Profile != null) {
            if (CoverEvent.modelType == ModelType.SelectMapModel)
            {

            }

            else if(StaticInfo.SelectedLevelIndex==97){

			}else if(SelectMapInit.mapTypeId==0 && SelectLevelInit.levelId==3){
				CreateClickDangerous("每次氮气加速消耗一格氮气");
				// Must come after CreateClickDangerous, because the finger is parented to the
				// curGuideFrame that call sets.
				CreateGuideNitrogenFinger();
			}else if(SelectMapInit.mapTypeId==0 && SelectLevelInit.levelId==2){
			}else if(SelectMapInit.mapTypeId==0 && SelectLevelInit.levelId==9){
				CreateClickDangerous(" 外星人入侵地球！！ 小心UFO的第三次攻击");

			}else if(SelectMapInit.mapTypeId==0 && SelectLevelInit.levelId==6){
				CreateClickDangerous("危险！快跑，被龙卷风追上会立刻死亡！！");
				
			}

		}
	}

	void Update () {
		if(StaticInfo.Profile != null){
			// Arms the prompt when isGudie1 and isGudie2 are false, isGudie3 is true and
			// CurrentTime exceeds 20. The state check keeps it from arming twice.
			if(!StaticInfo.Profile.isGudie1 && !StaticInfo.Profile.isGudie2
			   && StaticInfo.Profile.isGudie3 
			   && StaticInfo.CurrentTime>20 && magnetTipState==1
			   ){
				magnetTipState = 2;
			}
		}
			
		if(magnetTipState == 2){
			// CreateMagnetTip pauses the game, and EZMagnetBuyYes or EZMagnetBuyNo resumes it.
			CreateMagnetTip();
			magnetTipState=3;
		}
		
		//火箭引导UI停顿计时
		if(isGuide2CreateRocket  && curGuideFrame!=null){
			guide2CreateRocketTime += Time.deltaTime;
			// Past 2.5 seconds the game is paused and the frame animation is held, so the hint
			// stays still until the rocket button is pressed; this keeps running every frame until
			// EZClickRocket clears the flag and destroys the frame.
			if(guide2CreateRocketTime >= 2.5){
				StaticInfo.IsGamePause = true;
				UnityEngine.GameObject guideFrame = curGuideFrame.transform.FindChild("GuideFrame").gameObject;
				guideFrame.animation.Stop("GuideFrame");
			}
		}
		
		if(curContinuationJump != null){
			// Five taps end the lightning effect. A car still in Slow is restored and set to Walk,
			// the count resets, and time scale and pause are restored.
			if(clickdown>=5){
				if(StaticInfo.Player.GetComponent<CarControl>().CarState==CarControl.Player_Car.Slow){
					StaticInfo.Player.GetComponent<CarControl>().CarVReturn(); 
					StaticInfo.Player.GetComponent<CarControl>().CarState = CarControl.Player_Car.Walk;
				}
				clickdown = 0;
				Destroy(curContinuationJump);
				curContinuationJump = null;
				Time.timeScale = 1;
				StaticInfo.IsGamePause = false;
			}
		}
		
		// The speed-up overlay closes on the first frame in which gEvent reports a speed-up.
		if(curGuideSpeedUp != null && gEvent.isSpeedUp){
			Destroy(curGuideSpeedUp);
			curGuideSpeedUp = null;
			Time.timeScale = 1;
			StaticInfo.IsGamePause = false;
		}
		// The flag is cleared on every frame here, so a swipe made while no overlay exists is not
		// carried over to a later one.
		gEvent.isSpeedUp=false;
	}
	
	//点击屏幕我们跳跃
	public void CreateClickJump(bool NoText){
		// Calls made while a hint is shown are ignored and do not advance jumpTipCount.
		if(curGuideClickJump == null){
			if(!NoText){
				curGuideClickJump = (UnityEngine.GameObject)Instantiate(guideClickJump);
				curGuideClickJump.transform.position = UIParent.transform.position + new Vector3(0,0,-2);
				curGuideClickJump.transform.parent = UIParent.transform;
				// jumpTipCount picks the label below. The fifth hint shown gets the two-step text,
				// and counts above 8 keep the prefab's own text.
				jumpTipCount++;
				UnityEngine.GameObject guideFrame = curGuideClickJump.transform.FindChild("GuideFrame").gameObject;
				SpriteText text = guideFrame.transform.FindChild("FrameFont").GetComponent<SpriteText>();				
				if(jumpTipCount==1){
					text.Text = "点击屏幕 = 跳跃";
				}else if(jumpTipCount==2){
					text.Text = "点击屏幕 = 跳跃";
				}else if(jumpTipCount==3){
					text.Text = "点击屏幕 = 跳跃";
				}else if(jumpTipCount==4){
					text.Text = "点击屏幕 = 跳跃";
				}else if(jumpTipCount==5){
					text.Text = "空中 + 跳跃 = 二段跳跃";
				}else if(jumpTipCount==6){
					text.Text = "点击屏幕 = 跳跃";
				}else if(jumpTipCount==7){
					text.Text = "点击屏幕 = 跳跃";
				}else if(jumpTipCount==8){
					text.Text = "点击屏幕 = 跳跃";
				}
				UIButton button = curGuideClickJump.transform.FindChild("GuideFrame").GetComponent<UIButton>();
				button.scriptWithMethodToInvoke = this;
				button.methodToInvoke = "EZClickJump";
			}else{
				// The NoText variant uses the second prefab and leaves the counter unchanged, but
				// a tap still jumps.
				curGuideClickJump = (UnityEngine.GameObject)Instantiate(guideClickJump2);
				curGuideClickJump.transform.position = UIParent.transform.position + new Vector3(0,0,-2);
				curGuideClickJump.transform.parent = UIParent.transform;
				UIButton button = curGuideClickJump.transform.FindChild("GuideFrame").GetComponent<UIButton>();
				button.scriptWithMethodToInvoke = this;
				button.methodToInvoke = "EZClickJump";
			}
		}
	}

	//创建连点提示
	public void CreateContinuationJump(){
		if(curContinuationJump == null){
			// The coroutine is started on this component, not on the car, so it runs only as long
			// as this object does.
			CarControl control = StaticInfo.Player.GetComponent<CarControl>();
			StartCoroutine(control.thunderHitCar());
			// Reuses the jump prefab but wires its button to EZContinuationJump, so taps are
			// counted instead of jumping.
			curContinuationJump = (UnityEngine.GameObject)Instantiate(guideClickJump);
			curContinuationJump.transform.position = UIParent.transform.position + new Vector3(0,0,-2);
			curContinuationJump.transform.parent = UIParent.transform;
			SpriteText text = curContinuationJump.transform.FindChild("GuideFrame/FrameFont").GetComponent<SpriteText>();				
			text.Text = "连点5下屏幕 = 解除闪电";
			UIButton button = curContinuationJump.transform.FindChild("GuideFrame").GetComponent<UIButton>();
			button.scriptWithMethodToInvoke = this;
			button.methodToInvoke = "EZContinuationJump";
		}
	}
	
	//向前划动屏幕进行加速
	public void CreateSpeepUp(bool NoText){
		if(curGuideSpeedUp == null){
			if(!NoText){
				// Counts only texted hints. The third one shown gets the repeated-swipe text, and
				// counts above 9 keep the prefab text.
				speedUpTipCount++;
				curGuideSpeedUp = (UnityEngine.GameObject)Instantiate(guideSpeedUp);
				curGuideSpeedUp.transform.position = UIParent.transform.position + new Vector3(0,0,-2);
				curGuideSpeedUp.transform.parent = UIParent.transform;
				UnityEngine.GameObject guideFrame = curGuideSpeedUp.transform.FindChild("GuideFrame").gameObject;
				SpriteText text = guideFrame.transform.FindChild("FrameFont").GetComponent<SpriteText>();
				if(speedUpTipCount==1){
					text.Text = "向前划 = 氮气加速";
				}else if(speedUpTipCount==2){
					text.Text = "向前划 = 氮气加速";
				}else if(speedUpTipCount==3){
					text.Text = "向前划 x N = 连续加速";
				}else if(speedUpTipCount==4){
					text.Text = "向前划 = 氮气加速";
				}else if(speedUpTipCount==5){
					text.Text = "向前划 = 氮气加速";
				}else if(speedUpTipCount==6){
					text.Text = "向前划 = 氮气加速";
				}else if(speedUpTipCount==7){
					text.Text = "向前划 = 氮气加速";
				}else if(speedUpTipCount==8){
					text.Text = "向前划 = 氮气加速";
				}else if(speedUpTipCount==9){
					text.Text = "向前划 = 氮气加速";
				}
			}else{
				// No button is wired on this variant. Only Update, once gEvent.isSpeedUp is set,
				// or DestroyAll removes it.
				curGuideSpeedUp = (UnityEngine.GameObject)Instantiate(guideSpeedUp2);
				curGuideSpeedUp.transform.position = UIParent.transform.position + new Vector3(0,0,-2);
				curGuideSpeedUp.transform.parent = UIParent.transform;
			}
			
		}
	}
	
	//点击按钮进行火箭弹射
	public void CreateClickRocket(){
		// Removes every other overlay before curGuideFrame is replaced.
		DestroyAll();
		curGuideFrame = (UnityEngine.GameObject)Instantiate(guideClickRocket);
		curGuideFrame.transform.position = UIParent.transform.position + new Vector3(0,0,-2);
		curGuideFrame.transform.parent = UIParent.transform;
		UIButton button = curGuideFrame.transform.FindChild("Btn_Rocket").GetComponent<UIButton>();
		button.scriptWithMethodToInvoke = this;
		button.methodToInvoke = "EZClickRocket";
		
		//制造火箭引导UI停顿计时
		if(SelectLevelInit.levelId==1){
			isGuide2CreateRocket = true;
			guide2CreateRocketTime = 0;
			GuideObjDestroy objDestroy= curGuideFrame.GetComponent<GuideObjDestroy>();
			objDestroy.destroyTime = 99999;
		}
	}
	
	//点击按钮进行飞行弹射
	public void CreateClickFly(){
		DestroyAll();
		curGuideFrame = (UnityEngine.GameObject)Instantiate(guideClickFly);
		curGuideFrame.transform.position = UIParent.transform.position + new Vector3(0,0,-2);
		curGuideFrame.transform.parent = UIParent.transform;
		UIButton button = curGuideFrame.transform.FindChild("Btn_fly").GetComponent<UIButton>();
		button.scriptWithMethodToInvoke = this;
		button.methodToInvoke = "EZClickFly";

		// Adds one fly ejector and refreshes the prop text. This method does not save the profile.
		StaticInfo.Profile.FlyEjectorCount ++;
		gEvent.ChangePropText();
	}
	
	//点击购买道具
	public void CreateClickShopBuy(){
		DestroyAll();
		curGuideFrame = (UnityEngine.GameObject)Instantiate(guideClickShopBuy);
		curGuideFrame.transform.position = UIParent.transform.position + new Vector3(0,0,-2);
		curGuideFrame.transform.parent = UIParent.transform;
		UIButton button = curGuideFrame.transform.FindChild("BuyButton").GetComponent<UIButton>();
		button.scriptWithMethodToInvoke = this;
		button.methodToInvoke = "EZClickShopBuy";
	}
	
	//点击商店
	public void CreateClickShop(){
		DestroyAll();
		curGuideFrame = (UnityEngine.GameObject)Instantiate(guideClickShop);
		curGuideFrame.transform.position = UIParent.transform.position + new Vector3(0,0,-2);
		curGuideFrame.transform.parent = UIParent.transform;
		UIBtnChangePanel button = curGuideFrame.transform.FindChild("Btn_Shop").GetComponent<UIBtnChangePanel>();
		// Besides calling EZClickShop, the button switches the panel manager to ShopPanel.
		// GameObject.Find returns null if no object named UIPanelManager exists.
		button.panelManager = GameObject.Find("UIPanelManager").GetComponent<UIPanelManager>();
		button.panel = "ShopPanel";
		button.scriptWithMethodToInvoke = this;
		button.methodToInvoke = "EZClickShop";
	}
	
	//点击返回购物panel
	public void CreateClickShopReturn(){
		DestroyAll();
		curGuideFrame = (UnityEngine.GameObject)Instantiate(guideClickShopReturn);
		curGuideFrame.transform.position = UIParent.transform.position + new Vector3(0,0,-2);
		curGuideFrame.transform.parent = UIParent.transform;
		UIBtnChangePanel button = curGuideFrame.transform.FindChild("ShopReturn").GetComponent<UIBtnChangePanel>();
		button.panelManager = GameObject.Find("UIPanelManager").GetComponent<UIPanelManager>();
		button.panel = "GamingPanel";
		button.scriptWithMethodToInvoke = this;
		button.methodToInvoke = "EZClickShopReturn";
	}
	
	//提示购买磁力强化
	public void CreateMagnetTip(){
		DestroyAll();
		curGuideFrame = (UnityEngine.GameObject)Instantiate(guideMagnetTip);
		curGuideFrame.transform.position = UIParent.transform.position + new Vector3(0,0,-2);
		curGuideFrame.transform.parent = UIParent.transform;
		UIButton button = curGuideFrame.transform.FindChild("GuideBtnYes").GetComponent<UIButton>();
		button.scriptWithMethodToInvoke = this;
		button.methodToInvoke = "EZMagnetBuyYes";
		UIButton button2 = curGuideFrame.transform.FindChild("GuideBtnNo").GetComponent<UIButton>();
		button2.scriptWithMethodToInvoke = this;
		button2.methodToInvoke = "EZMagnetBuyNo";
		
		// The game stays paused until EZMagnetBuyYes or EZMagnetBuyNo runs.
		StaticInfo.IsGamePause = true;
	}
	
	//危险提示
	public void CreateClickDangerous(string str){
		// Unlike the other frame creators, this does not call DestroyAll. It only repoints
		// curGuideFrame, and any earlier frame stays on screen.
		curGuideFrame = (UnityEngine.GameObject)Instantiate(guideClickDangerous);
		curGuideFrame.transform.position = UIParent.transform.position + new Vector3(0,0,-2);
		curGuideFrame.transform.parent = UIParent.transform;
		
		UnityEngine.GameObject guideFrame = curGuideFrame.transform.FindChild("GuideFrame").gameObject;
		SpriteText text = guideFrame.transform.FindChild("FrameFont").GetComponent<SpriteText>();
		text.Text = str;
	}
	
	//有时限的关卡帮助UI
	public void StoryClickDangerous(string str){
		curGuideFrame = (UnityEngine.GameObject)Instantiate(guideClickDangerous);
		curGuideFrame.transform.position = UIParent.transform.position + new Vector3(0,0,-2);
		curGuideFrame.transform.parent = UIParent.transform;
		// The warning removes itself after 6 seconds. Its Animation component is removed, so the
		// text stays still for that time.
		GuideObjDestroy objDestroy= curGuideFrame.GetComponent<GuideObjDestroy>();
		objDestroy.destroyTime = 6;
		UnityEngine.GameObject guideFrame = curGuideFrame.transform.FindChild("GuideFrame").gameObject;
		if(guideFrame.animation!=null){
			Destroy(guideFrame.animation);
		}
		
		SpriteText text = guideFrame.transform.FindChild("FrameFont").GetComponent<SpriteText>();
		text.Text = str;
	}
	
	//item创建者摧毁提示
	public void DestoryGuideFrame(){
		// Time scale is reset only when a frame existed, but the impulse below is applied on every
		// call.
		if(curGuideFrame != null){
			Destroy(curGuideFrame);
			curGuideFrame = null;
			Time.timeScale = 1;
		}
		// Pushes the player along x by CarControl.Force_X as an impulse. This also happens for the
		// shop and magnet handlers that route through here.
		StaticInfo.Player.transform.rigidbody.AddForce(StaticInfo.Player.GetComponent<CarControl>().Force_X,0,0,ForceMode.Impulse);
	}
	
	
	/// <summary>
	/// Counts taps only while the lightning overlay exists and mirrors the count to gEvent. Update
	/// acts on it.
	/// </summary>
	private void EZContinuationJump(){
		if(curContinuationJump != null){
			clickdown ++;
			gEvent.clickdown = clickdown;
		}
	}
	
	private void EZClickDangerous(){
		
	}
	
	/// <summary>
	/// The tap that closes the hint also performs the jump.
	/// </summary>
	private void EZClickJump(){
		if(curGuideClickJump != null){
			Destroy(curGuideClickJump);
			curGuideClickJump = null;
			Time.timeScale = 1;
		}
		StaticInfo.Player.GetComponent<CarControl>().btn_Jump();
	}
	
	private void EZClickRocket(){
		// GameUIData.OpenRocket is called first only on map 0, level 1, for a profile whose
		// isBuyGame is false.
		if (StaticInfo.Profile!=null && !StaticInfo.Profile.isBuyGame
		    && SelectMapInit.mapTypeId == 0
		    && SelectLevelInit.levelId == 1) {
			GameObject.Find("GameUIData").GetComponent<GameUIData>().OpenRocket();
		}

		StaticInfo.Player.GetComponent<CarControl>().Rocket_Car();
		gEvent.ChangePropText();
		Time.timeScale = 1;
		
		// The held animation is played again before the frame is destroyed, and the timer in Update
		// stops, so later frames are not paused.
		UnityEngine.GameObject guideFrame = curGuideFrame.transform.FindChild("GuideFrame").gameObject;
		guideFrame.animation.Play("GuideFrame");
		isGuide2CreateRocket = false;
		StaticInfo.IsGamePause = false;
		DestoryGuideFrame();
	}
	
	private void EZClickFly(){
		StaticInfo.Player.GetComponent<CarControl>().Btn_Fly();
		gEvent.ChangePropText();
		Time.timeScale = 1;
		DestoryGuideFrame();
	}
	
	/// <summary>
	/// Closes the shop hint, keeps the game paused and shows the buy hint. EZClickShopBuy then
	/// shows the return hint.
	/// </summary>
	private void EZClickShop(){
		DestoryGuideFrame();
		StaticInfo.IsGamePause = true;
		CreateClickShopBuy();
	}
	
	private void EZClickShopReturn(){
		DestoryGuideFrame();
		StaticInfo.IsGamePause = false;
	}
	
	private void EZClickShopBuy(){
		if(StaticInfo.Profile != null){
			// Grants one rocket ejector and saves the profile at once.
			StaticInfo.Profile.RocketEjectorCount ++;
			gEvent.ChangePropText();
			FileOperation.SaveProfile();
		}
		DestoryGuideFrame();
		StaticInfo.IsGamePause = true;
		CreateClickShopReturn();
	}
	
	/// <summary>
	/// Yes and No differ only in the isOpenMagnet value saved. Without a profile, the frame is
	/// removed but the game stays paused.
	/// </summary>
	private void EZMagnetBuyYes(){
		if(StaticInfo.Profile != null){
			StaticInfo.Profile.isOpenMagnet = true;
			StaticInfo.IsGamePause = false;
			Time.timeScale = 1;
			
			FileOperation.SaveProfile();
		}
		DestoryGuideFrame();
	}
	
	private void EZMagnetBuyNo(){
		if(StaticInfo.Profile != null){
			StaticInfo.Profile.isOpenMagnet = false;
			StaticInfo.IsGamePause = false;
			Time.timeScale = 1;
			
			FileOperation.SaveProfile();
		}
		DestoryGuideFrame();
	}
	
	/// <summary>
	/// The fields are left set. Unity compares a destroyed object equal to null only once
	/// destruction completes at the end of the frame.
	/// </summary>
	public void DestroyAll(){
		if(curContinuationJump != null){
			Destroy(curContinuationJump);
		}
		if(curGuideClickJump != null){
			Destroy(curGuideClickJump);
		}
		if(curGuideSpeedUp != null){
			Destroy(curGuideSpeedUp);
		}
		if(curGuideFrame != null){
			Destroy(curGuideFrame);
		}
	}
	
	
	
	/// <summary>
	/// Needs curGuideFrame to be non-null. The finger sits 18 units along z from UIParent and is
	/// parented to that frame, so it is destroyed with it.
	/// </summary>
	public void CreateGuideNitrogenFinger(){
		if(curNitrogenFinger == null){
			bar.UIBar_Value1.Value = 1;
			bar.UIBar_Value2.Value = 1;
			bar.UIBar_Value3.Value = 1;
			bar.UIBar_Value4.Value = 1;
			bar.UIBar_Value5.Value = 1;
			curNitrogenFinger = (UnityEngine.GameObject)Instantiate(guideNitrogenFinger);
			curNitrogenFinger.transform.position = UIParent.transform.position + new Vector3(0,0,18f);
			curNitrogenFinger.transform.parent = curGuideFrame.transform;
		}
	}
	
}
