/*
 * Shows an integer count on every value label. ForceShowValue writes a given number straight to
 * the labels and plays one of two update animations at random.
 */
using UnityEngine;
using TMPro;
using DG.Tweening;

public class BricksToPlaceView : LabelViewInt
{
	private Animator _bricksViewAnimator;

	public BricksToPlaceView(DataModelInt model, GameObject skin) : base(model, skin, 0)
	{
		_bricksViewAnimator = skin.GetComponent<Animator>();
	}
	
	public void ForceShowValue(int value)
	{
		foreach (TextMeshProUGUI text in _labels)
		{
			text.text = value.ToString();
		}

			// Only layer 0 is checked, so an update animation that is already playing there is
			// never restarted.
			if (!_bricksViewAnimator.GetCurrentAnimatorStateInfo(0).IsName("UpdateVar01") && 
				!_bricksViewAnimator.GetCurrentAnimatorStateInfo(0).IsName("UpdateVar02"))
			{
				string[] states = {"UpdateVar01", "UpdateVar02"};
				_bricksViewAnimator.Play(states[Random.Range(0, states.Length)]);
			}
	}
}
