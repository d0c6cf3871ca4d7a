/*
 * Moves a shadow under the player car each frame, trailing 0.22 on x at fixed z -0.5, and hides it
 * for a Shark car with eat at least 50.
 */
using UnityEngine;

public class ShadowFollow : MonoBehaviour
{
    public GameObject CarShadow;
    private float y;

    void Update()
    {

        // Height is capped at 0.17: car y 0.5 gives 0.17, car y 0.1 gives 0.1.
        if (StaticInfo.Player.transform.position.y < 0.17f)
        {
            y = StaticInfo.Player.transform.position.y;
        }
        else
        {
            y = 0.17f;
        }
        transform.position = new Vector3(StaticInfo.Player.transform.position.x - 0.22f, y, -0.5f);

        if (StaticInfo.Player.GetComponent<CarControl>().CarState == CarControl.Player_Car.Shark && StaticInfo.Player.GetComponent<CarControl>().eat >= 50)
        {
            CarShadow.active = false;
        }

    }
}
