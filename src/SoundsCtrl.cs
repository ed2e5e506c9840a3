/*
 * Plays game sounds through the four AudioSources on this object, picked by component order: the
 * first for main clips, then button, good-collect and star-collect sounds. Main clips go through
 * PlaySound, which plays one at a time at the end of the frame and ignores a request for the clip
 * in progress while its coroutine runs. Collect sounds use PlayOneShot and can overlap. SetVolume
 * mutes or restores all audio through AudioListener.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SoundsCtrl : MonoBehaviour {
	public static SoundsCtrl instance;
	public AudioClip audioClipBeginSound;
	public AudioClip audioClipResidency;
	public AudioClip audioClipIndustry;
	public AudioClip audioClipServices;
	public AudioClip audioClipLevelUp;
	public AudioClip audioClipPopulationUp;
	public AudioClip audioClipStartConstruction;
	public AudioClip audioClipRevealBuilding;
	private AudioClip audioClip;
	private AudioSource audioSource;
	private AudioSource audioSourceButton;
	private AudioSource audioSourceCollectGood;
	private AudioSource audioSourceCollectStars;
	private Coroutine soundCoroutine;

	private void Awake(){
		if(instance == null){
			instance = this;
		}
		// Needs at least four AudioSource components; with fewer, the indexing throws.
		audioSource = GetComponents<AudioSource>()[0];
		audioSourceButton = GetComponents<AudioSource>()[1];
		audioSourceCollectGood = GetComponents<AudioSource>()[2];
		audioSourceCollectStars = GetComponents<AudioSource>()[3];
	}

	public void PlaySound(AudioClip _audioClip){
		// A repeat of the clip in progress is dropped, so it does not restart.
		if(audioClip == _audioClip && soundCoroutine != null){
			return;
		}
		audioClip = _audioClip;

		// A different clip cancels the waiting coroutine; the new Play on the same source replaces
		// the sound.
		if(soundCoroutine != null){
			StopCoroutine(soundCoroutine);
			soundCoroutine = null;
		}

		// A coroutine cannot start on an inactive object, so the sound is dropped; with no
		// coroutine, asking for the same clip again plays it.
		if(gameObject.activeInHierarchy){
			soundCoroutine = StartCoroutine(PlaySoundCoroutine());
		}
	}

	private IEnumerator PlaySoundCoroutine(){
		yield return new WaitForEndOfFrame();
		audioSource.clip = this.audioClip;
		audioSource.Play();
		// The clip and coroutine are cleared only after the clip's length, which is when the same
		// clip can play again.
		yield return new WaitForSeconds(audioClip.length);
		this.audioClip = null;
		soundCoroutine = null;
	}

	// Deactivating stops the coroutine before it clears the clip, so none is waiting any more.
	private void OnDisable(){
		soundCoroutine = null;
	}

	public void PlayBeginSound(){
		PlaySound(audioClipBeginSound);
	}

	public void PlayResidencySound(){
		PlaySound(audioClipResidency);
	}

	public void PlayIndustrySound(){
		PlaySound(audioClipIndustry);
	}

	public void PlayServicesSound(){
		PlaySound(audioClipServices);
	}

	public void PlayButtonSound(){
		audioSourceButton.Play();
	}

	public void PlayGoodCollectSound(){
		if(gameObject.activeInHierarchy){
			StartCoroutine(PlayOneShotCoroutine(audioSourceCollectGood, audioSourceCollectGood.clip));
		}
	}

	public void PlayStarsCollectSound(){
		if(gameObject.activeInHierarchy){
			StartCoroutine(PlayOneShotCoroutine(audioSourceCollectStars,audioSourceCollectStars.clip));
		}
	}

	public void PlayLevelUpSound(){
		PlaySound(audioClipLevelUp);
	}

	public void PlayPopulationUpSound(){
		PlaySound(audioClipPopulationUp);
	}
	
	public void PlayStartConstructionSound(){
		PlaySound(audioClipStartConstruction);
	}

	public void PlayRevealBuildingSound(){
		PlaySound(audioClipRevealBuilding);
	}

	public void SetVolume(bool value){
		if(value){
			AudioListener.volume = 1;
		}else{
			AudioListener.volume = 0;
		}
	}

	private IEnumerator PlayOneShotCoroutine(AudioSource _audioSource, AudioClip _audioClip){
		yield return new WaitForEndOfFrame();
		_audioSource.PlayOneShot(_audioClip);
	}

	
}
