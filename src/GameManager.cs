/*
 * Keeps one lazily created shared game state and raises OnStateChange each time SetGameState
 * assigns a value, even an unchanged one.
 */
using UnityEngine;

public delegate void OnStateChangeHandler();

public class GameManager {
	protected GameManager () {}

	private static GameManager _instance = null;
	public event OnStateChangeHandler OnStateChange;
	public GameState gameState { get; private set; }

	public static GameManager Instance {
		get {
			if (_instance == null) {
				_instance = new GameManager();
			}
			return _instance;
		}
	}

	public void SetGameState(GameState gameState) {
		this.gameState = gameState;

		if (OnStateChange != null) {
			OnStateChange();
		}
	}
}
