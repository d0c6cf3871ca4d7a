using UnityEngine;

// The level camera's follower: keeps the camera X_p ahead of the target on x, eases it to Height_y above it,
// and sets it Z_p nearer than where the scene placed it. CarControl moves these offsets for boosts and slow motion.
public class SmoothFollow : MonoBehaviour {
	
	public Transform target;
	public float X_p = 6.08f;
	public float Z_p = 1f;
	public float Height_y = 5.48f;
	public GameObject BaoBoLi;
	const float heightDamping = 2f;
	float baseZ;
	
	void Start () {
		baseZ = transform.position.z - Z_p;
	}
	
	void LateUpdate () {
		if(target == null)
			return;
		Vector3 pos = transform.position;
		pos.x = target.position.x + X_p;
		pos.y = Mathf.Lerp(pos.y, target.position.y + Height_y, heightDamping * Time.deltaTime);
		pos.z = baseZ + Z_p;
		transform.position = pos;
	}
}
