using UnityEngine;

public class ShaYu : MonoBehaviour {
	public GameObject Root;
	
	public GameObject[] AttackEff;
	
	public GameObject AnimObj;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void Kill()
	{
        // Clears the z angle of the player's rotation before the shark grabs the car.
        StaticInfo.Player.transform.rotation = Quaternion.Euler(new Vector3(StaticInfo.Player.transform.rotation.eulerAngles.x, StaticInfo.Player.transform.rotation.eulerAngles.y, 0));
		if(StaticInfo.ScenesMusic != null)
		{
			StaticInfo.ScenesMusic.Play("SE_Gaming_Shark_Attack");
		}
		StaticInfo.Player.GetComponentInChildren<CarControl>().CarState = CarControl.Player_Car.Shark;
        
        //停止跟随
        // Following is stopped before the shark is parented, or Update would keep moving it behind
        // the player.
        Root.GetComponent<LongJunFeng>().LongJunFeng_follow = false;

		AnimObj.animation.Play("ACT_SC2_DaBaiSha_Attack");

        //鲨鱼的root设定在车上
        Root.transform.parent = StaticInfo.Player.transform;
        // The shark sits at the car's origin, so it moves along with the car.
        Root.transform.localPosition = Vector3.zero;

        //大白鲨攻击的特效
		if(AttackEff != null)
		{
			foreach(GameObject eff in AttackEff)
			{
				// Each attack effect must have a ParticleSystem under it, or Play throws.
				eff.GetComponentInChildren<ParticleSystem>().Play();
			}
		}
	}
	
	void OnTriggerEnter(Collider col)
	{
		if(col.gameObject.tag == "CarEvent")
		{	
			StaticInfo.Player.GetComponent<CarControl>().Long = true;
			StaticInfo.HP = 0;
			return;
		}
	}
}
