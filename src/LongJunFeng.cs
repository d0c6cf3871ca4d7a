/*
 * Moves an object tagged LongJuanFeng or DaBaiSha behind the player car. While playTime is
 * positive, FixedUpdate raises p by a level rate chosen from car speed, and Update puts the object
 * at the player's x minus a gap that p shrinks. At zero or below, playTime counts back up while
 * the object translates forward at a speed based on the car. Receive, ChangeSpeed and Rocket push
 * it back by setting playTime to SleepTime and p to 0. Contact with the car sets HP to 0.
 */
using UnityEngine;

public class LongJunFeng : MonoBehaviour {

	public GameObject player;
	public ShaYu SY;

    private GameUIData gud;
	
	public bool LongJunFeng_follow = true;
	public float speed;
	public float p = 0;
    private const float SleepTime = -15f;
	
	
    public float maxSpeed = 37.6f;
    public float offset = 0.6f;
    public float playTime = 1f;

	bool setLoop = true;
	bool setPlay = true;
	bool stopPlay = true;
	// Use this for initialization
	void Start () {
        gud = GameObject.Find("GameUIData").GetComponent<GameUIData>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (StaticInfo.IsGamePause)
			return;
		
		if( Time.timeScale == 0)
			return;

		if(player!=null)
		{
            //音乐循环及播放
			if(setLoop)
			{
				if(StaticInfo.ScenesMusic != null)
				{
					StaticInfo.ScenesMusic.SetLoop("SE_Gaming_Tornado",true);
					StaticInfo.ScenesMusic.SetLoop("SE_Gaming_Shark_Running",true);
					setLoop = false;
				}
			}
			// Within 10 units behind the player, the chase sound starts once and the button
			// animation runs every frame; farther away, the sound stops once. setPlay and stopPlay
			// swap so each change fires only once, and only when the audio manager exists.
			if(StaticInfo.Player.transform.position.x - gameObject.transform.position.x <= 10)//追车的时候只运行这段逻辑
			{
				if(setPlay)
				{
					if(StaticInfo.ScenesMusic != null)
					{
						if(gameObject.tag == "LongJuanFeng")
							StaticInfo.ScenesMusic.Play("SE_Gaming_Tornado");
						if(gameObject.tag == "DaBaiSha")
							StaticInfo.ScenesMusic.Play("SE_Gaming_Shark_Running");
						setPlay = false;
						stopPlay = true;
					}

				}
                //按钮显示动画
                gud.CreateflyButtonScale();
			}
			else {
				if(stopPlay)
				{
					if(StaticInfo.ScenesMusic != null)
					{
						if(gameObject.tag == "LongJuanFeng")
							StaticInfo.ScenesMusic.AudioStop("SE_Gaming_Tornado");
						if(gameObject.tag == "DaBaiSha")
							StaticInfo.ScenesMusic.AudioStop("SE_Gaming_Shark_Running");
						setPlay = true;
						stopPlay = false;
					}
				}
			}
			if(LongJunFeng_follow)//车辆状态的判顶
			{
                if (playTime > 0)
                {
                    int deltaP = 13;

                    //变大距离的判定
                    if (gameObject.tag == "DaBaiSha") deltaP = 18;
                    //这是龙卷风的移动 
                    if (!StaticInfo.CurrentLevel.IsBird)
                    {
                        // Gap example: a DaBaiSha (deltaP 18) with p=5 sits at the player's x −
                        // 13. z is forced to 0.
                        gameObject.transform.position = new Vector3(player.transform.position.x - deltaP + p, gameObject.transform.position.y, 0);
                    }
                    else
                    {
                        // On bird levels the gap never drops below 13: a DaBaiSha with p=10 gets
                        // 18−10=8, raised to 13.
                        float trueP = (deltaP - p) <= 13 ? 13 : (deltaP - p);
                        gameObject.transform.position = new Vector3(player.transform.position.x - trueP, gameObject.transform.position.y, 0);
                    }
                    
                }
                
			}
		}
	}

