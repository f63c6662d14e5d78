/*
 * Shows the remaining puzzle bricks as a floating column in the world. Show spawns one object for
 * each brick counted at construction, stacked downward, and can scale them in one after another
 * with a pop sound and a puff. Update bobs and rocks every brick. Each change event on the
 * bricks-left model removes one brick with a puff, however much the value changed.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using System;

public class WizardPuzzleBricksView : AbstractDataView {

	const int _TOP = 36;
	const float _MAX_HEIGHT = 28;
	const float _BRICK_X = 11;

	private int _initialBricksLeft;

	List<BrickStruct> _brickStructs;
	DataModelInt _bricksLeft;
	GameObject _worldContainer;
	IBrickPicker _brickPicker;
	float _floorOffset;
	string _brickPack;

	public WizardPuzzleBricksView(GameObject worldContainer, IBrickPicker brickPicker, string brickPack, DataModelInt bricksLeft, float floorOffset) : base(bricksLeft) {
		_worldContainer = worldContainer;
		_brickPack = brickPack;
		_bricksLeft = bricksLeft;
		// The count is captured once: Show builds from it rather than from the current value, and
		// spacing and pitch are scaled by it.
		_initialBricksLeft = _bricksLeft.value;
		_brickStructs = new List<WizardPuzzleBricksView.BrickStruct>();
		_bricksLeft.valueChanged += _HandleBricksLeftChanged;
		_brickPicker = brickPicker;
		_floorOffset = floorOffset;
	}

	public override void Cleanup() {
		if (_bricksLeft != null) {
			_bricksLeft.valueChanged -= _HandleBricksLeftChanged;
		}
		DoTweenUtil.CleanupTweens(this);
	}

	public override void Update () {
		foreach(BrickStruct bs in _brickStructs) {
			GameObject brick = bs.brick;
			// Each brick drifts within ±0.5 on x and y at different rates and rocks ±10 degrees;
			// the random offset keeps the bricks out of step.
			brick.transform.localPosition = bs.startPos + new Vector3(Mathf.Sin(bs.offset + Time.time * 0.4852f) * 0.5f, Mathf.Cos(bs.offset + Time.time * 0.7620f) * 0.5f);
			brick.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, Mathf.Sin(bs.offset + Time.time * 0.5f) * 10f));
		}
	}

	public override void Show(bool instant) {
		for (int i = 0; i < _initialBricksLeft; i++) {
			BrickStruct bs = new BrickStruct();
			bs.index = i;
			// Bricks are spread over 28 units down from 36 above the floor offset: with 4 bricks,
			// y is 36, 29, 22 and 15. A count of 0 skips the loop, so there is no division by
			// zero.
			bs.startPos = new Vector3(_BRICK_X, _floorOffset + _TOP - ((i * _MAX_HEIGHT) / _initialBricksLeft), 0);
			bs.offset = UnityEngine.Random.Range(0f, 5f);

			bs.brick = Singleton<ResourceManager>.instance.InstantiateByName(_brickPicker.ChooseBrick() + _brickPack, bs.startPos, _worldContainer);

			if (!instant) {
				bs.brick.transform.localScale = Vector3.zero;

				// Delays are staggered across 0.5 s: with 4 bricks they are 0, 0.125, 0.25 and
				// 0.375. OnStart fires when each brick's delay ends.
				DoTweenUtil.AddTween(this, bs.brick.transform.DOScale(1f, 0.5f).SetDelay((float)i/(float)_initialBricksLeft * 0.5f).SetEase(Ease.OutBack).OnStart(()=>{ _HandleBrickInStart(bs); }));
			} else {
				bs.brick.transform.localScale = Vector3.one;
			}

			WBTools.SetLayerRecursively(bs.brick, _worldContainer.layer, WBTools.LayerType.ANY);
			_brickStructs.Add(bs);
		}
	}

	void _HandleBrickInStart(BrickStruct bs) {
		GameObject brick = bs.brick;
		float id = (float)bs.index / (float)_initialBricksLeft;
		// Pitch rises with index, from 1.0 for the first brick to just under 2.5 for the last.
		MonoBehaviourSingleton<AudioManager>.instance.PlaySfx("SFX_BUBBLE_POP", 1f, 0f, 1f + id * 1.5f);
		// spawn the pop up gameobject
		GameObject spawnPuff = Singleton<ResourceManager>.instance.InstantiateByName("BRICK_SPAWN_POOF_SMALL", brick.transform.localPosition, brick.transform.parent.gameObject);
		WBTools.SetLayerRecursively(spawnPuff, brick.layer, WBTools.LayerType.ANY);
	}

	void _HandleBricksLeftChanged(int value, int prevValue) {
		if (_brickStructs.Count > 0) {
			// Index 0, the topmost brick, goes first; one brick is removed per event, even if the
			// value dropped by more than one.
			BrickStruct lastbs = _brickStructs[0];
			GameObject spawnPuff = Singleton<ResourceManager>.instance.InstantiateByName("BRICK_SPAWN_POOF", lastbs.brick.transform.localPosition, _worldContainer);
			WBTools.SetLayerRecursively(spawnPuff, lastbs.brick.layer, WBTools.LayerType.ANY);
			// hide the current one
			GameObject.Destroy(lastbs.brick);
			_brickStructs.Remove(lastbs);
		}
	}

	private struct BrickStruct {
		public int index;
		public GameObject brick;
		public Vector3 startPos;
		public float offset;
	}
}
