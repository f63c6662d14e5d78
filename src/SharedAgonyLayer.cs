/*
 * Shows a wave-number banner in its own background layer. The constructor builds the banner once,
 * caches its animation event handler and both text labels, and hides it. WaveActivated plays a
 * gong, shows the banner with the number and subscribes to the animation event. The first event
 * received unsubscribes the handler and hides the banner again. Cleanup removes any subscription
 * that is still pending.
 */
using UnityEngine;
using TMPro;

public class SharedAgonyLayer : BackgroundLayer
{
    private GameObject _waveMessage;
    private AnimationEventHandler _animationEventHandler;
    private TextMeshPro _waveNumberFrontText;
    private TextMeshPro _waveNumberBackText;

    public SharedAgonyLayer(string sortingLayer, float parallaxMultiplier) : base(sortingLayer, parallaxMultiplier)
    {
        _waveMessage = Singleton<ResourceManager>.instance.InstantiateByName("WAVE_MESSAGE", Vector3.zero, _layerContainer);
        WBTools.SetLayerRecursively(_waveMessage, _layerContainer.layer);

        AddGameObject(_waveMessage);

        _animationEventHandler = _waveMessage.GetComponent<AnimationEventHandler>();

        // The front and back labels are always given the same number together in WaveActivated.
        _waveNumberFrontText = WBTools.FindChildByName(_waveMessage, "Container/Label02/TextFront").GetComponent<TextMeshPro>();
        _waveNumberBackText = WBTools.FindChildByName(_waveMessage, "Container/Label02/TextBack").GetComponent<TextMeshPro>();

        _waveMessage.SetActive(false);
    }

    public override void Cleanup()
    {
        if(_animationEventHandler != null)
        {
            _animationEventHandler.animationEvent -= _HandleAnimationFinished;
        }
        
        base.Cleanup();
    }

    public void WaveActivated(int waveNumber)
    {
        new LocalAudioEffect(AudioName.GONG).Start();

        _waveMessage.SetActive(true);

        // The chained assignment writes one string into both labels.
        _waveNumberFrontText.text = _waveNumberBackText.text = waveNumber.ToString();

        // Negating the container's y cancels the layer's current vertical offset. For example, a
        // container at y 3 gives the banner local y -3.
        float y = _layerContainer.transform.position.y * -1;
        Vector3 localPosition = new Vector3(0, y);
        _waveMessage.transform.localPosition = localPosition;

        // The handler is added on each activation. The first animation event of any name removes
        // one subscription.
        _animationEventHandler.animationEvent += _HandleAnimationFinished;
    }

    /// <summary>
    /// animationName is ignored, so any animation event ends the banner.
    /// </summary>
    private void _HandleAnimationFinished(string animationName)
    {
        _animationEventHandler.animationEvent -= _HandleAnimationFinished;
        _waveMessage.SetActive(false);
    }
}