	void FixedUpdate ()
	{
		if (StaticInfo.IsGamePause)
			return;
		
		
		if( Time.timeScale == 0)
			return;
		
		if (StaticInfo.Player == null)
            return;

		CarControl carC = player.GetComponentInChildren<CarControl>();

		if(playTime>0)
		{
			// Car speed picks the rate: Close1 at 20 or below, Close2 above that, and CloseDown at
			// 45 or above, which overrides the first choice.
			float close =carC.Car_v <= 20f?StaticInfo.CurrentLevel.Close1:StaticInfo.CurrentLevel.Close2;
			close = carC.Car_v >=45f?StaticInfo.CurrentLevel.CloseDown:close;
            if (carC.CarState != CarControl.Player_Car.Hurt)
            {
                p += close;
            }
		}
		else
		{
			// After SleepTime (−15), it takes about 1500 steps at 0.01, or 750 at 0.02, to turn
			// positive and resume tracking.
			playTime += StaticInfo.CurrentLevel.IsBird?0.02f:0.01f;
			// Speed is the car speed, replaced by maxSpeed above 60 and raised to 15 below it,
			// plus offset: a car at 30 gives 30.6.
			speed = (carC.Car_v>60)?maxSpeed:carC.Car_v;
			speed = speed<15f?15f:speed;
			speed += offset;
			if (carC.CarState != CarControl.Player_Car.Hurt)
			{
				this.transform.Translate(Vector3.forward * Time.deltaTime * speed);
			}
		}
	} 
    /// <summary>
    /// 收回龙卷风
    /// </summary>
    public void Receive()
    {
        if (SY != null) 
        {
            this.transform.parent = null;
            SY.AnimObj.animation.Play("ACT_SC2_DaBaiSha_Run");
        }
        LongJunFeng_follow = true;
        player.GetComponentInChildren<CarControl>().Long = false;
        // Receive parks the object 56 units behind the player, then p and playTime are reset so it
        // only starts closing in again after the sleep.
        this.gameObject.transform.position = new Vector3(player.transform.position.x - 56, transform.position.y, transform.position.z);
		p = 0;
  
        this.playTime = SleepTime;
    }


    public void Kill()
    {	
		// When there is a ShaYu, it plays its own capture. Otherwise this branch detaches the
		// camera, sets Long on the car, removes its four wheels, freezes its physics and plays an
		// animation chosen by car index.
		if(SY != null)
			SY.Kill();
		else
		{
            //变量赋值--------相机动画
            Camera.mainCamera.GetComponent<SmoothFollow>().target = null;

            //变量赋值--------车辆状态
            CarControl carC = player.GetComponentInChildren<CarControl>();
			carC.Long = true;

            //删除车的所有轮子
            Destroy(carC.wbl);
            Destroy(carC.wbr);
            Destroy(carC.wfl);
            Destroy(carC.wfr);

            //车子的设置
			player.transform.rigidbody.isKinematic = true;
            player.transform.rotation = new Quaternion(0, 0, 0, 0);
			if(SelectPlayerInit.curPlayerCar == 0)
			{
				GameObject.FindWithTag("cars").animation.Play("LongJuanFeng_Car_PaoChe");
			}
			else 
			{
				GameObject.FindWithTag("cars").animation.Play("LongJuanFeng_Car");
			}

            SmoothFollow SF2 = Camera.mainCamera.GetComponent<SmoothFollow>();

            //车辆删除一系列属性和控制
            carC.turnOffAll();
            carC.GodOff();

			//震动
            if (SF2 != null)
            {
                SF2.BaoBoLi.animation.Play();
            }

        }
    }
	
	public void ChangeSpeed()
	{
        playTime = SleepTime;
		p = 0;
	}
	public void Rocket()
	{
        playTime = SleepTime;
		p = 0;
		transform.position = new Vector3(player.transform.position.x - 250, transform.position.y, transform.position.z);
	}
	public void OnCarHide()
	{
	}

    void OnTriggerEnter(Collider col)//当龙卷风碰撞到车身的碰撞体时，车辆被卷走
    {
        if (col.gameObject.tag == "CarEvent")
        {
            // Contact only sets HP to 0 and Long. The revive or game-over flow that follows runs
            // in the scene controller.
            StaticInfo.HP = 0;
            StaticInfo.Player.GetComponent<CarControl>().Long = true;
            return;
        }
    }
}
