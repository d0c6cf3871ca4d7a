/*
 * Runs the player's car as a per-physics-step state machine over Player_Car, covering ground
 * driving, nitro boost, scripted flight, hurt respawn, death, a slowed state, being eaten, and a
 * rocket sequence, plus a separate Car_jump state for single and double jumps. Public entry points
 * such as btn_Jump, speedUP, Btn_Fly, Rocket_Car and thunderHitCar mostly set states and flags,
 * and the next FixedUpdate acts on them through car_Walk, Car_FlySatrt and the camera helpers. The
 * nitro level, its timer, the speed cap and the UIBar counters are shared, and Hurt, CarVReturn,
 * Car_FlyEnd and the nitro timeout reset them the same way. Start caches the camera follower, the
 * UI bar and the chosen smoke particle systems, and most later methods dereference these.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
public class CarControl : MonoBehaviour
{
	
	public GameObject Car_all;
	public GameObject carBody;
	/// <summary>
	/// Copied from profile perks in Start. Together with the chosen car, the two flags pick the
	/// collider layer: building only gives 12, UFO only gives 11, both give 9, and neither gives 0.
	/// </summary>
	public bool IgnoreBuilding, IgnoreUFO;
	public GameObject CarWheel_LeftFront;
	public GameObject CarWheel_RightFront;
	public GameObject CarWheel_LeftRear;
	public GameObject CarWheel_RightRear;
	/// <summary>
	/// material_old is overwritten in Rocket_Car with the body's current materials before
	/// material_new is applied. RocketFlyOver copies it back onto the body.
	/// </summary>
	public Material[] material_old;
	public Material[] material_new;
	public GameObject RocketPre;
	public GameObject Rocket;
	/// <summary>
	/// Set once the first-jump impulse has been applied, so the impulse fires only on the first
	/// step of the First state. It is cleared on landing and when a second jump starts.
	/// </summary>
	bool Junp_First = false;
	/// <summary>
	/// Holds 100 times the last nonzero x velocity, because FixedUpdate only refreshes it while
	/// velocity.x is nonzero. Jump and boost code adds it as an x impulse when velocity.x is
	/// exactly zero, so a stalled car regains forward motion.
	/// </summary>
	public float Force_X = 0;


	/// <summary>
	/// The jump state is Empty on the ground and First after a grounded jump press. It is Second
	/// after an airborne press, which is either a double jump or a single air jump after driving
	/// off an edge.
	/// </summary>
	public enum Car_jump
	{
		Empty,
		First,
		Second
	}

	
	public delegate void CarHurtEventHandler();
	
	/// <summary>
	/// Raised from carHurt, and only when at least one handler is attached.
	/// </summary>
	public event CarHurtEventHandler CarHurt;

	
	public enum Player_Car
	{
		Walk,
		Speed,
		Fly,
		Hurt,
		Death,
		Slow,
		Shark,
		RocketWalk,
		RocketUp,
		RocketFly,
		RocketFlyOver
	}
	
	//操作状态
	public Player_Car CarState;
	/// <summary>
	/// FixedUpdate processes this only while CarState is Walk, Speed or Slow. In any other state a
	/// pending jump waits.
	/// </summary>
	public Car_jump CarState_Jump;

	//车轱辘碰撞体
	public WheelCollider wbl;
	public WheelCollider wbr;
	public WheelCollider wfl;
	public WheelCollider wfr;

	//轮胎喷火
	// wheel particles	
	public GameObject smoke_left;
	public GameObject smoke_right;
	public GameObject smoke_left_Beach;
	public GameObject smoke_right_Beach;
	public GameObject smoke_left_Desert;
	public GameObject smoke_right_Desert;

	//飞行装置
	public List<GameObject> Fly_Jets;
	//氮气
	private GameObject Qibao;
	public GameObject QibaoPre;
	//电刺触发特效
	public List<GameObject> Thunder_HitCars;
	//电刺消失
	public bool flag = true;
	public GameObject Thunder_Over_Pre;
	private GameObject Thunder_Over;
	//初始对象  调用该对象的获取公路方法
	public GameObject InitObj;
	//车加速度
	public float Max_CarV;
	private float slowtime;
	public float X_centerOfMass;
	public float Y_centerOfMass;
	public float Z_centerOfMass;
	

	//进度条
	private float n2o;
	/// <summary>
	/// Current nitro level. speedUP raises it, car_Walk maps it to a cap, and every reset sets it
	/// to zero.
	/// </summary>
	public int speed_Num;
	public List<GameObject> speedLevel_1;
	public List<GameObject> speedLevel_1_Line;
	public List<GameObject> speedLevel_2;
	public List<GameObject> speedLevel_2_Line;
	public List<GameObject> speedLevel_3;
	public List<GameObject> speedLevel_3_Line;
	//氮气状态
	private float time_s;
	private float lastPosX;
	/// <summary>
	/// Horizontal speed measured by car_Walk from position change divided by the step time, not
	/// read from the rigidbody. It therefore also reflects Translate moves.
	/// </summary>
	public float Car_v;

	//飞行状态
	private bool turnTime;
	public bool flyrotation_up;
	private float flyStartPoints;
	private int index_RoadList;
	/// <summary>
	/// PointRoad is the x position of the road piece chosen by Car_Flyturn. Flight continues until
	/// the car passes PointRoad plus Screen times 50.
	/// </summary>
	private float PointRoad;
	public bool CarFlying;
	private bool flyrotation_fly;
	private bool CameraBack;
	public bool move_fly;
	private bool hightControl;
	private bool angleControl;
	
	//喷火
	private ParticleSystem smokeleft;
	private ParticleSystem smokeright;



	//公路实体
	private RoadBuilder RoadPoin;
	//判断是否是在冲刺
	public bool Long;
	/// <summary>
	/// Base speed cap, copied from Max_CarV after the per-car profile value is applied in Start.
	/// </summary>
	public float mx_v;
	public float Point_Y;
	//进度条脚本
	private UIBar uib;
	//消除卡顿  防止刚击中第一个粒子特效
	public List<GameObject> pySystem_BigBoom;
	public List<GameObject> pySystem_SmallBoom;
	public List<GameObject> pySystem_Fire;
	public List<GameObject> pySystem_Smoke;
	//加速氮气特效
	public List<GameObject> pySystem_N2o_level_1;
	public List<GameObject> pySystem_N2o_level_2;
	public List<GameObject> pySystem_N2o_level_3;
	public CarBodyCollider_TopDetection carColliderTop;
	public List<GameObject> CarAllColliders;
	public GameObject Jumping_effPre;
	private GameObject Jumping_eff;
	private int Death_num;
	private SmoothFollow sf;
	private bool slowmotion;
	private float slownmotionTime;
	public int N2o_Power_1 = 50;
	public int N2o_Power_2 = 55;
	public int N2o_Power_3 = 60;
	public int N2o_Power_4 = 60;
	public int N2o_Power_5 = 60;
	/// <summary>
	/// Overwritten in Start from the chosen car's profile. In Car_FlyLength it scales flight
	/// length: with a value of 10, the car cruises 500 units past PointRoad.
	/// </summary>
	public int Screen = 10;
	/// <summary>
	/// Gravity ramp used by the first jump. It drops by 3 each step, so global gravity goes 0, -3,
	/// … -45 over 15 steps before landing is checked.
	/// </summary>
	private float Physics_gravity = 0;
	private bool Jump_secound = false;
	public float eat;
	private WheelHit whit;
	public GameObject Rocket_StarLinghtpre;
	public GameObject Rocket_StarLinght;

	/// <summary>
	/// Time spent in the Hurt state. Zero marks the first Hurt step, when effects start, and Hurt
	/// resets it.
	/// </summary>
	private float Hurt_time = 0f;

	private string[] Laugh_Man = new string[]{"DUB_CHAR_NanZi_HaHa","DUB_CHAR_NanZi_HuHu","DUB_CHAR_NanZi_HitHa"};
	private string[] Laugh_lady = new string[]{"DUB_CHAR_MiShu_HaHa","DUB_CHAR_MiShu_HuHu","DUB_CHAR_MiShu_HitHa"};

	/// <summary>
	/// Time since invincibility began, counted only in ground states. Btn_Fly and Rocket_Car treat
	/// a nonzero value as meaning GodOff must run.
	/// </summary>
	public float God_Time = 0f;

	public bool God = false;
	/// <summary>
	/// Air-jump guard. It is set to 1 when an airborne press from Empty is used, and reset to 0
	/// when all four wheels touch ground in car_tailgas or when a second jump lands.
	/// </summary>
	public int j = 0;

	/// <summary>
	/// Snapshot of uib.uibarNUM_ing, taken when a boost starts from Walk. Later presses in the same
	/// boost cannot raise the level past this value.
	/// </summary>
	private float uiBarNum_num = 0f;
	/// <summary>
	/// FlyTimeCD counts 0.02 per physics step while FlyBtnCD is set. With the default limit of 30
	/// that takes 1500 steps; the isFlyTimeSubCD perk lowers the limit to 25.
	/// </summary>
	public float FlyTimeCD;
	public bool FlyBtnCD;
	public float BtnFlyCDTime = 30f;
	/// <summary>
	/// Z position saved when the rocket starts. RocketFlyOver puts the car back on this z.
	/// </summary>
	private float RockStartPoint;

	/// <summary>
	/// Makes laugh play once per airborne stretch above height 10. It is cleared when all four
	/// wheels are grounded while walking.
	/// </summary>
	private bool loughting = false;

	private GameObject GoldPre;
	private bool slowmotionFromHurt;
	private string Item01 = "Items/MDL_Items_01";
	/// <summary>
	/// Caches scene objects, resets states, silences every effect list, picks the smoke pair for
	/// the selected scene, applies per-car profile values and sets collider layers from the perks.
	/// </summary>
	void Start ()
	{
		sf = GameObject.Find ("SanceCamera").GetComponent<SmoothFollow> ();
		
		//操作状态设置
		CarState = Player_Car.Walk;
		CarState_Jump = Car_jump.Empty;
		Death_num = 0;
		
		//质心设置
		rigidbody.centerOfMass = new Vector3 (X_centerOfMass, Y_centerOfMass, Z_centerOfMass);
		
		// Seeds the last x position so the first Car_v measurement is taken from the real start
		// position rather than from zero.
		lastPosX = transform.position.x;
		
		//火箭飞行特效设置
		foreach (GameObject go in Fly_Jets) {
			go.active = false;
		}
		//电刺特效设置
		foreach (GameObject go in Thunder_HitCars) {
			ParticleSystem psystem = go.GetComponent ("ParticleSystem") as ParticleSystem;
			psystem.Stop ();
		}
		//爆炸烟雾特效设置
		foreach (GameObject go in pySystem_SmallBoom) {
			ParticleSystem psystem = go.GetComponent ("ParticleSystem") as ParticleSystem;
			psystem.Stop ();
			
		}
		//死亡特效设置
		foreach (GameObject go in pySystem_BigBoom) {
			ParticleSystem psystem = go.GetComponent ("ParticleSystem") as ParticleSystem;
			psystem.Stop ();
			
		}
		//烟雾特效设置
		foreach (GameObject go in pySystem_Smoke) {
			ParticleSystem psystem = go.GetComponent ("ParticleSystem") as ParticleSystem;
			psystem.Stop ();
		}
		//爆炸燃烧特效设置
		foreach (GameObject go in pySystem_Fire) {
			ParticleSystem psystem = go.GetComponent ("ParticleSystem") as ParticleSystem;
			psystem.Stop ();
			
		}
		//加速条特效设置
		foreach (GameObject go in speedLevel_1) {
			ParticleSystem psystem = go.GetComponent ("ParticleSystem") as ParticleSystem;
			psystem.Stop ();
		}
		foreach (GameObject go in speedLevel_1_Line) {
			go.active = false;
		}
		foreach (GameObject go in speedLevel_2) {
			ParticleSystem psystem = go.GetComponent ("ParticleSystem") as ParticleSystem;
			psystem.Stop ();
		}
		foreach (GameObject go in speedLevel_2_Line) {
			go.active = false;
		}

		foreach (GameObject go in speedLevel_3) {
			ParticleSystem psystem = go.GetComponent ("ParticleSystem") as ParticleSystem;
			psystem.Stop ();
		}
		foreach (GameObject go in speedLevel_3_Line) {
			go.active = false;
		}
		// Each scene branch deactivates the other two smoke pairs and caches the kept pair as
		// smokeleft and smokeright. All later emission changes go through those two fields.
		if (StaticInfo.SelectSC == "SC1") {
			smoke_left_Beach.active = false;
			smoke_right_Beach.active = false;
			smoke_left_Desert.active = false;
			smoke_right_Desert.active = false;
			smokeleft = smoke_left.GetComponent ("ParticleSystem") as ParticleSystem;  
			smokeright = smoke_right.GetComponent ("ParticleSystem") as ParticleSystem;  
		}
		if (StaticInfo.SelectSC == "SC2") {
			smoke_left.active = false;
			smoke_right.active = false;
			smoke_left_Desert.active = false;
			smoke_right_Desert.active = false;
			smokeleft = smoke_left_Beach.GetComponent ("ParticleSystem") as ParticleSystem;  
			smokeright = smoke_right_Beach.GetComponent ("ParticleSystem") as ParticleSystem;  
		}
		if (StaticInfo.SelectSC == "SC3") {
			smoke_left.active = false;
			smoke_right.active = false;
			smoke_left_Beach.active = false;
			smoke_right_Beach.active = false;
			smokeleft = smoke_left_Desert.GetComponent ("ParticleSystem") as ParticleSystem;  
			smokeright = smoke_right_Desert.GetComponent ("ParticleSystem") as ParticleSystem;  
		}
		
		smokeleft.emissionRate = 0;
		smokeright.emissionRate = 0;
		
		
		// Car index 0, 1 or 2 selects the profile speed and spray distance. Any other index keeps
		// the inspector values for Max_CarV and Screen.
		if (SelectPlayerInit.curPlayerCar == 0) {
			Max_CarV = StaticInfo.Profile.Speed_Lady;
			Screen = StaticInfo.Profile.SprayDistance_Lady;
		} else if (SelectPlayerInit.curPlayerCar == 1) {
			Max_CarV = StaticInfo.Profile.Speed_Yellow;
			Screen = StaticInfo.Profile.SprayDistance_Yellow;
		} else if (SelectPlayerInit.curPlayerCar == 2) {
			Max_CarV = StaticInfo.Profile.Speed_Boss;
			Screen = StaticInfo.Profile.SprayDistance_Boss;
		}
		mx_v = Max_CarV;
		//获取进度条的脚本
		uib = GameObject.Find ("UIBarScrpit").GetComponent<UIBar> ();
		IgnoreBuilding = StaticInfo.Profile.isOpenThroughwall;
		IgnoreUFO = StaticInfo.Profile.isOpenImmuneSubSpeep;
		// Same perk-to-layer mapping as RocketFlyOver. GodOff applies it with an early return when
		// both perks are set.
		if (IgnoreBuilding && !IgnoreUFO) {
			foreach (GameObject go in CarAllColliders) {
				go.layer = 12;
			}
		} else if (!IgnoreBuilding && IgnoreUFO) {
			foreach (GameObject go in CarAllColliders) {
				go.layer = 11;
			}
		} else if (IgnoreBuilding && IgnoreUFO) {
			foreach (GameObject go in CarAllColliders) {
				go.layer = 9;
			}
		} else if (!IgnoreBuilding && !IgnoreUFO) {
			foreach (GameObject go in CarAllColliders) {
				go.layer = 0;
			}
		}
	}
	/// <summary>
	/// Sleeping the rigidbody every frame while paused keeps it still. FixedUpdate also returns
	/// early on pause before its state handling, except in the Long branch.
	/// </summary>
	void Update()
	{
		if (StaticInfo.IsGamePause) {
			rigidbody.Sleep ();
		} else {
			rigidbody.WakeUp ();
		}
		
	}

	
	/// <summary>
	/// Order matters here. The velocity bookkeeping runs before the wheel and pause checks, while
	/// the fly cooldown at the end is skipped by both early returns. When Long is set, the whole
	/// state machine is bypassed but the cooldown still counts.
	/// </summary>
	void FixedUpdate ()
	{
		if (rigidbody.velocity.x != 0) {
			Force_X = rigidbody.velocity.x * 100;
			
		}
		// Limits falling speed: any downward velocity faster than -30 is replaced by -25, and x
		// and z are kept.
		if (rigidbody.velocity.y < -30) {
			
			rigidbody.velocity = new Vector3 (rigidbody.velocity.x, -25, rigidbody.velocity.z);
		}
		
		if (wbl == null || wbr == null || wfr == null || wfl == null) {

			return;
		}
		
		if (Long) {


		} else {
			//游戏停止的情况下锁住物理
			if (StaticInfo.IsGamePause) {
				return;
			}
			if (slowmotion) {
				Camera_slowmoiton ();
			}

			if (CarState == Player_Car.Walk || CarState == Player_Car.Speed || CarState == Player_Car.Slow) {
				if (CarState == Player_Car.Speed) {
					// n2o measures boost time. car_Walk ends the boost once it exceeds 2, and each
					// extra speedUP press subtracts 2, which extends the boost.
					n2o += Time.deltaTime;
					// Only levels 1, 3 and 5 move the camera. At levels 2 and 4 the camera stays
					// where the previous level left it.
					if (speed_Num == 1) {
						Camera_MoveSpeed_1 ();
					}
					if (speed_Num == 3) {
						Camera_MoveSpeed_2 ();
					}
					if (speed_Num == 5) {
						Camera_MoveSpeed_3 ();
					}
					
				} else if (CarState == Player_Car.Walk) {
					Camera_Reset ();
				}
				//God状态角色闪烁
				if (God) {	
					God_Time += Time.deltaTime;
					if (God_Time < 4) {
						if (carBody.transform.localScale.x == 1) {
							if (Time.frameCount % 2 == 0) {
								carBody.transform.localScale = new Vector3 (0, 0, 0);
								CarWheel_LeftFront.transform.localScale = new Vector3 (0, 0, 0);
								CarWheel_LeftRear.transform.localScale = new Vector3 (0, 0, 0);
								CarWheel_RightFront.transform.localScale = new Vector3 (0, 0, 0);
								CarWheel_RightRear.transform.localScale = new Vector3 (0, 0, 0);
							}
						} else {
							if (Time.frameCount % 2 == 0) {
								carBody.transform.localScale = new Vector3 (1, 1, 1);
								CarWheel_LeftFront.transform.localScale = new Vector3 (1, 1, 1);
								CarWheel_LeftRear.transform.localScale = new Vector3 (1, 1, 1);
								CarWheel_RightFront.transform.localScale = new Vector3 (1, 1, 1);
								CarWheel_RightRear.transform.localScale = new Vector3 (1, 1, 1);
							}
						}
						
					} else {
						GodOff ();
					}
				} 
				//处理碰到障碍物弹起
				if (carColliderTop.turnOn) {
					carColliderTop.turnOn = false;
					rigidbody.AddForce (3000, 0, 0, ForceMode.Impulse);
					
				}
				//处理跳跃
				if (CarState_Jump == Car_jump.First) {
					if (!Junp_First) {
						Physics.gravity = new Vector3 (0, 0, 0);

						if (rigidbody.velocity.x == 0) {
							rigidbody.AddForce (Force_X, 2000f, 0, ForceMode.Impulse);
						} else {
							rigidbody.AddForce (0, 2000f, 0, ForceMode.Impulse);
						}

						Junp_First = true;
					}
					if (Physics.gravity.y > -45) {
						
						Physics_gravity -= 3f;
						Physics.gravity = new Vector3 (0, Physics_gravity, 0);

					} else if (wbl.isGrounded || wbr.isGrounded || wfl.isGrounded || wfr.isGrounded) {
                        CarState_Jump = Car_jump.Empty;
                        Junp_First = false;
                        Physics_gravity = 0;
                    }
				} else if (CarState_Jump == Car_jump.Second) {
					// Zeroing vertical velocity first makes the double jump the same height
					// whether the car was rising or falling. Gravity is set straight to -45 with
					// no ramp, and the effect is spawned only when effects are on.
					if (!Jump_secound) {

						Junp_First = false;

                        rigidbody.velocity = new Vector3(rigidbody.velocity.x, 0, rigidbody.velocity.z);
                        if (StaticInfo.Profile.isOpenEffect) {
                            Jumping_eff = (GameObject)Instantiate(Jumping_effPre);
                            Jumping_eff.transform.parent = transform.FindChild("Effect_CarPoint").transform;
                            Jumping_eff.transform.localPosition = new Vector3(0, 0, -1);
                            Jumping_eff.transform.localRotation = new Quaternion(0, 90, 0, 0);
                        }
						if (rigidbody.velocity.x == 0) {
							rigidbody.AddForce (Force_X, 2000f, 0, ForceMode.Impulse);
							
						} else {
							rigidbody.AddForce (0, 2000f, 0, ForceMode.Impulse);
						}

						Jump_secound = true;
						Physics.gravity = new Vector3 (0, -45, 0);
					}
					if (wbl.isGrounded || wbr.isGrounded || wfl.isGrounded || wfr.isGrounded) {
						CarState_Jump = Car_jump.Empty;
						Jump_secound = false;
						Physics_gravity = 0;
						j = 0;
						
					}
				}
				
				
				
				// Runs after jump handling for Walk, Speed and Slow, so jump impulses and drive
				// forces apply in the same step.
				car_Walk ();
			} else if (CarState == Player_Car.Fly) {
				
				Car_FlySatrt ();
			} else if (CarState == Player_Car.Death) {
				// Death_num makes the death effects run once; turnOffAll sets it back to 0.
				// Gravity is restored to -45 here in case a jump ramp left it weaker.
				if (Death_num == 0) {
					
					Physics.gravity = new Vector3 (0, -45, 0);
					carFire ();
					carDeath ();
					
					Death_num = 1;
				}
			} else if (CarState == Player_Car.Hurt) {
				// On the first Hurt step, while Hurt_time is still 0, the code plays the crash and
				// smoke effects. Hurt_time then accumulates, and once past 1.5 seconds Hurt
				// respawns the car.
				if (Hurt_time == 0) {
					carHurt ();
					carHurt_Smoke ();
				}
				if (Hurt_time < 1.5) {
					Hurt_time += Time.deltaTime;
				} else if (Hurt_time > 1.5) {
					Hurt ();
				}
				
				
			} else if (CarState == Player_Car.Shark) {
				
				// The eaten state freezes physics and counts eat once per step. When eat reaches
				// 80 the code hides the body and all four wheels and sets eat back to 0.
				if (God) {
					GodOff ();
				}
				
				rigidbody.isKinematic = true;
				
				smokeleft.emissionRate = 0;
				smokeright.emissionRate = 0;	
				
				if (eat >= 80) {
					
					carBody.active = false;
					
					CarWheel_LeftFront.active = false;
					CarWheel_LeftRear.active = false;
					CarWheel_RightFront.active = false;
					CarWheel_RightRear.active = false;
					eat = 0;
				} else {
					eat++;
				}
				
			} else if (CarState == Player_Car.RocketWalk) {
				
				// Rocket states move the car by Translate with the rigidbody kinematic. This class
				// enters RocketWalk in Rocket_Car and leaves only through RocketFlyOver, and never
				// sets RocketUp or RocketFly itself.
				transform.Translate (new Vector3 (1, 0, 0));
				
			} else if (CarState == Player_Car.RocketUp) {
				
				smokeleft.emissionRate = 0;
				smokeright.emissionRate = 0;	
				transform.Translate (new Vector3 (0.25f, 0, 0));
				
			} else if (CarState == Player_Car.RocketFly) {
				// The car climbs 0.1 per step until y reaches 10 and moves forward 1.49 per step.
				if (transform.position.y < 10) {
					transform.Translate (new Vector3 (0, 0.1f, 0));
				}
				transform.rotation = new Quaternion (0, 0, 0, 0);
				transform.Translate (new Vector3 (1.49f, 0, 0));
			} else if (CarState == Player_Car.RocketFlyOver) {
				
				// Hands the car back to physics in one step. It restores gravity and the body
				// materials, pushes forward with an impulse, destroys the rocket object and stops
				// the camera shake animation before returning to Walk.
				CarState = Player_Car.Walk;
				transform.rigidbody.isKinematic = false;
				transform.rigidbody.useGravity = true;
				transform.rotation = new Quaternion (0, 0, 0, 0);
				carBody.renderer.materials = material_old;
				transform.rigidbody.AddForce (3000, 0, 0, ForceMode.Impulse);
				Destroy (Rocket);
				Camera.mainCamera.animation.Stop ("ACT_Camera_UpDown");
				//处理Z座标不还原问题
				if(SelectPlayerInit.curPlayerCar != 2){
					if (IgnoreBuilding && !IgnoreUFO) {
						foreach (GameObject go in CarAllColliders) {
							go.layer = 12;
						}
					} else if (!IgnoreBuilding && IgnoreUFO) {
						foreach (GameObject go in CarAllColliders) {
							go.layer = 11;
						}
					} else if (IgnoreBuilding && IgnoreUFO) {
						foreach (GameObject go in CarAllColliders) {
							go.layer = 9;
						}
					} else if (!IgnoreBuilding && !IgnoreUFO) {
						foreach (GameObject go in CarAllColliders) {
							go.layer = 0;
						}
					}
				}

				
				transform.position = new Vector3 (transform.position.x, transform.position.y, RockStartPoint);
				
				
				
			}
			
		}
		// The profile is checked on every step, so the shorter 25-unit limit applies even when the
		// perk changes mid-countdown.
		if (FlyBtnCD) {
			if (StaticInfo.Profile != null) {
				if (StaticInfo.Profile.isFlyTimeSubCD) {
					BtnFlyCDTime = 25;
				} 
			}
			
			FlyTimeCD += 0.02f;
			if (FlyTimeCD >= BtnFlyCDTime) {
				FlyBtnCD = false;
				FlyTimeCD = 0;
			}
		}
	}
	void Death ()
	{
	}
	
	/// <summary>
	/// Respawns after a crash. The car is placed at a checkpoint, the nitro state and UI bar are
	/// reset, and it returns to Walk with invincibility on. Car 2 keeps its layers; the other cars
	/// move to layer 9 until GodOff.
	/// </summary>
	public void Hurt ()
	{

		
		StaticInfo.ScenesMusic.SetVolume ("SE_CAR_Clash", 0.5f);
		StaticInfo.ScenesMusic.Play ("SE_CAR_Clash");
		RoadPoin = InitObj.GetComponent<RoadBuilder> ();
		foreach (GameObject go in pySystem_SmallBoom) {
			ParticleSystem psystem = go.GetComponent ("ParticleSystem") as ParticleSystem;
			psystem.Stop ();
			
		}
		foreach (GameObject go in pySystem_Smoke) {
			ParticleSystem psystem = go.GetComponent ("ParticleSystem") as ParticleSystem;
			psystem.Stop ();
		}

		slowmotionFromHurt = true;
		slowmotion = true;
		
		uib.uibarNum = 0;
		speed_Num = 0;
		
		if (StaticInfo.CurrentLevel.IsBird) {
			BirdEventModel passedBirdEvent = null;
			// Scans bird events from last to first and takes the latest one at or behind the car
			// that has already triggered. For example, with triggered events at x 100 and 300 and
			// the car at 350, it picks 300 and respawns at x 216.
			for (int i = RoadPoin.BirdEventList.Count - 1; i >= 0; i--) {
				if (RoadPoin.BirdEventList [i].PosX <= transform.position.x && RoadPoin.BirdEventList [i].HasTriggered) {
					passedBirdEvent = RoadPoin.BirdEventList [i];
					break;
				}
			}

				
            if (passedBirdEvent != null)
            {
                transform.position = new Vector3(passedBirdEvent.PosX - 84, 1, transform.position.z);
                passedBirdEvent.HasTriggered = false;
            }
			//重置路面刺
			for (int i = RoadPoin.RoadList.Count - 1; i >= 0; i--) {
				
				if (transform.position.x <= RoadPoin.RoadList [i].transform.position.x) {
					
					RoadStatus roadstatus = RoadPoin.RoadList [i].GetComponentInChildren<RoadStatus> ();
					
                    if (roadstatus.HasTrap && roadstatus.IsDestroy ) {
                        //动画停止
						roadstatus.AnimObj.animation.Stop();
                        roadstatus.IsDestroy = false;
					}
					
				} else {
					break;
				}
			}
			
		} else {
			
			transform.rotation = new Quaternion (0, 0, 0, 0);
			// Non-bird levels respawn at the third-from-last road piece at height 3, which needs
			// RoadList to hold at least three pieces.
			transform.position = new Vector3 (RoadPoin.RoadList [RoadPoin.RoadList.Count - 3].transform.position.x, 3, transform.position.z);
		}
		

		
		Hurt_time = 0f;
		//将倍数还原  车加速度
		Max_CarV = mx_v;
		uib.N2oAdd = true;
		uib.uibarNum = 0;
		speed_Num = 0;
		CarState = Player_Car.Walk;
		carSpeeding_Level_turnOff (speedLevel_1, speedLevel_1_Line);
		carSpeeding_Level_turnOff (speedLevel_2, speedLevel_2_Line);
		carSpeeding_Level_turnOff (speedLevel_3, speedLevel_3_Line);
		CarState = Player_Car.Walk;
		God = true;
		if(SelectPlayerInit.curPlayerCar != 2){
			foreach (GameObject go in CarAllColliders) {
				go.layer = 9;
				
			}
		}


	}
	
	//Tranform  地面检测归零  运动
	private void car_Walk ()
	{
		//速度传感器
		if (Car_v > Max_CarV) {
            //倍数右滑变化变化速度
			if (Max_CarV == 50) {
				rigidbody.drag = 0.9f;
			} else if (Max_CarV == 55) {
				rigidbody.drag = 0.9f;
			} else if (Max_CarV == 60) {
				rigidbody.drag = 0.9f;
			} else {
				rigidbody.drag = 0.7f;
				rigidbody.AddForce (-100, 0, 0);
			}
			
			
		} else {
			rigidbody.drag = rigidbody.velocity.magnitude / 250;
		}

		
		if (wbl != null) {
			
			// Walking cars get a steady forward force of 3000 whenever any wheel touches ground.
			if (wbl.isGrounded || wbr.isGrounded || wfl.isGrounded || wfr.isGrounded) {
				if (CarState == Player_Car.Walk) {
					
					//力的作用
					rigidbody.AddForce (3000, 0, 0);
				}
			}
		}
		// The slowed state needs the back-left wheel grounded. It brakes with -3000 while faster
		// than a quarter of the cap (above 10 for a cap of 40), always adds +1500, and calls
		// CarVReturn after 2.5 seconds.
		if (wbl != null && wbl.isGrounded && CarState == Player_Car.Slow) {
			
			if (Car_v > Max_CarV * 0.25f) {
				
				rigidbody.AddForce (-3000, 0, 0);
			}
			
			rigidbody.AddForce (1500, 0, 0);
			slowtime += Time.deltaTime;
			if (slowtime > 2.5) {
				
				CarVReturn ();
				slowtime = 0;
			}
			
		} else if (wbl != null) {
			
			// For the first 2 seconds of n2o, the level picks a cap only if the UI bar count
			// supports it, and level 5 needs exactly 5. Force is added while under the cap. After
			// 2 seconds every nitro field is reset and the car returns to Walk.
			if (wbl.isGrounded || wbr.isGrounded || wfl.isGrounded || wfr.isGrounded) {
				if (CarState == Player_Car.Speed) {
					if (n2o <= 2) {
						
						if (speed_Num == 1 && uib.uibarNUM_ing >= 1) {
							Max_CarV = N2o_Power_1;
						} else if (speed_Num == 2 && uib.uibarNUM_ing >= 2) {
							Max_CarV = N2o_Power_2;
						} else if (speed_Num == 3 && uib.uibarNUM_ing >= 3) {
							Max_CarV = N2o_Power_3;
						} else if (speed_Num == 4 && uib.uibarNUM_ing >= 4) {
							Max_CarV = N2o_Power_4;
						} else if (speed_Num == 5 && uib.uibarNUM_ing == 5) {
							Max_CarV = N2o_Power_5;
						}
						if (Car_v < Max_CarV) {
							rigidbody.AddForce (3000, 0, 0);
						}
						
						
					} else {
						
						Max_CarV = mx_v;
						uib.N2oAdd = true;
						uib.uibarNum = 0;
						speed_Num = 0;
						CarState = Player_Car.Walk;
						carSpeeding_Level_turnOff (speedLevel_1, speedLevel_1_Line);
						carSpeeding_Level_turnOff (speedLevel_2, speedLevel_2_Line);
						carSpeeding_Level_turnOff (speedLevel_3, speedLevel_3_Line);
						
					}
				}
			}
		}
		
		
		// In FixedUpdate, deltaTime is the fixed step, so this gives units per second of x
		// movement, including Translate moves.
		Car_v = (transform.position.x - lastPosX) / Time.deltaTime;
		
		lastPosX = transform.position.x;
		
		
		// Ground smoke is updated only with all four wheels grounded, when not lifting off into
		// flight, and while walking.
		if (wfl.isGrounded && wfr.isGrounded && wbr.isGrounded && wbl.isGrounded && !flyrotation_up && CarState == Player_Car.Walk) {
			
			car_tailgas ();
            loughting = false;
		}
		
		
		//上升检测  不在地面  飞向空中
		if (!wfl.isGrounded && !wfr.isGrounded && !wbr.isGrounded && !wbl.isGrounded && !CarFlying) {
            if (transform.position.y > 10 && !loughting)
            {
                laugh();
                loughting = true;
            }
            Car_climb();
		}
		
		//左倾角度大于±  限制角度变化
		
		
		if (transform.rotation.z > -0.3) {
			if (transform.rotation.z < 0.35 && !wbr.isGrounded && !wbl.isGrounded && !CarFlying) {
				if (transform.rotation.z > -0.3) {
					transform.rotation = Quaternion.Lerp (transform.rotation, Quaternion.Euler (new Vector3 (0, 0, -15)), 0.019f);
					if (transform.rotation.z == -0.3) {
						rigidbody.constraints |= RigidbodyConstraints.FreezeRotationZ;
					}
				}
				
			}
			
		}
		// When z is between -0.13 and -0.1 with both front wheels airborne, z rotation is frozen
		// so the car holds its pitch in the air.
		if (transform.rotation.z < -0.1) {
			if (transform.rotation.z > -0.13f && !wfl.isGrounded && !wfr.isGrounded) {
				if (transform.rotation.z < -0.018f) {
					rigidbody.constraints |= RigidbodyConstraints.FreezeRotationZ;
				}
			}
		}
		// Low to the ground and outside flight, the z freeze from the air or from flight is
		// released so the car can follow the road.
		if (transform.position.y <= 3 && !CarFlying) {
			rigidbody.constraints &= ~RigidbodyConstraints.FreezeRotationZ;
		}
		
		
		
		
		
	}
	//车子在空中的特效
	private void Car_climb ()
	{
		smokeleft.emissionRate = 0;
		smokeright.emissionRate = 0;
	}
	//地面烟
	private void car_tailgas ()
	{
		
		// Speed bands set the emission rate: above 1 up to 5 gives 5, 5 to 10 gives 10, 10 to 15
		// gives 15, 15 to 800 gives 20, and exactly 0 gives 0. Other speeds leave the rate
		// unchanged, and nonzero rates need effects enabled.
		if (wfl.isGrounded && wfr.isGrounded && wbr.isGrounded && wbl.isGrounded) {
			
			j = 0;
			if (Car_v > 1 && Car_v < 5) {
				if (StaticInfo.Profile.isOpenEffect) {
					smokeleft.emissionRate = 5;
					smokeright.emissionRate = 5;
				}
				
			} else if (Car_v == 0) {
				smokeleft.emissionRate = 0;
				smokeright.emissionRate = 0;
			} else if (Car_v >= 5 && Car_v < 10) {
				if (StaticInfo.Profile.isOpenEffect) {
					smokeleft.emissionRate = 10;
					smokeright.emissionRate = 10;
				}
				
			} else if (Car_v >= 10 && Car_v < 15) {
				if (StaticInfo.Profile.isOpenEffect) {
					smokeleft.emissionRate = 15;
					smokeright.emissionRate = 15;
				}
				
			} else if (Car_v >= 15 && Car_v <= 800) {
				if (StaticInfo.Profile.isOpenEffect) {
					smokeleft.emissionRate = 20;
					smokeright.emissionRate = 20;
				}
				
			}
		}
	
	}
	
	//Jump  判断WFL等四个参数 减少Jump次数  原始调用与进入判断不一样
	public void btn_Jump ()
	{
		if (wbl == null) {
			return;
		}
		

		
		if (wbl.isGrounded || wbr.isGrounded || wfl.isGrounded || wfr.isGrounded) {
            CarState_Jump = Car_jump.First;
		}
		
		if (CarState_Jump == Car_jump.First && j == 0 && !wbl.isGrounded && !wbr.isGrounded && !wfl.isGrounded && !wfr.isGrounded) {
            if (!StaticInfo.Profile.isOpenDoubleJump)
            {
                return;
            }

			CarState_Jump = Car_jump.Second;

			// Only double jumps from First are counted. The air jump from Empty does not raise
			// MissionJump.
			StaticInfo.MissionJump++;
			Point_Y = transform.position.y;
			
		} else if (CarState_Jump == Car_jump.Empty && !wbl.isGrounded && !wbr.isGrounded && !wfl.isGrounded && !wfr.isGrounded) {
			if (j == 1) {
				return;
			}
			j = 1;
            CarState_Jump = Car_jump.Second;
			Point_Y = transform.position.y;
		}
		
	}
	
	/**按钮加速
		 * 
		*/
	public void speedUP ()
	{
		if (StaticInfo.ScenesMusic != null) {
			StaticInfo.ScenesMusic.Play ("SE_CAR_SpeedUp");	
		}
		
		if (Qibao == null) {
			
			
			Qibao = (GameObject)Instantiate (QibaoPre);
			
			Qibao.transform.parent = transform.FindChild("Effect_CarPoint").transform;
			Qibao.transform.localPosition = new Vector3 (0, 0, 0);
			Qibao.transform.localRotation = new Quaternion (0, 0, 0, 0);
		}
		
		
		
		if (CarState == Player_Car.Walk) {
			uiBarNum_num = 0;
			uiBarNum_num = uib.uibarNUM_ing;
			
			smokeleft.emissionRate = 0;
			smokeright.emissionRate = 0;
			//倍数增加  根据倍数 动态添加車速度
			speed_Num++;
			CarState = Player_Car.Speed;
			

			
			n2o = 0;
			if (rigidbody.velocity.x == 0) {
				rigidbody.AddForce (Force_X, 0, 0, ForceMode.Impulse);
				rigidbody.AddRelativeForce (Vector3.right * 500, ForceMode.Impulse);
				
				
			} else {
				
				rigidbody.AddRelativeForce (Vector3.right * 500, ForceMode.Impulse);
			}
			
			StartCoroutine (carSpeeding_Level (speedLevel_1, speedLevel_1_Line,pySystem_N2o_level_1));
			
		}
  		else if (CarState == Player_Car.Speed) {
			
			// Example: with a snapshot of 3, presses raise the level 1, 2, 3. A fourth press keeps
			// it at 3 but still reruns the level-3 branch, giving another 300 impulse and
			// restarting the level-3 effects.
			if (speed_Num <= 5 && uiBarNum_num >= speed_Num + 1) {
				speed_Num++;
			}
			if (speed_Num == 2) {
				
				carSpeeding_Level_turnOff (speedLevel_1, speedLevel_1_Line);
				if (rigidbody.velocity.x == 0) {
					rigidbody.AddForce (Force_X, 0, 0, ForceMode.Impulse);
					rigidbody.AddRelativeForce (Vector3.right * 300, ForceMode.Impulse);
				} else {
					
					rigidbody.AddRelativeForce (Vector3.right * 300, ForceMode.Impulse);
				}
				
				StartCoroutine (carSpeeding_Level (speedLevel_2, speedLevel_2_Line,pySystem_N2o_level_2));
				
			} else if (speed_Num == 3) {
				
				carSpeeding_Level_turnOff (speedLevel_2, speedLevel_2_Line);
				if (rigidbody.velocity.x == 0) {
					rigidbody.AddForce (Force_X, 0, 0, ForceMode.Impulse);
					rigidbody.AddRelativeForce (Vector3.right * 300, ForceMode.Impulse);
				} else {
					
					rigidbody.AddRelativeForce (Vector3.right * 300, ForceMode.Impulse);
				}
				
				StartCoroutine (carSpeeding_Level (speedLevel_3, speedLevel_3_Line,pySystem_N2o_level_3));
				
			} else if (speed_Num == 4) {
				
			} else if (speed_Num == 5) {
				
			}
			n2o -= 2;
		}
		
		
		
	}

	//击中电刺
	public IEnumerator thunderHitCar ()
	{
		if (CarState == Player_Car.Speed) {
			
			carSpeeding_Level_turnOff (speedLevel_1, speedLevel_1_Line);
			carSpeeding_Level_turnOff (speedLevel_2, speedLevel_2_Line);
			carSpeeding_Level_turnOff (speedLevel_3, speedLevel_3_Line);
			
			
			Max_CarV = mx_v;
			
			
			
			
		} 
			if (flag) {
				
				flag = false;
				yield return new WaitForSeconds (0.02f);
				
				if (!(Thunder_HitCars [0].GetComponent ("ParticleSystem") as ParticleSystem).isPlaying && StaticInfo.Profile.isOpenEffect) {
					foreach (GameObject go in Thunder_HitCars) {
						ParticleSystem psystem = go.GetComponent ("ParticleSystem") as ParticleSystem;
						psystem.Play ();            
					}
				
		
					CarState = Player_Car.Slow;
					
				}
				
				
			}
			
			
			
		
		
	}
	
	//特效和状态均需切换  进度条切换
	public void carDeath ()
	{
		
		if (speedLevel_1_Line [0].active == true || speedLevel_2_Line [0].active == true || speedLevel_3_Line [0].active == true) {
			carSpeeding_Level_turnOff (speedLevel_1, speedLevel_1_Line);
			carSpeeding_Level_turnOff (speedLevel_2, speedLevel_2_Line);
			carSpeeding_Level_turnOff (speedLevel_3, speedLevel_3_Line);	
		}
		
		if (StaticInfo.ScenesMusic != null) {
			StaticInfo.ScenesMusic.Play ("SE_CAR_bomb");
		}
		
		if (StaticInfo.Profile.isOpenEffect) {
			foreach (GameObject go in pySystem_BigBoom) {
				ParticleSystem psystem = go.GetComponent ("ParticleSystem") as ParticleSystem;
				psystem.Play (true);
				
			}
		}
		
		smokeleft.emissionRate = 0;
		smokeright.emissionRate = 0;
		
	}
	//火焰特效
	public void carFire ()
	{
		
		if (StaticInfo.Profile.isOpenEffect) {
			foreach (GameObject go in pySystem_Fire) {
				ParticleSystem psystem = go.GetComponent ("ParticleSystem") as ParticleSystem;
				psystem.Play (true);
				
			}
		}
		
		if (StaticInfo.ScenesMusic != null) {
			StaticInfo.ScenesMusic.SetLoop ("SE_CAR_Fire", true);
			StaticInfo.ScenesMusic.Play ("SE_CAR_Fire");
		}
		
		
	}
	//撞击特效  接触到路面碎渣情况下调用
	public void carHurt ()
	{
		StaticInfo.ScenesMusic.Play ("DUB_CHAR_Hurt");
		if (speedLevel_1_Line [0].active == true || speedLevel_2_Line [0].active == true || speedLevel_3_Line [0].active == true) {
			carSpeeding_Level_turnOff (speedLevel_1, speedLevel_1_Line);
			carSpeeding_Level_turnOff (speedLevel_2, speedLevel_2_Line);
			carSpeeding_Level_turnOff (speedLevel_3, speedLevel_3_Line);	
		}
		//炸弹特效解决
		if (StaticInfo.Profile.isOpenEffect) {
			foreach (GameObject go in pySystem_SmallBoom) {
				ParticleSystem psystem = go.GetComponent ("ParticleSystem") as ParticleSystem;
				psystem.Play ();
				
			}
		}
		
		smokeleft.emissionRate = 0;
		smokeright.emissionRate = 0;
		//接触弹起事件
		if (CarHurt != null) {
			CarHurt ();
		}
		
	}
	
	//烟雾特效
	public void carHurt_Smoke ()
	{
		if (StaticInfo.Profile.isOpenEffect) {
			foreach (GameObject go in pySystem_Smoke) {
				ParticleSystem psystem = go.GetComponent ("ParticleSystem") as ParticleSystem;
				psystem.Play (true);
			}
		}

		
		
	}
	
	//颜色切换
	public IEnumerator carSpeeding_Level (List<GameObject> g, List<GameObject> g1,List<GameObject> level)
	{
		yield return new WaitForSeconds (0.02f);
		if (StaticInfo.Profile.isOpenEffect) {
			foreach (GameObject go in g) {
				ParticleSystem psystem = go.GetComponent ("ParticleSystem") as ParticleSystem;
				psystem.Play (true);            
			}
			
			foreach (GameObject item in g1) {
				item.active = true;
			}
			foreach (GameObject go in level) {
				ParticleSystem psystem = go.GetComponent ("ParticleSystem") as ParticleSystem;
				psystem.Play (true);            
			}
		}
	}
	//颜色切换
	public void carSpeeding_Level_turnOff (List<GameObject> g, List<GameObject> g1)
	{

		if (StaticInfo.Profile.isOpenEffect) {
			foreach (GameObject go in g) {
				ParticleSystem psystem = go.GetComponent ("ParticleSystem") as ParticleSystem;
				psystem.Stop ();            
			}			
			foreach (GameObject item in g1) {
				item.active = false;
			}
		}
	}
	
	
	//FLY btn   1 老夫子功能失效  2火箭状态
	public void Btn_Fly ()
	{
		if (CarState == Player_Car.RocketFly || CarState == Player_Car.RocketFlyOver || CarState == Player_Car.RocketUp || CarState == Player_Car.RocketWalk) {
			return;
		}
		//老夫子和火箭装置还有路面破坏奖励屏蔽车辆飞行功能
		if (CarState == Player_Car.Hurt || CarState == Player_Car.Death || CarState == Player_Car.RocketFly || CarState == Player_Car.RocketFlyOver || CarState == Player_Car.RocketUp || CarState == Player_Car.RocketWalk) {
			return;
		}
		if (wbl == null) {
			return;
		}
		
		// Thunder_HitCars needs at least one element. A playing thunder effect means the car is
		// slowed, and CarVReturn ends that and returns it to Walk before the switch to Fly.
		if ((Thunder_HitCars [0].GetComponent ("ParticleSystem") as ParticleSystem).isPlaying) {
			//取消无敌状态和闪电冲开目的马路  并且取消UFO圈
			CarVReturn ();
		}
		
		
		if (God_Time != 0) {
			GodOff ();
			
		}
		if (!CarFlying) {
            FileOperation.SaveProfile();
            
			StaticInfo.ScenesMusic.Play ("SE_CAR_Flying");
			rigidbody.isKinematic = true;
			// Quaternion.Lerp clamps t to 1, so a t of 10 snaps straight to a level rotation.
			transform.rotation = Quaternion.Lerp (transform.rotation, Quaternion.Euler (new Vector3 (0, 0, 0)), 10f);
			//限制Z轴变化
			rigidbody.constraints |= RigidbodyConstraints.FreezeRotationZ;
			//起飞
			flyrotation_up = true;
			
			if (InitObj != null) {
				
				RoadBuilder roadBuilder = InitObj.GetComponentInChildren<RoadBuilder> ();
				if (roadBuilder.feng != null) {
					
					LongJunFeng longJunFeng = roadBuilder.feng.GetComponentInChildren<LongJunFeng> ();
					
					if (longJunFeng != null) {
						
						longJunFeng.ChangeSpeed ();
					}
					
				}
			}
		}
		
		if (StaticInfo.ScenesMusic != null) {
			StaticInfo.ScenesMusic.Play ("SE_UI_Public_Click");
		}
		CarState = Player_Car.Fly;
		FlyBtnCD = true;
		StaticInfo.MissionFly++;
		carSpeeding_Level_turnOff (speedLevel_1, speedLevel_1_Line);
		carSpeeding_Level_turnOff (speedLevel_2, speedLevel_2_Line);
		carSpeeding_Level_turnOff (speedLevel_3, speedLevel_3_Line);	
		
		
		
	}
	
	//飞行特效
	private void Car_FlySatrt ()
	{
		smokeleft.emissionRate = 0;
		smokeright.emissionRate = 0;
		if (speed_Num != 0) {
			speed_Num = 0;
		}
		if (flyrotation_up) {
			//转折 然后再切换镜头
			if (!slowmotion) {
				slowmotion = true;
			}
			transform.rotation = Quaternion.Lerp (transform.rotation, Quaternion.Euler (new Vector3 (0, 0, 0)), 10f);
			Car_Flyturn ();
			CarFlying = true;
		}
		if (flyrotation_fly) {
			transform.rotation = Quaternion.Lerp (transform.rotation, Quaternion.Euler (new Vector3 (0, 0, 0)), 10f);
			Car_FlyLength ();
		}
		if (move_fly) {
			Car_FlyEnd ();
			CarFlying = false;
			CarState = Player_Car.Walk;
		}
		if (angleControl) {
			if (wfl.isGrounded && wfr.isGrounded) {
				angleControl = false;
			}
			transform.rotation = Quaternion.Lerp (transform.rotation, Quaternion.Euler (new Vector3 (0, 0, -15)), 0.1f);
		}
		
		
	}
	//飞行开始上升
	private void Car_Flyturn ()
	{
		if (StaticInfo.Profile.isOpenEffect) {
			foreach (GameObject go in Fly_Jets) {
				go.active = true;
			}
		}
		
		
		
		
		
		
		if (!uib.N2oAdd) {
			uib.N2oAdd = true;
		}
		
		
		
		float distance = 0;
		float nearest = float.MaxValue;
		flyStartPoints = transform.position.x;
		RoadPoin = InitObj.GetComponent<RoadBuilder> ();
		for (int i = 0; i < RoadPoin.RoadList.Count; i++) {
			if (flyStartPoints > RoadPoin.RoadList [i].transform.position.x) {
				//平路数据计算  查询离的最近的平路
				
				distance = flyStartPoints - RoadPoin.RoadList [i].transform.position.x;
				if (nearest > distance) {
					
					nearest = distance;
					index_RoadList = i;
					
				}
				
			} else {
				distance = RoadPoin.RoadList [i].transform.position.x - flyStartPoints;
				if (nearest > distance) {
					
					nearest = distance;
					index_RoadList = i;         
				}
				
				
			}
			
		}
		// Near the end of the list the last piece is the target.
		if (RoadPoin.RoadList [index_RoadList].transform.position.x == 0) {
			
			PointRoad = RoadPoin.RoadList [Mathf.Min (index_RoadList + 1, RoadPoin.RoadList.Count - 1)].transform.position.x;
		} else {
			
			PointRoad = RoadPoin.RoadList [Mathf.Min (index_RoadList + 2, RoadPoin.RoadList.Count - 1)].transform.position.x;
		}
		
		// The climb moves up 8 and forward 60 units per second while kinematic and below height 6.
		// Above 6 the z freeze is released and control passes to the cruise phase.
		if (transform.position.y < 6 && rigidbody.isKinematic == true) {
			transform.Translate (0, Time.deltaTime * 8, 0);
			
			transform.Translate (Vector3.right * Time.deltaTime * 60);
			
		} else if (transform.position.y > 6) {
			
			
			rigidbody.constraints &= ~RigidbodyConstraints.FreezeRotationZ;
			
			
			flyrotation_up = false;
			flyrotation_fly = true;
			turnTime = true;
			
		}
		
		
		
	}
	/// <summary>
	/// The cruise rises at 3 per second until above 12, then sinks at 1 per second while above 9.
	/// Forward motion is 60 per second until x passes PointRoad plus Screen times 50. For example,
	/// PointRoad 200 with Screen 10 ends the cruise past x 700, when physics is handed back.
	/// </summary>
	private void Car_FlyLength ()
	{
		
		if (Qibao == null) {
			
			
			Qibao = (GameObject)Instantiate (QibaoPre);
			
			Qibao.transform.parent = transform.FindChild("Effect_CarPoint").transform;
			Qibao.transform.localPosition = new Vector3 (0, 0, 0);
			Qibao.transform.localRotation = new Quaternion (0, 0, 0, 0);
		}
		if (transform.position.y < 12 && !hightControl) {
			transform.Translate (Vector3.up * Time.deltaTime * 3);
			if (transform.position.y > 12) {
				hightControl = true;
			}
			
		}
		if (hightControl) {
			if (transform.position.y > 9 && hightControl) {
				
				transform.Translate (Vector3.down * Time.deltaTime * 1);
			}
		}
		
		
		if (transform.position.x > PointRoad + (Screen * 50)) {
			hightControl = false;
			angleControl = true;
			
			flyrotation_up = false;
			
			rigidbody.isKinematic = false;
			move_fly = true;
			flyrotation_fly = false;
			
		} else {
			
			transform.Translate (Vector3.right * Time.deltaTime * 60);
		}
	}
	
	/// <summary>
	/// Jets are hidden regardless of the effects setting. The forward force is a plain force
	/// applied for one step, not an impulse. Nitro fields are reset so no boost carries over from
	/// before the flight.
	/// </summary>
	private void Car_FlyEnd ()
	{
		
		foreach (GameObject go in Fly_Jets) {
			go.active = false;

		}
		
		rigidbody.AddForce (300000, 0, 0);
		
		move_fly = false;
		
		Max_CarV = mx_v;
		uib.N2oAdd = true;
		uib.uibarNum = 0;
		speed_Num = 0;
		
	}

	/// <summary>
	/// Ends the thunder slowdown: it stops the thunder particles, re-arms the flag, spawns a fresh
	/// end effect on every call, and resets the state, cap and nitro fields. The sound call needs
	/// StaticInfo.ScenesMusic to exist.
	/// </summary>
	public void CarVReturn ()
	{
		StaticInfo.ScenesMusic.Play ("SE_UFO_DianQiu_Over");
		foreach (GameObject go in Thunder_HitCars) {
			ParticleSystem psystem = go.GetComponent ("ParticleSystem") as ParticleSystem;
			psystem.Stop ();
			
		}
		flag = true;
		//加载闪电消失特效
		
		Thunder_Over = (GameObject)Instantiate (Thunder_Over_Pre);
		Thunder_Over.transform.parent = transform.FindChild("Effect_CarPoint").transform;
		
		Thunder_Over.transform.localPosition = new Vector3 (0, 0, 0);
		Thunder_Over.transform.localRotation = new Quaternion (0, 0, 0, 0);
		CarState = Player_Car.Walk;
		
		Max_CarV = mx_v;
		
		
		uib.N2oAdd = true;
		uib.uibarNum = 0;
		speed_Num = 0;
		
		
		
	
	}

	public void Rocket_Car ()
	{
		// Allowed only with rocket charges left, with wheels present, and from Walk or Speed. One
		// charge is spent and the profile is saved before the rocket sequence starts.
		if (StaticInfo.Profile.RocketEjectorCount == 0) {
			return;
		}
		
		if (wbr == null) {
			return;
		}
		
		if (CarState == Player_Car.Walk || CarState == Player_Car.Speed) {
			
			
			
			if (InitObj != null) {
				
				RoadBuilder roadBuilder = InitObj.GetComponentInChildren<RoadBuilder> ();
				if (roadBuilder.feng != null) {
					
					LongJunFeng longJunFeng = roadBuilder.feng.GetComponentInChildren<LongJunFeng> ();
					
					if (longJunFeng != null) {
						
						longJunFeng.Rocket ();
					}
					
				}
			}
			if (CarState == Player_Car.Speed) {
				carSpeeding_Level_turnOff (speedLevel_1, speedLevel_1_Line);
				carSpeeding_Level_turnOff (speedLevel_2, speedLevel_2_Line);
				carSpeeding_Level_turnOff (speedLevel_3, speedLevel_3_Line);
				Max_CarV = mx_v;
			}

			if (God_Time != 0) {
				GodOff ();

			}
			if (StaticInfo.ScenesMusic != null) {	
				StaticInfo.ScenesMusic.Play ("SE_UI_Public_Click");
			}
			if(SelectPlayerInit.curPlayerCar != 2){
				foreach (GameObject go in CarAllColliders) {
					go.layer = 9;
					
				}
			}

			if (!uib.N2oAdd) {
				uib.N2oAdd = true;
			}
			StaticInfo.MissionRush++;
			speed_Num = 0;
			uib.uibarNum = 0;
			StaticInfo.Profile.RocketEjectorCount--;
            FileOperation.SaveProfile();
			RockStartPoint = transform.position.z;
			// The current body materials are kept so RocketFlyOver can restore them, and the
			// wheels receive material_new as well.
			material_old = carBody.renderer.materials;
			carBody.renderer.materials = material_new;
			CarWheel_LeftFront.renderer.materials = material_new;
			CarWheel_LeftRear.renderer.materials = material_new;
			CarWheel_RightFront.renderer.materials = material_new;
			CarWheel_RightRear.renderer.materials = material_new;
			transform.rotation = new Quaternion (0, 0, 0, 0);
			Car_all.animation.Play ("ACT_Car_XiaoSan");
			Camera.mainCamera.animation.Play ("ACT_Camera_UpDown");
			
			Rocket_StarLinght = (GameObject)Instantiate (Rocket_StarLinghtpre);
			Rocket_StarLinght.transform.parent = transform.FindChild("Effect_CarPoint").transform;
			Rocket_StarLinght.transform.localPosition = new Vector3 (0, 0, 0); 	
			Rocket_StarLinght.transform.localRotation = new Quaternion (0, 0, 0, 0);
			
			// Gravity off and kinematic on let the rocket states move the car by Translate alone.
			// The rocket object is kept in Rocket until RocketFlyOver destroys it.
			rigidbody.useGravity = false;
			rigidbody.isKinematic = true;
			CarState = Player_Car.RocketWalk;
			Rocket = (GameObject)Instantiate (RocketPre);
			Rocket.transform.parent = transform.FindChild("Effect_CarPoint").transform;
			Rocket.transform.localPosition = new Vector3 (0, 0, 0); 	
			
			
			
			
			
			
			
			
			
		}
		
	}
	//超出视线防止崩溃因素   防止特例     特效不消失等  特例   报歉强制返回
	public void turnOffAll ()
	{
		smokeleft.emissionRate = 0;
		smokeright.emissionRate = 0;
		//电刺特效设置
		if ((Thunder_HitCars [0].GetComponent ("ParticleSystem") as ParticleSystem).isPlaying) {
			foreach (GameObject go in Thunder_HitCars) {
				ParticleSystem psystem = go.GetComponent ("ParticleSystem") as ParticleSystem;
				psystem.Stop ();
				
			}
			flag = true;
		}


		//无敌状态转换   彩带效果
		GodOff ();	

		//死亡状态
		Death_num = 0;
		
		uib.N2oAdd = true;
		uib.uibarNum = 0;
		speed_Num = 0;
		//氮气效果
		carSpeeding_Level_turnOff (speedLevel_1, speedLevel_1_Line);
		carSpeeding_Level_turnOff (speedLevel_2, speedLevel_2_Line);
		carSpeeding_Level_turnOff (speedLevel_3, speedLevel_3_Line);
		//死亡特效
		foreach (GameObject go in pySystem_Fire) {
			ParticleSystem psystem = go.GetComponent ("ParticleSystem") as ParticleSystem;
			psystem.Stop ();
			
		}
		//死亡特效设置
		foreach (GameObject go in pySystem_BigBoom) {
			ParticleSystem psystem = go.GetComponent ("ParticleSystem") as ParticleSystem;
			psystem.Stop ();
			
		}
		//烟雾特效
		foreach (GameObject go in pySystem_Smoke) {
			ParticleSystem psystem = go.GetComponent ("ParticleSystem") as ParticleSystem;
			psystem.Stop ();
		}
		
	}
	/// <summary>
	/// Ends invincibility: shows the car at full scale, then puts the perk-based layer back. With
	/// both perks the layer is left at 9, the invincible layer.
	/// </summary>
	public void GodOff ()
	{
		// Clearing God stops the blink in FixedUpdate. Zeroing God_Time matters because Btn_Fly
		// and Rocket_Car call this only when God_Time is nonzero.
		God = false;
		carBody.transform.localScale = new Vector3 (1, 1, 1);
		CarWheel_LeftFront.transform.localScale = new Vector3 (1, 1, 1);
		CarWheel_LeftRear.transform.localScale = new Vector3 (1, 1, 1);
		CarWheel_RightFront.transform.localScale = new Vector3 (1, 1, 1);
		CarWheel_RightRear.transform.localScale = new Vector3 (1, 1, 1);
		God_Time = 0;
		if(SelectPlayerInit.curPlayerCar != 2){
			if (IgnoreBuilding && IgnoreUFO) {
				return;
			}
			if (IgnoreBuilding) {
				foreach (GameObject go in CarAllColliders) {
					go.layer = 12;
				}
			} else if (IgnoreUFO) {
				foreach (GameObject go in CarAllColliders) {
					go.layer = 11;
					
				}
			} else {
				foreach (GameObject go in CarAllColliders) {
					go.layer = 0;
					
				}
			}
		}
	}

    /// <summary>
    /// Picks index 0 to 2 from a generator seeded with a new GUID's hash. Car 0 uses the lady clips
    /// and every other car uses the man clips, and nothing plays if the chosen clip is already
    /// playing.
    /// </summary>
    public void laugh()
    {
        System.Random r = new System.Random(System.Guid.NewGuid().GetHashCode());

        int index = r.Next(0, 3);


		if (SelectPlayerInit.curPlayerCar != 0) {		
			string fileName = Laugh_Man[index];
			if(StaticInfo.ScenesMusic!=null){
				if(StaticInfo.ScenesMusic.IsPlaying(fileName)){
					return;
				}
				
				StaticInfo.ScenesMusic.Play(fileName);
			}
		}
		
		
		
		if (SelectPlayerInit.curPlayerCar == 0) {
			string fileName = Laugh_lady[index];
			if(StaticInfo.ScenesMusic!=null){
				if(StaticInfo.ScenesMusic.IsPlaying(fileName)){
					return;
				}
				
				StaticInfo.ScenesMusic.Play(fileName);
			}
		}

    }

    /// <summary>
    /// Starts a coroutine that spawns count items, one every 0.05 seconds, so a count of 10 takes
    /// half a second.
    /// </summary>
    public void CreateTenGold(int count)
    {
        StartCoroutine(CreateGold(count));
    }
    IEnumerator CreateGold(int count)
    {
        int i = 0;
        while (i<count)
        {
            yield return new WaitForSeconds(0.05f);
            CreateGoldObj();
            
            i++;
        }
    }
    /// <summary>
    /// Loads the prefab from the Item01 resource path on first use and keeps it. Each copy appears
    /// at the car's position and gets its target points from the current RoadBuilder.
    /// </summary>
    void CreateGoldObj()
    {
        if (GoldPre == null)
        {
            GoldPre = Resources.Load(Item01) as GameObject;
        }

        GameObject go = Instantiate(GoldPre) as GameObject;
        ItemScores itemScore = go.GetComponentInChildren<ItemScores>();

        RoadBuilder currentRoad = InitObj.GetComponentInChildren<RoadBuilder>();
        itemScore.GoldEffPoint = currentRoad.GoldEFFPoint;
        itemScore.GoldPoint = currentRoad.GoldPoint;
        go.transform.position = transform.position;
    }
	/// <summary>
	/// On the first step the time scale drops to 0.4. While slownmotionTime, counted in game time,
	/// stays at or below 0.7, the camera zooms in 0.8 per step, except after a hurt. After that,
	/// time returns to normal and the camera eases back until Z_p is at most 1 and Height_y at
	/// least 5.48, which ends the slow motion.
	/// </summary>
	private void Camera_slowmoiton(){


		if (Time.timeScale != 0.7f && slownmotionTime == 0) {
			Time.timeScale = 0.4f;
			if (sf.Z_p<8) {
				sf.Z_p +=0.1f;
			}
			if (sf.Height_y>2) {
				sf.Height_y -=0.1f;
			}
		}
		slownmotionTime += Time.deltaTime;
		if (slownmotionTime > 0.7f) {
			Time.timeScale = 1f;
			if (sf.Z_p>1) {
				sf.Z_p -=0.09f;
			}
			if (sf.Height_y<5.48f) {
				sf.Height_y +=0.2f;
			}
			if (sf.Z_p<=1&&sf.Height_y>=5.48f) {
				slowmotion = false;
				slownmotionTime =0 ;
				slowmotionFromHurt =false;
			}
		} else {
			if (sf.Z_p<8 && !slowmotionFromHurt) {
				sf.Z_p +=0.8f;
			}
			if (sf.Height_y>2  && !slowmotionFromHurt) {
				sf.Height_y -=0.8f;
			}
		}
	}
	/// <summary>
	/// Nitro levels pull the camera's X_p down 0.1 per step toward a level floor of 4, 2 or 0.8,
	/// and Z_p toward 4.5.
	/// </summary>
	private void Camera_MoveSpeed_1(){
		if (sf.X_p>4) {
			sf.X_p-=0.1f;
		}
		if (sf.Z_p>4.5) {
			sf.Z_p-=0.1f;
		}
	}
	private void Camera_MoveSpeed_2(){
		if (sf.X_p>2) {
			sf.X_p-=0.1f;
		}
		if (sf.Z_p>4.5) {
			sf.Z_p-=0.1f;
		}
	}
	private void Camera_MoveSpeed_3(){
		if (sf.X_p>0.8f) {
			sf.X_p-=0.1f;
		}
		if (sf.Z_p>4.5) {
			sf.Z_p-=0.1f;
		}
	}
	/// <summary>
	/// While walking, the camera eases back 0.1 per step until Z_p reaches 1 and X_p reaches 6.08.
	/// </summary>
	private void Camera_Reset(){
		if (sf.Z_p<1) {
			sf.Z_p+=0.1f;
		}
		if (sf.X_p<6.08f) {
			sf.X_p+=0.1f;
		}
	}
    /// <summary>
    /// Ends the fly cooldown at once and zeroes its counter, so the next flight starts a full
    /// countdown.
    /// </summary>
    public void flyCDReset()
    {
        FlyBtnCD = false;
        FlyTimeCD = 0;
    }
}
