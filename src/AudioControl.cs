using UnityEngine;

// The level's sounds by name (ScenesControler.AC, StaticInfo.ScenesMusic): each sound is a child object named
// after it with its AudioSource. Effects play only with the profile's sound switch on, music with its music switch.
public class AudioControl : MonoBehaviour {
	
	AudioSource Get(string name){
		Transform t = transform.Find(name);
		return t == null ? null : t.GetComponent<AudioSource>();
	}
	
	public bool Check(string name){
		return Get(name) != null;
	}
	
	public void Play(string name){
		AudioSource s = Get(name);
		if(s != null && (StaticInfo.Profile == null || StaticInfo.Profile.isPlaySound))
			s.Play();
	}
	
	public void PlayMusic(string name){
		AudioSource s = Get(name);
		if(s != null && (StaticInfo.Profile == null || StaticInfo.Profile.isPlayMusic))
			s.Play();
	}
	
	public void SetLoop(string name, bool loop){
		AudioSource s = Get(name);
		if(s != null)
			s.loop = loop;
	}
	
	public void SetVolume(string name, float volume){
		AudioSource s = Get(name);
		if(s != null)
			s.volume = volume;
	}
	
	public bool IsPlaying(string name){
		AudioSource s = Get(name);
		return s != null && s.isPlaying;
	}
	
	public void AudioStop(string name){
		AudioSource s = Get(name);
		if(s != null)
			s.Stop();
	}
}
