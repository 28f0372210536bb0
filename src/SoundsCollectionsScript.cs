using UnityEngine;

/// <summary>
/// Shared level sounds: playSound(key) plays the clip whose name is key on this object's
/// AudioSource.
/// </summary>
public class SoundsCollectionsScript : MonoBehaviour {

	public AudioClip[] sounds;

	public void playSound(string key){
		foreach (AudioClip sound in sounds) {
			if(sound.name == key){
				GetComponent<AudioSource>().PlayOneShot(sound);
			}
		}
	}
}
