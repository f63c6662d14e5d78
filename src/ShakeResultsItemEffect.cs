/*
 * Plays the shakeItem state on a results item's Animator and completes immediately, without
 * waiting for the shake to end.
 */
using UnityEngine;

public class ShakeResultsItemEffect : AbstractEffect
{
	private GameObject _resultsItemObject;

	public ShakeResultsItemEffect(GameObject resultsItemObject) : base()
	{
		_resultsItemObject = resultsItemObject;
	}

	public override AbstractEffect Clone()
	{
		return new ShakeResultsItemEffect(_resultsItemObject);
	}

	protected override void _Start()
	{
		Animator animator = _resultsItemObject.GetComponent<Animator>();
		animator.Play("shakeItem");
		_CompleteAndFinish();
	}
}
