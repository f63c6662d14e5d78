/*
 * Builds control-hint panels, one for each distinct input view profile among the given game
 * controllers. ControlsExplanationComponent instantiates a panel and fills its Move, Rotate,
 * Nudge, Light and Dark rows with button prefabs named by a profile. The keyboard subclass uses
 * its own prefab and writes the saved key bindings into labels instead. ControlsExplanationPopup
 * lays the panels side by side and slides them in one after another. Once they arrive it enables
 * Continue and, while explanations are enabled, the disable option, and it slides them out again
 * on close.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using TMPro;

public class ControlsExplanationComponent : ICleanup
{
    public GameObject skin;
    public ControlsExplanationComponent(GameObject container, InputViewProfile profile, int width = 500)
    {
        // _CreateSkin is virtual and called from this constructor, so a subclass override runs
        // before that subclass's constructor body and must not rely on the subclass's own fields.
        skin = _CreateSkin(container);

        var skinRect = skin.GetComponent<RectTransform>();
        Vector2 sizeDelta = skinRect.sizeDelta;
        // Only the width is forced; the prefab's own height is kept.
        sizeDelta.x = width;
        skinRect.sizeDelta = sizeDelta;

        GameObject target = null;

        // The keyboard subclass passes null here, so its panel gets no button views from a
        // profile.
        if(profile != null)
        {
            target = WBTools.FindChildByName(skin, "Move/Buttons");
            _CreateButtonViews(target, profile.moveResources);

            target = WBTools.FindChildByName(skin, "Rotate/Buttons");
            _CreateButtonViews(target, profile.rotateResources);

            target = WBTools.FindChildByName(skin, "Nudge/Buttons");
            _CreateButtonViews(target, profile.nudgeResources);
            
            target = WBTools.FindChildByName(skin, "Light/Buttons");
            _CreateButtonViews(target, profile.lightMagicResources);

            target = WBTools.FindChildByName(skin, "Dark/Buttons");
            _CreateButtonViews(target, profile.darkMagicResources);
        }
    }

    public void Cleanup()
    {
        if(skin != null)
        {
            UnityEngine.Object.Destroy(skin);
        }
    }

    protected virtual GameObject _CreateSkin(GameObject container)
    {
        return Singleton<ResourceManager>.instance.InstantiateByName("CONTROLS_EXPLANATION_POPUP_CONTENT", Vector3.zero, container);
    }

    private void _CreateButtonViews(GameObject container, string[] resources)
    {
        // Skips repeated resource names so a row lists each prefab once; for example, names A, B,
        // A create just A and B.
        List<string> createdResources = new List<string>();
        
        foreach(var resource in resources)
        {
            if(!createdResources.Contains(resource))
            {
                Singleton<ResourceManager>.instance.InstantiateByName(resource, Vector3.zero, container);
                createdResources.Add(resource);
            }
        }
    }
}

public class ControlsExplanationComponentKeyboard : ControlsExplanationComponent
{
    private PlayerStats _playerStats;
    public ControlsExplanationComponentKeyboard(GameObject container, int width = 500) : base(container, null, width)
    {
        // Each saved mapping whose action id has a label in this panel gets its input id as text;
        // a later entry for the same id overwrites an earlier one.
        _playerStats = Singleton<SaveDataManager>.instance.GetSaveModel<PlayerStats>(PlayerStats.KEY);
        
        foreach(KeybindingItemSelectModel keyMapping in _playerStats.keyMapping)
        {
            var labelName = _GetLabelName(keyMapping.id);

            if(labelName != null)
            {
                WBTools.FindChildByName(skin, labelName).GetComponent<TextMeshProUGUI>().text = keyMapping.inputId.ToString();
            }
        }
    }

    /// <summary>
    /// Runs from the base constructor before _playerStats is assigned, so it uses only a constant
    /// prefab name.
    /// </summary>
    protected override GameObject _CreateSkin(GameObject container)
    {
        return Singleton<ResourceManager>.instance.InstantiateByName("CONTROLS_EXPLANATION_POPUP_CONTENT_KEYBOARD", Vector3.zero, container);
    }

    private string _GetLabelName(string actionId)
    {
        // Stays null for actions that have no label in the keyboard panel, and the constructor
        // skips those.
        string targetName = null;
        if(actionId == InputActionCatalog.DROP_DOWN)
        {
            targetName = "Move/MoveDownLabelGroup/KeyLabel";
        }
        if(actionId == InputActionCatalog.MOVE_LEFT)
        {
            targetName = "Move/MoveLeftLabelGroup/KeyLabel";
        }
        if(actionId == InputActionCatalog.MOVE_RIGHT)
        {
            targetName = "Move/MoveRightLabelGroup/KeyLabel";
        }
        if(actionId == InputActionCatalog.ROTATE_RIGHT)
        {
            targetName = "Rotate/RotateLabelGroup/KeyLabel";
        }
        if(actionId == InputActionCatalog.NUDGE_LEFT)
        {
            targetName = "Nudge/NudgeLeftLabelGroup/KeyLabel";
        }
        if(actionId == InputActionCatalog.NUDGE_RIGHT)
        {
            targetName = "Nudge/NudgeRightLabelGroup/KeyLabel";
        }
        if(actionId == InputActionCatalog.ACTIVATE_SPELL)
        {
            targetName = "Light/LightMagicLabelGroup/KeyLabel";
        }
        if(actionId == InputActionCatalog.ACTIVATE_SPELL_DARK)
        {
            targetName = "Dark/DarkMagicLabelGroup/KeyLabel";
        }
        return targetName;
    }
}

public class ControlsExplanationPopup : BasePopup
{
    /// <summary>
    /// Horizontal distance between panel centres, in anchored units.
    /// </summary>
    private const int _ITEM_SPACING = 550;

    private const float _ITEM_MOVE_DELAY = .1f;
    private const float _ITEM_MOVE_TIME = .3f;

    private GameObject _continue;
    private GameObject _disableExplanations;

    /// <summary>
    /// These controllers decide which panels appear, and their per-controller CONTINUE and INVITE
    /// actions are the ones listened for.
    /// </summary>
    private List<AbstractGameController> _gameControllers;

    private MouseEventHandler _mouseEventHandler;
    /// <summary>
    /// Collects every panel slide, both in and out, so Cleanup can kill any that are still running.
    /// </summary>
    private List<Tweener> _tweens;
    private List<ControlsExplanationComponent> _explanations;

    public ControlsExplanationPopup(List<AbstractGameController> gameControllers) : base("CONTROLS_EXPLANATION_POPUP", true)
    {
        // Cursor visibility is left as it was; the popup is dismissed by controller input or by a
        // click.
        _showCursor = false;
        _gameControllers = gameControllers;
    }

    public override void Cleanup()
    {
        if(_inputLayer != null)
        {
            _inputLayer.action -= _HandleInput;
        }

        if(_mouseEventHandler != null)
        {
            _mouseEventHandler.click -= _HandlePopupClicked;
        }

        if(_tweens != null)
        {
            foreach(var tween in _tweens)
            {
                if(tween != null && tween.IsActive())
                {
                    tween.Kill();
                }
            }
        }

        _CleanupTweener();

        base.Cleanup();
    }

    /// <summary>
    /// Replaces the base fade and slide. It maps controllers to device names, then to deduplicated
    /// profiles, and creates one panel per profile.
    /// </summary>
    protected override void _Open()
    {
        List<string> deviceNames = new List<string>();

        foreach(var controller in _gameControllers)
        {
            // The keyboard has no device entry, so it maps to a fixed name; other controllers with
            // no device are skipped.
            if(controller.id == "KEYBOARD")
            {
                deviceNames.Add("Keyboard");
            }
            else
            {
                var device = MonoBehaviourSingleton<ControllerManager>.instance.GetDeviceForControllerId(controller.id);
                if(device != null)
                {
                    deviceNames.Add(device.Name);
                }
            }
        }

        List<InputViewProfile> neededProfiles = new List<InputViewProfile>();
        foreach(var deviceName in deviceNames)
        {
            var profile = Singleton<InputViewManager>.instance.GetInputViewProfile(deviceName, true);
            // Controllers that resolve to the same profile share one panel.
            if(profile != null && !neededProfiles.Contains(profile))
            {
                neededProfiles.Add(profile);
            }
        }
        
        _tweens = new List<Tweener>();
        _explanations = new List<ControlsExplanationComponent>();

        for(int i = 0; i < neededProfiles.Count; i++)
        {
            var profile = neededProfiles[i];

            ControlsExplanationComponent explanationComponent = null;
            if(profile.type == InputViewProfile.KEYBOARD)
            {
                explanationComponent = new ControlsExplanationComponentKeyboard(WBTools.FindChildByName(_container, "ItemContainer"));
            }
            else
            {
                explanationComponent = new ControlsExplanationComponent(WBTools.FindChildByName(_container, "ItemContainer"), profile);
            }

            _explanations.Add(explanationComponent);

            // Centres the row on x = 0 with integer math. With 3 panels, 550*2/2 = 550 gives -550,
            // 0 and 550; with 2, 550/2 = 275 gives -275 and 275.
            int xPos = i * _ITEM_SPACING - _ITEM_SPACING * (neededProfiles.Count - 1) / 2;
            Vector2 targetPosition = new Vector2(xPos, 0);

            RectTransform skinRect = explanationComponent.skin.GetComponent<RectTransform>();
            // Each panel starts 1080 below its slot and rises over 0.3 s after a delay of i*0.1 s,
            // so with n panels the last one lands at (n-1)*0.1+0.3 s.
            skinRect.anchoredPosition = targetPosition + new Vector2(0, -1080);
            var moveTween = skinRect.DOAnchorPos(targetPosition, _ITEM_MOVE_TIME);
            _tweens.Add(moveTween);
            moveTween.SetDelay(i * _ITEM_MOVE_DELAY);

            // Only the last tween, which has the longest delay and so ends last, enables input.
            if(i == neededProfiles.Count - 1)
            {
                moveTween.OnComplete(_HandleInComplete);
            }
        }

        _continue = WBTools.FindChildByName(_container, "Continue");
        // Both prompts stay hidden until _HandleInComplete, so they appear only after the panels
        // arrive.
        _continue.SetActive(false);

        _disableExplanations = WBTools.FindChildByName(_container, "DisableExplanations");
        _disableExplanations.SetActive(false);

        // With no panels there is no tween to complete, so input is enabled at once.
        if(neededProfiles.Count == 0)
        {
            _HandleInComplete();
        }
    }

    protected override void _Close()
    {
        // With no panels there is nothing to animate, so the close event is raised at once and the
        // loop below runs zero times.
        if(_explanations.Count == 0)
        {
            _OnClose();
        }

        // Panels slide up 1080 from wherever they are now, staggered as on entry, and only the
        // last one raises close. The base fade-out and autoCleanup path is not used here.
        for(int i = 0; i < _explanations.Count; i++)
        {
            var explanation = _explanations[i];
            RectTransform skinRect = explanation.skin.GetComponent<RectTransform>();

            var moveTween = skinRect.DOAnchorPos(skinRect.anchoredPosition + new Vector2(0, 1080), _ITEM_MOVE_TIME);
            _tweens.Add(moveTween);
            moveTween.SetDelay(i * _ITEM_MOVE_DELAY);

            if(i == _explanations.Count - 1)
            {
                moveTween.OnComplete(_OnClose);
            }
        }
    }

    private void _HandleInput(string id, float value)
    {
        foreach(AbstractGameController controller in _gameControllers)
        {
            // Action ids are per controller: the catalog constant joined with the controller id.
            if(id == InputActionCatalog.CONTINUE + controller.id)
            {
                if(value > 0)
                {
                    _inputLayer.action -= _HandleInput;
                    Close();
                }
            }
            // Disabling is honoured only while explanations are on, which matches when its prompt
            // is shown.
            if(Singleton<ExplanationManager>.instance.explanationsEnabled)
            {
                if(id == InputActionCatalog.INVITE + controller.id)
                {
                    if(value > 0)
                    {
                        Singleton<ExplanationManager>.instance.explanationsEnabled = false;
                        var playerStats = Singleton<SaveDataManager>.instance.GetSaveModel<PlayerStats>(PlayerStats.KEY);
                        // Copies the new setting into the player stats save model.
                        playerStats.explanationsEnabled = Singleton<ExplanationManager>.instance.explanationsEnabled;
                        // Unsubscribing before Close stops further presses from calling Close
                        // again while the panels slide out.
                        _inputLayer.action -= _HandleInput;
                        Close();
                    }
                }
            }
        }
    }

    protected override void _HandleInComplete()
    {
        _continue.SetActive(true);
        if(Singleton<ExplanationManager>.instance.explanationsEnabled)
        {
            _disableExplanations.SetActive(true);
        }
        _inputLayer.action += _HandleInput;

        // The click handler is added only here, so clicks count only after the entry animation
        // ends.
        _mouseEventHandler = skin.AddComponent<MouseEventHandler>();
        _mouseEventHandler.click += _HandlePopupClicked;
    }

    private void _HandlePopupClicked()
    {
        // The handler removes itself first, so one click closes the popup exactly once.
        _mouseEventHandler.click -= _HandlePopupClicked;
        Close();
    }
}
