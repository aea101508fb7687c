/*
 * Keeps one persistent audio hub holding the game's sound sources. Each effect plays as a pooled
 * copy of its AudioSource spawned at this object's position, and nothing is spawned while
 * GameVariables.Audio is not 1.
 */
using UnityEngine;
using PathologicalGames;

public class AudioController : MonoBehaviour {

	public static AudioController Instance {get;private set;}
	public SpawnPool pool;
	public AudioSource[] effect_player_attack;
	public AudioSource[] voice_skill;
	public AudioSource effect_click_btn;
	public AudioSource effect_get_item;
	public AudioSource effect_gold_drop;
	public AudioSource effect_many_gold;
	public AudioSource effect_open_windows;
	public AudioSource effect_close_windows;
	public AudioSource effect_hero_hire;
	public AudioSource effect_hero_upgrade;
	public AudioSource effect_skill;
	public AudioSource effect_unlock_scene;
	// Use this for initialization
	void Awake () {
		if (Instance == null) {
			Instance = this;
			DontDestroyOnLoad (gameObject);
		} else {
			DestroyImmediate(gameObject);
		}

	}
	void Update()
	{
		// This is rechecked every frame, so this object's own source follows the audio toggle as
		// soon as it changes.
		if(GameVariables.Audio ==1)
		GetComponent<AudioSource> ().mute = false;
		else
		GetComponent<AudioSource> ().mute =true;
	}
	public void PlayAudio(AudioSource audio)
	{
		if (GameVariables.Audio == 1) {
			pool.Spawn (audio, transform.position, transform.rotation);
		}
	}
}
