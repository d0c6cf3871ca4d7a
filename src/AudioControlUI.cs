using UnityEngine;

// The menus' audio (prefab UI/AudioControlUI): source[0] plays the music, the other sources are the effect
// players, each found by its object's name ("Eff1", "Eff2", "Eff3"); clips are found by their name.
public class AudioControlUI : MonoBehaviour {
	
	public AudioSource[] source;
	public AudioClip[] clips;
	
	/// <summary>
	/// Loads the named music into source[0]; music already loaded keeps playing. Applies the profile's
	/// music and sound switches.
	/// </summary>
	public void Init(string name){
		AudioClip clip = clips[GetAudioClip(name)];
		if(source[0].clip != clip){
			source[0].Stop();
			source[0].clip = clip;
		}
		source[0].loop = true;
		if(StaticInfo.Profile != null){
			SetMusic(!StaticInfo.Profile.isPlayMusic);
			SetSound(!StaticInfo.Profile.isPlaySound);
		}
	}
	
	/// <summary>
	/// Starts the loaded music if it is the named one and not already playing.
	/// </summary>
	public void Play(string name){
		AudioSource music = source[0];
		if(music.clip != null && music.clip.name == name && !music.isPlaying){
			music.Play();
		}
	}
	
	public AudioSource GetSource(string name){
		for(int i = 0; i < source.Length; i++){
			if(source[i].gameObject.name == name)
				return source[i];
		}
		return null;
	}
	
	public int GetAudioClip(string name){
		for(int i = 0; i < clips.Length; i++){
			if(clips[i] != null && clips[i].name == name)
				return i;
		}
		return -1;
	}
	
	public void StopAll(){
		for(int i = 0; i < source.Length; i++){
			source[i].Stop();
		}
	}
	
	/// <summary>
	/// CoverEvent passes the switch as it was before the tap, so true (music was on) mutes it.
	/// </summary>
	public void SetMusic(bool mute){
		source[0].mute = mute;
	}
	
	public void SetSound(bool mute){
		for(int i = 1; i < source.Length; i++){
			source[i].mute = mute;
		}
	}
}
