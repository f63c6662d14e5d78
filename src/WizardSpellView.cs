/*
 * Shows the wizard's current spell in a cloud. When the string model holds a known spell id, it
 * rebuilds a slot background (white for a light spell, black otherwise) and an icon in the
 * container, sets the animator's ShowState to show the cloud, and starts a blink. An empty or
 * unknown id hides the cloud, and USED_SPELL hides it with a separate state. Update advances the
 * blink.
 */
using UnityEngine;

public class WizardSpellView : AbstractDataModelView<string>, IUpdatable {

	const float _ICON_SCALE = 1f;

    const float _BLINK_START_DELAY = 0.15f;

    const float _BLINK_COUNT = 5f;
    const float _BLINK_TIME = 1.5f;

	const int _SHOW_STATE = 1;
	const int _HIDE_STATE = 0;
	const int _HIDE_USED_STATE = 2;

	GameObject _iconContainer;
	GameObject _icon;
	GameObject _background;
	Animator _animator;
	bool _showing;

    bool _blinking;
    float _blinkTime;
    float _blinkDelayTime;

	public WizardSpellView(DataModelString model, GameObject skin) : base(model, skin) {
		_iconContainer = _skin.FindChildByName("SpellCloud/SpellContainer");
		_animator = _skin.GetComponent<Animator>();
		_dataModel.valueChanged += _HandleValueChanged;
		// Running this in the constructor makes a spell that is already set appear without waiting
		// for a change.
		_UpdateView();
	}

	public GameObject iconContainer {
		get { return _iconContainer; }
	}

	private DataModelString _dataModel {
		get {return (DataModelString)_model;}
	}

	public override void Cleanup() {
		if (_dataModel != null) {
			_dataModel.valueChanged -= _HandleValueChanged;
		}
	}

    public override void Update() {
        if (_blinking) {
            _blinkDelayTime += Time.deltaTime;
            if (_blinkDelayTime > _BLINK_START_DELAY) {
                _blinkTime += Time.deltaTime;
                // After a 0.15 s delay, the cosine takes alpha from 1 to 0 and back five times in
                // 1.5 s, one cycle every 0.3 s.
                _SetIconAlpha(Mathf.Cos((_blinkTime * Mathf.PI * 2f * _BLINK_COUNT) / _BLINK_TIME) / 2f + 0.5f);
            }
            
            // _blinkTime grows only after the delay, so a blink lasts about 1.65 s in all before
            // alpha is reset to 1.
            if (_blinkTime > _BLINK_TIME) {
                _StopBlinking();
            }
        }
    }

	public override void Show(bool instant = false) {
        _animator.SetInteger("ShowState", _SHOW_STATE);
        _showing = true;
	}

	public override void Hide(bool instant = false) {
        _Hide(_HIDE_STATE);
	}

	protected override void _UpdateView() {
		string spellId = _dataModel.value;
		// USED_SPELL is a marker rather than a spell, so it falls through to the hide branch.
		if (!string.IsNullOrEmpty(spellId) && spellId != "USED_SPELL" && Singleton<SpellManager>.instance.HasSpell(spellId)) {
			if (!_showing) {
				Show(false);
			}
			AbstractSpell spell = Singleton<SpellManager>.instance.GetSpell(spellId);
			// Old icon objects are destroyed before new ones are added, so re-showing a spell
			// never stacks icons.
			_ClearIconObjects();
			if (spell.light) {
				_background = Singleton<ResourceManager>.instance.InstantiateByName(ResourceName.WIZARD_ + "WHITE_SPELL_SLOT_BG", Vector3.zero, _iconContainer);
			} else {
				_background = Singleton<ResourceManager>.instance.InstantiateByName(ResourceName.WIZARD_ + "BLACK_SPELL_SLOT_BG", Vector3.zero, _iconContainer);
			}
			_background.transform.localScale = new Vector3(_ICON_SCALE, _ICON_SCALE,_ICON_SCALE);
			_icon = Singleton<ResourceManager>.instance.InstantiateByName(ResourceName.WIZARD_ + spell.iconResource, Vector3.zero, _iconContainer);
			_icon.transform.localScale = new Vector3(_ICON_SCALE, _ICON_SCALE,_ICON_SCALE);
			// Sorting order 2 draws the icon above its background.
			_icon.GetComponent<Renderer>().sortingOrder = 2;
			WBTools.SetLayerRecursively(_background, _iconContainer.layer, WBTools.LayerType.ANY);
			WBTools.SetLayerRecursively(_icon, _iconContainer.layer, WBTools.LayerType.ANY);
            _StartBlinking();
		} else {
			// The cloud is hidden only when it is showing, so repeated empty values do not re-send
			// the hide state.
			if (_showing) {
				if (spellId == "USED_SPELL") {
					_HideUsed();
				} else {
					Hide(false);
				}
			}
            _StopBlinking();
        }
	}

    private void _SetIconAlpha(float alpha) {
        if (_icon != null) {
            _icon.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, alpha);
        }
        if (_background != null) {
            _background.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, alpha);
        }
    }

	private void _ClearIconObjects() {
		GameObject[] gameObjects = WBTools.GetChildGameObjects(_iconContainer);
		for (int i = 0; i < gameObjects.Length; i++) {
			GameObject.Destroy(gameObjects[i]);
		}
	}

    private void _StartBlinking() {
        _blinking = true;
        _blinkTime = 0f;
        _blinkDelayTime = 0f;
    }

    private void _StopBlinking() {
        _SetIconAlpha(1f);
        _blinking = false;
    }

	private void _HideUsed() {
		_Hide(_HIDE_USED_STATE);
	}

	private void _Hide(int showState) {
		// An uninitialized animator, for example on an inactive object, is skipped, but _showing
		// is still cleared.
		if (_animator.isInitialized) {
			_animator.SetInteger("ShowState", showState);
		}
		_showing = false;
	}

	void _HandleValueChanged (string newValue, string prevValue) {
		_UpdateView();
	}
}
