using UnityEngine;

public class Data_Collection : MonoBehaviour {

	public tk2dSpriteCollectionData[] BG;
	// Use this for initialization
	void Awake () {
		DontDestroyOnLoad (gameObject);
	}
}
