/*
 * Each left click shows one child of this object in turn and hides the others.
 */
using UnityEngine;

public class ShowScreen : MonoBehaviour {
	int total;
	int index;

	void Start () {
		total = transform.childCount;
	}
		
	void Update () {
		if (Input.GetMouseButtonDown (0)) {
			for (int i = 0; i < total; i++) {
				if (index == i) {
					transform.GetChild (i).gameObject.SetActive (true);
				} else {
					transform.GetChild (i).gameObject.SetActive (false);
				}
			}
			// With 3 children, index runs 0 to 3; at 3 every child is hidden and index wraps to 0.
			if (index < total) {
				index++;
			} else {
				index = 0;
			}
		}
	}
}
