/*
 * Plays Resources clip Sound/Effect_n once, adding an AudioSource if none exists.
 */
using UnityEngine;

public class SndManager : csSingleton<SndManager> {

	public void PlaySoundEffect(int n) {
		AudioSource source = GetComponent<AudioSource>();
		if(source == null) {
			source = gameObject.AddComponent<AudioSource>();
		}
		source.PlayOneShot(Resources.Load<AudioClip>("Sound/Effect_" + n));
	}
}
