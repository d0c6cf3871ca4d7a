using UnityEngine;

public class UFODestory : MonoBehaviour
{
    float t;
    public float destroyTime;
	// Update is called once per frame
	void Update ()
	{
        // Time only counts while the game runs, so a pause delays removal by the length of the
        // pause.
        if (!StaticInfo.IsGamePause)
            t += Time.deltaTime;
        // A destroyTime of zero or less removes the object on its first frame.
        if (t >= destroyTime)
            Destroy(gameObject);
	}
}
