/*
 * Throttles repeated sounds. CheckSoundById refuses an id that is still inside its wait, and
 * otherwise starts the per-frame updateTime, which expires entries and stops itself once none
 * remain.
 */
using UnityEngine;
using System.Collections;

public class SoundBase : Sprite {
	private Hashtable WaitHash;
	
	void Start() {
		DalayTime = 0.02f;
		WaitHash = new Hashtable();
	}
	
	public void Pause() {
		
		audio.Stop();
		// WaitHash exists only after Start, hence the null check.
		if (WaitHash != null) {
			RemoveEnterFrame();
			WaitHash.Clear();
		}
	}
	
	public void Resume() {
		
		audio.Play();
	}
		
	public void Mute() {
		
		audio.mute = true;
	}
	
	public void UnMute() {
		
		audio.mute = false;
	}	
	
	public bool CheckSoundById(int SoundId, float WaitTime) {
		if (WaitHash.ContainsKey(SoundId)) {
			return false;
		}
		SoundUO temp_sound_UO = new SoundUO();
		temp_sound_UO.id = SoundId;
		temp_sound_UO.waitTime = WaitTime;
		temp_sound_UO.lastTime = Time.time;
		WaitHash.Add(SoundId,  temp_sound_UO);
		
		// Per-frame updates are started only if they are not already running.
		if (!isRunning()) {
			onEnterFrame("updateTime", null);
		}
		
		return true;
	}
	
	public void updateTime() {
		if (WaitHash.Count > 0) {
			foreach (DictionaryEntry myDE in WaitHash) {
				SoundUO temp_sound_UO = (SoundUO)WaitHash[myDE.Key];
				if (temp_sound_UO.lastTime != 0) {
					if ((Time.time - temp_sound_UO.lastTime) > temp_sound_UO.waitTime) {
						// Removing an entry invalidates the Hashtable enumerator, so at most one
						// expired id is freed per frame.
						WaitHash.Remove(myDE.Key);
						break;
					}
				}
			}
		} else {
			RemoveEnterFrame();
		}
	}
}

public class SoundUO {
	public int id;
	public float lastTime;
	public float waitTime;
}
