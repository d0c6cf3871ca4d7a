/*
 * Drives one pickup. When isOpenMagnet, car 0 or a rocket state pulls it, it homes toward the
 * player. When it touches the car it is marked eaten, flies toward GoldPoint and, once close
 * enough in x, plays an effect and sound, destroys itself and adds one to the matching static
 * counter. A BigCoin skips that flight: on contact it asks the car for 10 gold, counts a mission
 * big coin and is destroyed at once.
 */
using UnityEngine;

public class ItemScores : MonoBehaviour {
	public GameObject PSObj;
	public GameObject GoldPoint;
	public GameObject GoldEffPoint;
	public enum ItemTypes
	{
		//金币
        Coin,
		//红金块
        Red,
		//黑宝石
        Black,
		//蓝宝石
        Blue,
		//紫金块
        Purple,
		//绿宝石
        Green,
		//金元宝
        Yellow,
		//大金币
        BigCoin
	}

    public bool Running = false;
	public ItemTypes ItemType=ItemTypes.Coin;
	
	/// <summary>
	/// Set once by OnTriggerEnter; it switches Update from the attract phase to the collect flight.
	/// </summary>
	bool IsEat = false;
	/// <summary>
	/// Stops a second count if Update runs again before the deferred Destroy removes the object.
	/// </summary>
	bool IsDes = false;
	
    void Start()
    {

    }
	// Update is called once per frame
	void Update () 
    {
		if (StaticInfo.Player == null) 
			return;
		if (StaticInfo.IsGamePause)
			return;
		
		if(IsEat)
		{
			this.transform.LookAt(GoldPoint.transform);
			this.transform.Translate(Vector3.forward * Time.deltaTime*100);
			
			// Arrival checks x alone: with GoldPoint at x=100, an item at x=99.5 gives 0.5 ≤ 1 and
			// is collected, whatever its y.
			if(GoldPoint.transform.position.x - transform.position.x <=1)
			{
				if(!IsDes && ItemType != ItemTypes.BigCoin)
				{
					if( StaticInfo.Profile.isOpenEffect == true )
					{
						GameObject EndPSOBJ = Instantiate(PSObj) as GameObject;
						EndPSOBJ.transform.position = GoldEffPoint.transform.position;
					}
                    if (StaticInfo.ScenesMusic != null)
                        StaticInfo.ScenesMusic.Play("SE_ITEM_GetStone");
					IsDes = true;
					// Destroy takes effect at the end of the frame, so the counter update below
					// still runs.
					Destroy (gameObject);
					
					
					switch(ItemType)
					{	
						case ItemTypes.Coin:
                            StaticInfo.CurrentCoins++;
                            StaticInfo.MissionCoins++;
							break;
						case ItemTypes.Red:
                            StaticInfo.CurrentRed++;
                            break;
						case ItemTypes.Black:
                            StaticInfo.CurrentBlack++;
                            break;
						case ItemTypes.Blue:
                            StaticInfo.CurrentBlue++;
                            break;
						case ItemTypes.Purple:
                            StaticInfo.CurrentPurple++;
                            break;
						case ItemTypes.Green:
                            StaticInfo.CurrentGreen++;
                            break;
						case ItemTypes.Yellow:
                            StaticInfo.CurrentYellow++;
                            break;
					}
				}
			}
		}
		else {
            CarControl PlayerCar = StaticInfo.Player.GetComponentInChildren<CarControl>();

            // With isOpenMagnet or car 0, items within 15 units ahead are pulled; otherwise, and
            // always on bird levels, only the four rocket states pull them. Running is never
            // reset, so a pulled item keeps homing after the condition ends.
            if ((StaticInfo.Profile.isOpenMagnet || (SelectPlayerInit.curPlayerCar == 0)) && !StaticInfo.CurrentLevel.IsBird)
            {
                if ((this.transform.position.x - StaticInfo.Player.transform.position.x) <= 15f)
                {
                    this.Running = true;
                }
            }
            else if ((((PlayerCar.CarState == CarControl.Player_Car.RocketFly) || (PlayerCar.CarState == CarControl.Player_Car.RocketUp)) || ((PlayerCar.CarState == CarControl.Player_Car.RocketWalk) || (PlayerCar.CarState == CarControl.Player_Car.RocketFlyOver))) && ((this.transform.position.x - StaticInfo.Player.transform.position.x) <= 15f))
            {
                this.Running = true;
            }

            if (this.Running)
            {
                this.transform.LookAt(StaticInfo.Player.transform);
                this.transform.Translate(Vector3.forward * Time.deltaTime * 70f);
            }
		}
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.tag == "CarEvent")
		{	
			if(IsEat)
				return;
			IsEat = true;
			if(ItemType == ItemTypes.BigCoin)
			{	
                CarControl PlayerCar = StaticInfo.Player.GetComponentInChildren<CarControl>();
                if (PlayerCar != null)
                    PlayerCar.CreateTenGold(10);

                StaticInfo.MissionBigCoins ++;
				Destroy(gameObject);
			}
		}
		
	}
	

}
