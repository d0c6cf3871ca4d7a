/*
 * Plays a shake animation on the main camera plus an optional sound: StartMusicKey once in Start,
 * and MusicKey on each SmallShake or BigShake call. A sound plays only when its key is non-empty
 * and the shared audio manager exists.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour {
	public string MusicKey = "";
	public string StartMusicKey = "";
	// Use this for initialization
	void Start ()
	{
        if (!(string.IsNullOrEmpty(this.StartMusicKey) || (StaticInfo.ScenesMusic == null)))
        {
            StaticInfo.ScenesMusic.Play(this.StartMusicKey);
        } 
    } 
	
	// Update is called once per frame
	void Update () 
	{
	}
	//小震动
	public void SmallShake()
	{
		// The shake is skipped while either camera move animation is playing, because starting it
		// would cut that move off; the sound below still plays.
		if(!Camera.mainCamera.animation.IsPlaying("ACT_Camera_UpDown") && !Camera.mainCamera.animation.IsPlaying("ACT_Camera_Move01"))
			Camera.mainCamera.animation.Play("Camera_ZhenDong_Xiao");
		
		if(!string.IsNullOrEmpty(MusicKey) && StaticInfo.ScenesMusic != null)
			StaticInfo.ScenesMusic.Play(MusicKey);
	}
	
	//大震动
	public void BigShake()
	{
		if(!Camera.mainCamera.animation.IsPlaying("ACT_Camera_UpDown") && !Camera.mainCamera.animation.IsPlaying("ACT_Camera_Move01"))
			Camera.mainCamera.animation.Play("Camera_ZhenDong_Zhong");
		
		if(!string.IsNullOrEmpty(MusicKey) && StaticInfo.ScenesMusic != null)
			StaticInfo.ScenesMusic.Play(MusicKey);
	}
	
	
	
}
