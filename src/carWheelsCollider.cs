/*
 * Each frame, places a visual wheel to match its WheelCollider and spins it by the collider's rpm.
 */
using UnityEngine;

public class carWheelsCollider : MonoBehaviour {

    public WheelCollider CorrespondingCollider;
    private float RotationValue = 0.0f;

	
	void Start () {

    }

    // Update is called once per frame
    void Update () {
        
        if (CorrespondingCollider != null)
        {
            RaycastHit hit;

            Vector3 point = CorrespondingCollider.transform.TransformPoint(CorrespondingCollider.center);

            // The ray reaches suspension distance plus radius; on a hit the wheel sits one radius
            // above the contact, otherwise at full suspension drop.
            if (Physics.Raycast(point, -CorrespondingCollider.transform.up, out hit, CorrespondingCollider.suspensionDistance + CorrespondingCollider.radius))
            {
                transform.position = hit.point + CorrespondingCollider.transform.up * CorrespondingCollider.radius;
            }
            else
            {
                transform.position = point - CorrespondingCollider.transform.up * CorrespondingCollider.suspensionDistance;
            }

            transform.rotation = CorrespondingCollider.transform.rotation * Quaternion.Euler(RotationValue, 0.0f, 0.0f);

            // rpm times 6 is degrees per second (360 per 60 s): 100 rpm adds 600 degrees per
            // second about local x.
            RotationValue += CorrespondingCollider.rpm * (6.0f) * Time.deltaTime;
        }
    }
}
