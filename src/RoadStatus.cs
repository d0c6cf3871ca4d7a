/*
 * Describes one road segment prefab. EndPos marks where the next segment starts, Points holds the
 * children p1 to p8 where items go, and the trap fields let RoadBuilder fire DestroyBuilding once
 * the player is within Distance. DestroyBuilding plays the trap's animation, particles and sound,
 * then sets IsDestroy so it fires only once. Start caches the first AnimationState of AnimObj,
 * which Update freezes during a pause on trap segments.
 */
using UnityEngine;
using System.Collections.Generic;

public class RoadStatus : MonoBehaviour
{
    public enum RoadType
    {
        Straight,
        Slope
    }
    private AnimationState Anim;
    public GameObject EndPos;
    public GameObject AnimObj;
    public bool HasTrap;
    public string MusicKey = string.Empty;
    /// <summary>
    /// Trigger gap in world x. BuildRoad overwrites it with RoadModel.RTrapDistance for trap
    /// segments, while random roads keep this value.
    /// </summary>
    public float Distance = 35;
    public GameObject Points;
    public RoadType Type;
    public List<GameObject> pySystem;
    public bool IsDestroy = false;
    //销毁建筑
    public void DestroyBuilding()
    {
        // Returns before IsDestroy is set, so a call made during a pause leaves the trap to fire
        // later.
        if (StaticInfo.IsGamePause)
            return;
        if (AnimObj != null)
        {
            AnimObj.animation.Play();

        }
        else
        {
            if (this.animation != null)
                animation.Play();
        }
        if (StaticInfo.Profile.isOpenEffect)
        {
            foreach (GameObject g in pySystem)
            {
                ParticleSystem ps = g.GetComponent("ParticleSystem") as ParticleSystem;
                ps.Play(true);
            }
        }

        IsDestroy = true;
        if (StaticInfo.ScenesMusic != null)
        {
            StaticInfo.ScenesMusic.Play(MusicKey);
        }
    }
    // Use this for initialization
    void Start()
    {
        if (AnimObj != null)
        {
            foreach (AnimationState ast in AnimObj.animation)
            {
                Anim = ast;
                break;
            }
        }
    }
    // Update is called once per frame
    void Update()
    {
        // Only trap segments freeze their animation while paused. Non-trap segments keep speed 1.
        if (StaticInfo.IsGamePause&&HasTrap)
        {
            if (Anim != null)
            {
                Anim.speed = 0;
            }
        }
        else
        {
            if (Anim != null)
            {
                Anim.speed = 1;
            }
        }
    }
    public Vector3 GetPoint(int i)
    {

        Transform st = Points.transform.FindChild("p" + i);
        if (st != null)
        {

            return st.gameObject.transform.position;
        }
        // A missing child gives the world origin, so an item for that slot lands at the origin
        // plus its offset.
        return Vector3.zero;



    }
    public void SmallShake()
    {
        // Skipped while ACT_Camera_Move01 plays, because Animation.Play would stop the running
        // clip on the same layer.
        if (!Camera.mainCamera.animation.IsPlaying("ACT_Camera_Move01"))
            Camera.mainCamera.animation.Play("Camera_ZhenDong_Xiao");
    }
    public void BigShake()

    {
        if (!Camera.mainCamera.animation.IsPlaying("ACT_Camera_Move01"))
            Camera.mainCamera.animation.Play("Camera_ZhenDong_Zhong");
    }
}
