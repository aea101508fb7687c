/*
 * Asks whether to quit: Yes quits the application, while No, close or a click outside the window
 * hide it.
 */
using DG.Tweening;
using UnityEngine;

public class WindowsExit : MonoBehaviour
{
	private void OnEnable()
	{
		Content.transform.DOScale(Vector3.zero, 0.25f).From().SetEase(Ease.OutBack, 3f);
	}

	private void Update()
	{
		// A click whose ray hits nothing, or hits a collider that is neither this window nor one
		// of its children, hides the window at once without the zoom-out.
		if (Input.GetMouseButtonDown(0) && gameObject.activeSelf)
		{
			// Only 3D colliders are tested, along a ray from the main camera.
			Ray ray = Camera.main.ScreenPointToRay(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f));
			RaycastHit hit;
			if (Physics.Raycast(ray, out hit))
			{
				GameObject hitObject = hit.collider.gameObject;
				if (hitObject != gameObject && !hitObject.transform.IsChildOf(gameObject.transform))
				{
					gameObject.SetActive(false);
				}
			}
			else
			{
				gameObject.SetActive(false);
			}
		}
	}

	public void OnClickClose()
	{
		Content.transform.DOScale(Vector3.zero, 0.25f).SetEase(Ease.InBack).OnComplete(OnCompleteZoomOut);
	}

	public void OnClickYes()
	{
		Application.Quit();
	}

	public void OnClickNo()
	{
		Content.transform.DOScale(Vector3.zero, 0.25f).SetEase(Ease.InBack).OnComplete(OnCompleteZoomOut);
	}

	private void OnCompleteZoomOut()
	{
		gameObject.SetActive(false);
		Content.transform.localScale = Vector3.one;
	}

	public GameObject Content;
}
