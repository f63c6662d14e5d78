/*
 * Shows the wizard's placing, 1 to 4, as a number and an ordinal suffix on the HUD skin. On every
 * rank change it fires a NewRank animation trigger and swaps in per-rank materials for both
 * labels.
 */
using UnityEngine;
using System;
using TMPro;

public class WizardRankView : AbstractDataModelView<int> {
	TextMeshPro _labelNumber;
	TextMeshPro _labelText;

	Material[] _numberMaterials;
	Material[] _textMaterials;

	MeshRenderer _numberRenderer;
	MeshRenderer _textRenderer;

	Animator _animation;

	public WizardRankView(DataModelInt model, GameObject skin) : base(model, skin) {
		_rank.valueChanged += _HandleValueChanged;
		GameObject rankObject = Singleton<ResourceManager>.instance.InstantiateByName("WIZARD_HUD_RANK", new Vector3(0f, 1f, 0f), _skin);
		WBTools.SetLayerRecursively(rankObject, _skin.layer, WBTools.LayerType.ANY);

		_animation = rankObject.GetComponent<Animator>();

		_labelNumber = WBTools.FindChildByName(rankObject, "LabelNumber").GetComponent<TextMeshPro>();
		_labelText = WBTools.FindChildByName(rankObject, "LabelText").GetComponent<TextMeshPro>();

		_numberRenderer = WBTools.FindChildByName(rankObject, "LabelNumber").GetComponent<MeshRenderer>();
		_textRenderer = WBTools.FindChildByName(rankObject, "LabelText").GetComponent<MeshRenderer>();

		// Index i holds the materials for rank i + 1, loaded from names suffixed 1 to 4.
		_numberMaterials = new Material[4];
		_textMaterials = new Material[4];
		for (int i = 0; i < 4; i++) {
			_numberMaterials[i] = (Material)Singleton<ResourceManager>.instance.GetRawByName("RANK_NUMBER_MATERIAL_" + (i + 1));
			_textMaterials[i] = (Material)Singleton<ResourceManager>.instance.GetRawByName("RANK_TEXT_MATERIAL_" + (i + 1));
		}
	}

	DataModelInt _rank {
		get{ return (DataModelInt)_model; }
	}

	public override void Cleanup() {
		if (_rank != null) {
			_rank.valueChanged -= _HandleValueChanged;
		}
	}

	public override void Show(bool instant = false) {
		_skin.SetActive(true);
	}

	public override void Hide(bool instant = false) {
		_skin.SetActive(false);
	}

	void _HandleValueChanged(int newValue, int prevValue) {
		// The trigger and the number text are set before the rank is checked, so an out-of-range
		// rank still animates and shows its number before the exception.
		_animation.SetTrigger("NewRank");

		_labelNumber.text = newValue.ToString();
		switch (newValue) {
		case 1:
			_labelText.text = "ST";
			break;
		case 2:
			_labelText.text = "ND";
			break;
		case 3:
			_labelText.text = "RD";
			break;
		case 4:
			_labelText.text = "TH";
			break;
		// Any rank outside 1 to 4 throws here, before the materials are touched.
		default:
			throw new Exception("Error: Incorrect rank number stored. Rank " + newValue + " is out of range");
		}

		// For example, rank 3 uses the materials at index 2.
		_numberRenderer.material = _numberMaterials[newValue - 1];
		_textRenderer.material = _textMaterials[newValue - 1];
	}
}
