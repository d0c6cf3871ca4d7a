/*
 * Every frame, sets three named animation clips to speed 0 while the game is paused and back to 1
 * otherwise.
 */
using UnityEngine;

public class UFOAnimationStop : MonoBehaviour
{
    void Update()
    {
        if (StaticInfo.IsGamePause == true)
        {
            // Each clip is skipped when this object's animation has no clip by that name, so
            // objects with only some of them work.
            if (animation["ACT_Item_UFO"] != null)
            {
                animation["ACT_Item_UFO"].speed = 0;
            }
            if (animation["Take 001"] != null)
            {
                animation["Take 001"].speed = 0;
            }
            if (animation["guangqiu"] != null)
            {
                animation["guangqiu"].speed = 0;
            }
        }
        else
        {
            if (animation["ACT_Item_UFO"] != null)
            {
                animation["ACT_Item_UFO"].speed = 1;
            }
            if (animation["Take 001"] != null)
            {
                animation["Take 001"].speed = 1;
            }
            if (animation["guangqiu"] != null)
            {
                animation["guangqiu"].speed = 1;
            }
        }
    }
}
