/*
 * Sprouts decorations along a brick's edges from anchor points in a container prefab and animates
 * each one popping in. Apply instantiates the container, keeps anchors that pass the angle filter,
 * places a random decoration at some of them, destroys every anchor and completes at once while
 * animations keep running. Each decoration's sequence raises decorationPartAnimationStart when it
 * begins, and a counter raises decorationAnimationsCompleted when the last one finishes.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
public class EdgeDecorationModifier : AbstractBrickModifier
{
	private const float _LINEAR_TWEEN_TIME = 0.1f;
	private const float _ELASTIC_TWEEN_TIME = 0.4f;
    public bool usedForBrickPack = false;

	private string _decorationContainerResourceName;
	private Sequence _sequence;
	private List<string> _resources;
	private GameObject _decorationContainer;
	private float _minDelay;
	private float _maxDelay;
	private float _delay;
	private float _chance;
	private string _sortingLayer;
	private Color[] _decorationColours;
	private List<GameObject> _decorations;
	private bool _limitToAngle;
	private int _angleVariation;
	private int _maxDecorationCount;

	/// <summary>
	/// Number of decoration sequences not yet complete; raised per decoration and lowered in
	/// _HandleDecorationTweenCompleted.
	/// </summary>
	private int _decorationPartsAnimating;

	public EdgeDecorationModifier(List<string> resources, string sortingLayer, float minDelay, float maxDelay, float delay, float chance = 1f, Color[] decorationColours = null, string decorationContainerResourceName = "_EDGE_DECORATION_CONTAINER", bool limitToAngle = true, int angleVariation = 0, int maxDecorationCount = -1) : base(null)
	{
		_decorationContainerResourceName = decorationContainerResourceName;
		_resources = resources;
		_minDelay = minDelay;
		_maxDelay = maxDelay;
		_delay = delay;
		_chance = chance;
		_sortingLayer = sortingLayer;
		_decorationColours = decorationColours;
		_decorations = new List<GameObject>();
		_limitToAngle = limitToAngle;
		_angleVariation = angleVariation;
		_maxDecorationCount = maxDecorationCount;
	}

	public event Action decorationPartAnimationStart;
	
	public event Action decorationAnimationsCompleted;

	/// <summary>
	/// Returns the live list of every decoration made in Apply.
	/// </summary>
	public List<GameObject> decorations {
	
		get {
		
			return _decorations;
		}
	}

	public override void Cleanup()
	{
		// Every decoration's sequence carries this modifier as its id, the latest one too.
		DOTween.Kill(this);
		
		_sequence = null;
		
		if (_decorations != null) {
			foreach (GameObject gameObject in _decorations) {
				UnityEngine.Object.Destroy(gameObject);
			}
		}
		
		MaterialUtil.CleanupMaterials(this);
	}
	
	public override void Apply()
	{
		// The prefab is looked up by the brick's resource id plus the suffix, added as a brick
		// graphic, and its transform reset to identity.
		_decorationContainer = Singleton<ResourceManager>.instance.InstantiateByName(_brick.resourceId + _decorationContainerResourceName);

		_brick.AddGraphic(_decorationContainer, "DecorationContainer");
		
		_decorationContainer.transform.localPosition = Vector3.zero;
		_decorationContainer.transform.localScale = Vector3.one;
		_decorationContainer.transform.localRotation = Quaternion.identity;
		
		List<GameObject> containers = new List<GameObject>();
		List<GameObject> containersToRemove = new List<GameObject>();
		
		for (int i = 0, count = _decorationContainer.transform.childCount; i < count; i++) {
			
			Transform child = _decorationContainer.transform.GetChild(i);
			
			if (_limitToAngle) {
				
				// The world z angle is folded into -180..180 and only anchors within 45 degrees
				// are kept; e.g. 350 becomes -10 and is kept, while 90, and 200 (becoming -160),
				// are destroyed.
				float angle = child.rotation.eulerAngles.z;
				
				if (angle > 180f) {
					angle = (angle % 360f) - 360f;
				}
				
				if (angle >= -45f && angle <= 45f) {
					containers.Add(child.gameObject);
					
				} else {
					containersToRemove.Add(child.gameObject);
				}
				
			} else {
				containers.Add(child.gameObject);
			}
		}

		foreach (GameObject go in containersToRemove) {
			UnityEngine.Object.Destroy(go);
		}
		
		int decorationCount = 0;
		
		foreach (GameObject container in containers) {
			
			// Each kept anchor gets a decoration with probability _chance, up to
			// _maxDecorationCount; a negative count means no limit.
			if (UnityEngine.Random.Range(0f, 1f) < _chance) {
				
				if (_maxDecorationCount < 0 || decorationCount < _maxDecorationCount) {

					int randomIndex = UnityEngine.Random.Range(0, _resources.Count);
					_CreateDecorationObject(container, _resources[randomIndex]);
					decorationCount++;
					
				}
			}
		}

		// Anchors are only placeholders; decorations are separate objects added to the brick, so
		// destroying anchors leaves them.
		foreach (GameObject go in containers) {
			UnityEngine.Object.Destroy(go);
		}

		// Completes without waiting for the pop-in animations.
		_OnComplete();
	}

	public override AbstractBrickModifier Clone()
	{
		return new EdgeDecorationModifier(_resources, _sortingLayer, _minDelay, _maxDelay, _delay, _chance, _decorationColours, _decorationContainerResourceName, _limitToAngle, _angleVariation, _maxDecorationCount);
	}
	
	/// <summary>
	/// Entries destroyed elsewhere compare equal to null in Unity and are skipped.
	/// </summary>
	public void Show() {
		foreach (GameObject decorationObject in _decorations) {
			if (decorationObject != null) {
				decorationObject.SetActive(true);
			}
		}
	}
	
	public void Hide() {
		foreach (GameObject decorationObject in _decorations) {
			if (decorationObject != null) {
				decorationObject.SetActive(false);
			}
		}
	}

	private void _CreateDecorationObject(GameObject container, string resourceName)
	{
		GameObject instance = Singleton<ResourceManager>.instance.InstantiateByName(resourceName);
        _brick.AddGraphic(instance, "DecorationContainer");		
        instance.transform.localPosition = container.transform.localPosition;

		Quaternion rotation;

		rotation = new Quaternion();
		// Rotation is the anchor's world rotation plus a random whole-degree offset; integer Range
		// excludes its maximum, so a variation of 10 gives -10 to 9.
		rotation.eulerAngles = container.transform.rotation.eulerAngles + new Vector3(0f, 0f, UnityEngine.Random.Range(-_angleVariation, _angleVariation));
		instance.transform.rotation = rotation;

		// Starts at zero scale, so it is invisible until its sequence runs.
		instance.transform.localScale = Vector3.zero;
		
		if (_brick.hasGameObject) {
			instance.layer = _brick.layer;
		}
		
		Renderer renderer = instance.GetComponent<Renderer>();
		
		if (_sortingLayer != null) {
			renderer.sortingLayerName = _sortingLayer;
		}
		
		if (_decorationColours != null) {
			instance.GetComponent<SpriteRenderer>().color = _decorationColours[UnityEngine.Random.Range(0, _decorationColours.Length)];
		}
		
		// A factor of -1 mirrors the decoration horizontally in both steps.
		float factor = UnityEngine.Random.Range(0f, 1f) < 0.5f ? 1 : -1;

		_decorationPartsAnimating++;

		// _sequence holds only the latest decoration's sequence; every sequence carries this
		// modifier as its id so Cleanup can kill them all.
		_sequence = DOTween.Sequence().SetId(this).OnKill(() => { _sequence = null; }).OnComplete(_HandleDecorationTweenCompleted);
		// After the base delay plus a random extra, e.g. 0.2 plus 0 to 0.3 seconds, it scales
		// linearly to 0.7 in 0.1 seconds, then springs to full size over 0.4 seconds.
		_sequence.Append(instance.transform.DOScale(new Vector3(factor * 0.7f, 0.7f, 1f), _LINEAR_TWEEN_TIME).SetEase(Ease.Linear).SetDelay(_delay + UnityEngine.Random.Range(_minDelay, _maxDelay)).OnStart(_HandleDecorationTweenStart));
		_sequence.Append(instance.transform.DOScale(new Vector3(factor, 1f, 1f), _ELASTIC_TWEEN_TIME).SetEase(Ease.OutElastic));
		
		_decorations.Add(instance);
	}

	private void _OnDecorationPartAnimationStart()
	{
		if (decorationPartAnimationStart != null) {
			decorationPartAnimationStart();
		}
	}
	
	private void _OnDecorationPartsAnimationCompleted()
	{
		if (decorationAnimationsCompleted != null) {
			decorationAnimationsCompleted();
		}
	}

	private void _HandleDecorationTweenStart()
	{
		_OnDecorationPartAnimationStart();
	}

	/// <summary>
	/// Cleanup's kill does not complete sequences, so a killed modifier does not raise
	/// decorationAnimationsCompleted.
	/// </summary>
	private void _HandleDecorationTweenCompleted()
	{
		_decorationPartsAnimating--;
		
		if (_decorationPartsAnimating == 0) {
			_OnDecorationPartsAnimationCompleted();
		}
	}
}
