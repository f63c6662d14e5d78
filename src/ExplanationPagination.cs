/*
 * Draws a row of page dots centred under a parent object and lights exactly one dot, the current
 * page. Paging wraps in both directions.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ExplanationPagination
{
	private const float _PAGINATION_SEPARATION = 20f;

	private int _numPages;
	private List<GameObject> _paginationOnObjects;
	private int _currentPage;
	private GameObject _skin;

	public ExplanationPagination(GameObject parent, int numPages)
	{
		_numPages = numPages;

		_skin = Singleton<ResourceManager>.instance.InstantiateByName ("EXPLANATION_OVERLAY", new Vector3 (0, 0, 0), parent);
		_skin.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (0, -60);

		_paginationOnObjects = new List<GameObject> ();

		// Centres the row on x = 0: with 3 pages the offset is -20, so the dots sit at -20, 0 and
		// 20.
		float offset = (_numPages - 1) * -0.5f * _PAGINATION_SEPARATION;
		for (int i = 0; i < _numPages; ++i)
		{
			GameObject paginationContainer = Singleton<ResourceManager>.instance.InstantiateByName ("PAGINATION", new Vector3(i *_PAGINATION_SEPARATION + offset, 0, 0), _skin);

			GameObject on = WBTools.FindChildByName (paginationContainer, "On");
			_paginationOnObjects.Add (on);
			on.SetActive (false);
		}

		_currentPage = 0;
		// Needs at least one page, because with 0 pages this index is out of range.
		_paginationOnObjects [_currentPage].SetActive (true);
	}

	public void Cleanup()
	{
		// Destroys the On objects first and then the whole overlay skin.
		foreach (GameObject go in _paginationOnObjects)
		{
			GameObject.Destroy (go);
		}

		GameObject.Destroy (_skin);
	}

	public void SetIndex(int index)
	{
		// Wraps indexes past the end, so with 4 pages index 5 shows page 1. The index must not be
		// negative, because C# % keeps the sign.
		_currentPage = index % _numPages;
		_UpdatePaginations ();
	}

	public void Right()
	{
		++_currentPage;
		_currentPage = _currentPage % _numPages;
		_UpdatePaginations ();
	}

	public void Left()
	{
		--_currentPage;
		if (_currentPage < 0)
		{
			// Stepping left from page 0 wraps to the last page.
			_currentPage = _numPages - 1;
		}
		_UpdatePaginations ();
	}

	private void _UpdatePaginations()
	{
		foreach (GameObject go in _paginationOnObjects)
		{
			go.SetActive (false);
		}

		_paginationOnObjects [_currentPage].SetActive (true);
	}
}
