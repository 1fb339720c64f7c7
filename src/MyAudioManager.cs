/*
 * Plays sound effects by index from all assets loaded under Resources/Audio/Buenos in Awake; an
 * index at or past the clip count only logs a warning.
 */
using UnityEngine;



public class MyAudioManager : MonoBehaviour {
	
	private AudioSource aSource;
	private Object[] aClips;
	
	public void PlaySoundEffect(int soundEffectNumber) {
		PlaySoundEffect(soundEffectNumber, 1f);
	}
	
	public void PlaySoundEffect(int soundEffectNumber, float volume) {
		if (soundEffectNumber == 1)
		{
			int[] vozesRandom = new int[3] {1, 12, 13};
			// Index 1 becomes 1, 12 or 13 with equal odds, since the integer Random.Range excludes
			// its upper bound.
			soundEffectNumber = vozesRandom[UnityEngine.Random.Range(0,vozesRandom.Length)];
		}
		if (soundEffectNumber >= aClips.Length)
		{
			Debug.Log("Warning: Estas intentado reproducir un clip que no existe");
		}
		else 
		{
			aSource.PlayOneShot((AudioClip)aClips[soundEffectNumber], volume);
		}
	}
	
	void Awake() {
		aSource = GetComponent<AudioSource>();
		
		
		aClips = Resources.LoadAll("Audio/Buenos");
	}
	
	
	
}
