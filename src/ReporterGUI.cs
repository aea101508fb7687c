/*
 * Forwards each Unity OnGUI pass to the Reporter on the same GameObject for drawing.
 */
using UnityEngine;

public class ReporterGUI : MonoBehaviour {
	private Reporter reporter;

	// Use this for initialization
	void Awake()
	{
		reporter = gameObject.GetComponent<Reporter>();
	}

	void OnGUI ()
	{
		reporter.OnGUIDraw();
	}
}
