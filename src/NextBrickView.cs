/*
 * Shows a preview icon of the next brick named by a string model. SetBrickPack builds one hidden
 * preview for each normal brick in that pack. Showing a brick activates its cached preview and
 * deactivates the previous one. Until SetBrickPack runs there are no previews, so nothing is
 * shown. Null and mystery brick names leave the view empty.
 */
using UnityEngine;
using System.Collections.Generic;

public class NextBrickView : AbstractDataModelView<string>
{
	private GameObject						_iconContainer;
	private DataModelString					_dataModel;
	/// <summary>
	/// Keyed by brick name and rebuilt from scratch on every SetBrickPack call.
	/// </summary>
	private Dictionary<string, GameObject>	_previews;
	private string							_brickPack;
	private GameObject						_currentBrickPreview;

	public NextBrickView(DataModelString model, GameObject skin) : base(model, skin)
	{
		_iconContainer	= WBTools.FindChildByName(_skin, "IconContainer");

		_dataModel		= (DataModelString)model;
		_dataModel.valueChanged += _HandleValueChanged;
	}

	override public void	Cleanup()
	{
		if (_dataModel != null) {
			_dataModel.valueChanged -= _HandleValueChanged;
		}
		
		base.Cleanup();
	}
	
	public void				ForceShowBrick(string brickName)
	{
		_ShowBrick(brickName);
	}

    public void SetBrickPack(string brickPack) {
        _brickPack = brickPack;
		// Previews must exist before the redraw, otherwise _ShowBrick finds no entry.
		_InitPreviews();
        _UpdateView();
    }

    /// <summary>
    /// handles hiding the old brick and revealing the new
    /// </summary>
    protected override void _UpdateView() {
		_RemoveExistingPreview();

		bool isMystery = false;
		// A name listed in MYSTERY_BRICKS leaves the view empty after the removal above.
		foreach (string mysteryBrick in BrickHelper.MYSTERY_BRICKS) {
			if (_dataModel.value == mysteryBrick) {
				isMystery = true;
				break;
			}
		}
		if (_dataModel.value != null && !isMystery) {
			_ShowBrick(_dataModel.value);
		}
    }
	
	private void _InitPreviews()
	{
		_previews = new Dictionary<string, GameObject>();
		
		foreach (string brickName in BrickHelper.NORMAL_BRICKS) {
			_previews[brickName] = _CreatePreview(brickName);
		}
	}
	
	private void _ShowBrick(string resourceName)
	{
		_RemoveExistingPreview();

		// Names missing from the cache, such as ones outside NORMAL_BRICKS, show nothing.
		if (!string.IsNullOrEmpty(resourceName) && _previews != null && _previews.ContainsKey(resourceName)) {
			_currentBrickPreview = _previews[resourceName];
			_currentBrickPreview.SetActive(true);
		}
	}
	
	private GameObject	_CreatePreview(string resourceName)
	{
		GameObject newPreview;
		// Looks for a pack-specific resource named brick, then pack, then _PREVIEW, and falls back
		// to brick plus _DEFAULT_PACK_PREVIEW.
		if (Singleton<ResourceManager>.instance.ResourceExists(resourceName + _brickPack + "_PREVIEW")) {
			newPreview = Singleton<ResourceManager>.instance.InstantiateByName(resourceName + _brickPack + "_PREVIEW", Vector3.zero, _iconContainer);
		} else {
			newPreview = Singleton<ResourceManager>.instance.InstantiateByName(resourceName + "_DEFAULT_PACK_PREVIEW", Vector3.zero, _iconContainer);
		}
        
        var rectTransform = newPreview.GetComponent<RectTransform>();
        // Shifts the preview left and down by half its size, so a 100 by 60 rect lands at (-50,
        // -30).
        rectTransform.anchoredPosition = new Vector2(rectTransform.rect.width / -2, rectTransform.rect.height / -2);
        newPreview.SetActive(false);
		return newPreview;
	}
	
	private void _RemoveExistingPreview()
	{
		if (_currentBrickPreview != null) {
			_currentBrickPreview.SetActive(false);
			_currentBrickPreview = null;
		}
	}
	
	private void _HandleValueChanged(string newValue, string prevValue)
	{
		_UpdateView();
	}
}
