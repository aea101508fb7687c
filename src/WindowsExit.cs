using DG.Tweening;
using UnityEngine;

public class WindowsExit : MonoBehaviour
{
	private void OnEnable()
	{
		this.Content.transform.DOScale(Vector3.zero, 0.25f).From<Tweener>().SetEase(Ease.OutBack, 3f);
	}

	private void Update()
	{
		// A click that lands outside this window, or hits no collider, closes it without the
		// animation.
		if (Input.GetMouseButtonDown(0) && base.gameObject.activeSelf)
		{
			Ray ray = Camera.main.ScreenPointToRay(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f));
			RaycastHit hit;
			if (Physics.Raycast(ray, out hit))
			{
				GameObject hitObject = hit.collider.gameObject;
				if (hitObject != base.gameObject && !hitObject.transform.IsChildOf(base.gameObject.transform))
				{
					base.gameObject.SetActive(false);
				}
			}
			else
			{
				base.gameObject.SetActive(false);
			}
		}
	}

	public void OnClickClose()
	{
		this.Content.transform.DOScale(Vector3.zero, 0.25f).SetEase(Ease.InBack).OnComplete(new TweenCallback(this.OnCompleteZoomOut));
	}

	/// <summary>
	/// Has no effect in the editor; it only ends a built player.
	/// </summary>
	public void OnClickYes()
	{
		Application.Quit();
	}

	public void OnClickNo()
	{
		this.Content.transform.DOScale(Vector3.zero, 0.25f).SetEase(Ease.InBack).OnComplete(new TweenCallback(this.OnCompleteZoomOut));
	}

	private void OnCompleteZoomOut()
	{
		base.gameObject.SetActive(false);
		this.Content.transform.localScale = Vector3.one;
	}

	public GameObject Content;
}
