/*
 * Shows an integer data model on every TextMeshPro label tagged valueLabel under the skin,
 * collected once at construction. Update polls the model each frame instead of listening for
 * events and redraws when the value differs from the previous frame. Each redraw may play one of
 * two random update animations, limited by a cooldown.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;
using TMPro;

public class LabelViewInt : AbstractDataModelView<int> {
	protected DataModelInt			_dataModel;
	protected TextMeshProUGUI[] 	_labels;
	private float 					_updateCooldown;
	private Animator 				_labelUpdateAnimator;
	private int						_valueInPreviousFrame;
	private float					_prevUpdateTime = -1;

	public LabelViewInt(DataModelInt model, GameObject skin, float updateCooldown = 0) : base(model, skin) {
		List<TextMeshProUGUI> allTexts = WBTools.GetComponentsRecursively<TextMeshProUGUI>(skin);
		
		List <TextMeshProUGUI> valueLabels= new List<TextMeshProUGUI>();

		foreach (TextMeshProUGUI tmp in allTexts){
			if (tmp.gameObject.tag == "valueLabel") {
				valueLabels.Add(tmp);
			}
		}
		
		_updateCooldown = updateCooldown;
		_labels = valueLabels.ToArray();
		_dataModel = model;

		// Seeded with the current value so the first Update does not redraw an unchanged number.
		_valueInPreviousFrame = _dataModel.value;

		_UpdateView();
		
		// The animator is assigned after the first redraw, so that redraw plays nothing, but it
		// still sets _prevUpdateTime and starts the cooldown.
		_labelUpdateAnimator = skin.GetComponent<Animator>();
	}
	
	override public void Update() {
		base.Update();
		if (_dataModel != null) {
			if (_valueInPreviousFrame != _dataModel.value) {
				_UpdateView();
				_valueInPreviousFrame = _dataModel.value;
			}
		}
	}

	override protected void _UpdateView() {
		foreach (TextMeshProUGUI label in _labels) {
			label.text = _dataModel.value.ToString();
		}
		_AnimateUpdate();
	}
	
	protected void _AnimateUpdate() {
		// A value of -1 means nothing has played yet. With cooldown 0.5 and the last play at 3.0
		// s, the next one may play only after 3.5 s.
		if (_prevUpdateTime == -1 || _prevUpdateTime + _updateCooldown < Time.time) {
            if (_labelUpdateAnimator != null) {
                string[] updateStates = { "UpdateVar01", "UpdateVar02" };
                _labelUpdateAnimator.Play(updateStates[Random.Range(0, updateStates.Length)]);
            }
			_prevUpdateTime = Time.time;
		}
	}
}
