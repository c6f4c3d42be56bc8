/*
 * Sends a wave-completion analytics event: NextWave stores the wave and character in public
 * fields, then reports both through the static instance set in Awake.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;


public class GamePlayAnalytics : MonoBehaviour {

	public static GamePlayAnalytics instance;

	public string WaveID;
	public string CurrentCharacter; 

	/// <summary>
	/// Reused across calls; each NextWave overwrites the same two keys.
	/// </summary>
	Dictionary<string, object> waveDict = new Dictionary<string, object>();

	private void Awake() {
		instance = this;
	}

	public void NextWave(string _wave, string _character){
		WaveID = _wave;
		CurrentCharacter = _character;

		waveDict["wave_level"] = WaveID;
		waveDict["current_character"] = CurrentCharacter;
		Analytics.CustomEvent("WaveCompleted", waveDict);
	}
}
