/*
 * Plays short sound effects through the AudioSource on the main camera, which Start looks up. Each
 * play method assigns its clip and then starts playback only when the source is idle.
 */
using UnityEngine;

public class script_soundControl : MonoBehaviour {
	
	public AudioSource audioS;
	
	public AudioClip eatSound;
	public AudioClip unlockSound;
	public AudioClip selectSound;
	public AudioClip menuTapSound;
	
	
	// Use this for initialization
	void Start () {
		// Replaces any Inspector-assigned source; the main camera must exist and carry an
		// AudioSource.
		audioS = Camera.main.gameObject.GetComponent<AudioSource> ();
	}
	
	
	// Update is called once per frame
	void Update () {
		
	}
		
	public void playUnlock(){
		audioS.clip = unlockSound;
		
		// Skipped while a sound is playing, so overlapping calls never restart playback.
		if(!audioS.isPlaying){
			audioS.Play();
		}	
		
	}
	
	public void playSelect(){
		audioS.clip = selectSound;
		
		if(!audioS.isPlaying){
			audioS.Play();
		}	
		
	}

    public void playEat() {
        audioS.clip = eatSound;

        if (!audioS.isPlaying) {
            audioS.Play();
        }

    }

    public void playMenuTap() {
        audioS.clip = menuTapSound;

        if (!audioS.isPlaying) {
            audioS.Play();
        }

    }
}
