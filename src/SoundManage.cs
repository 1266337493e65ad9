/*
 * Maps numeric sound ids to clips and plays each as a one-shot, optionally throttled per id
 * through SoundBase.
 */
using UnityEngine;

public class SoundManage : SoundBase {
	public AudioClip ButtonClip;
	public AudioClip newhighsClip;
	public AudioClip GameOverClip;
	public AudioClip LevelCearClip;
	public AudioClip[] StarsClip;
	
	public AudioClip PressFruitClip;
	public AudioClip SCancelClip;
	public AudioClip LinkUpClip;
	
	public AudioClip HintClip;
	public AudioClip FrushClip;
	
	public void PlaySound(int SoundId, float v = 1, float wait = 0) {
		switch (SoundId) {
		case 1:
			Play(ButtonClip, v, wait, SoundId);
			break;
		case 2:
			Play(newhighsClip, v, wait, SoundId);
			break;
		case 3:
			Play(GameOverClip, v, wait, SoundId);
			break;
		case 4:
			Play(LevelCearClip, v, wait, SoundId);
			break;
		case 5:
		case 6:
		case 7:
			// Ids 5 to 7 index StarsClip, offset by GameConfig.StarsClip; ids outside 1 to 12 play
			// nothing.
			Play(StarsClip[SoundId - GameConfig.StarsClip], v, wait, SoundId);
			break;
		case 8:
			Play(PressFruitClip, v, wait, SoundId);
			break;
		case 9:
			Play(SCancelClip, v, wait, SoundId);
			break;
		case 10:
			Play(LinkUpClip, v, wait, SoundId);
			break;
		case 11:
			Play(HintClip, v, wait, SoundId);
			break;
		case 12:
			Play(FrushClip, v, wait, SoundId);
			break;
		}
	}

	private void Play(AudioClip SoundClip, float v, float wait, int SoundId) {

		// With a wait, a repeat is dropped: PlaySound(8, 1, 0.1f) twice in one frame plays once,
		// until updateTime frees id 8 after 0.1 seconds. With no wait, every call plays.
		if (wait > 0) {
			if (CheckSoundById(SoundId, wait)) {
				audio.PlayOneShot(SoundClip, v);
			} else {
				
			}
		} else {
			audio.PlayOneShot(SoundClip, v);
		}
	}	
}
