/*
 * Base laser layer. It instantiates a named laser resource, finds its "On" and "Off" children,
 * puts both renderers on a fixed sorting layer with Off drawn below On, and hides Off. Every frame
 * it sets a random horizontal texture offset on both materials. AnimateIn, AnimateOut and
 * AnimateZap are empty virtual hooks. _HandleInComplete is the shared completion step: it
 * collapses the On graphic and reveals the Off graphic. The laser height is read from a
 * MaximumHeightGamePlayRule when one is injected.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class PuzzleLaserLayer : BackgroundLayer, IGamePlayRuleInjectable
{
	protected GameObject _worldContainer;
	protected GameObject _laser;
	protected Camera _camera;
	protected float _laserY;
	
	protected GameObject _onGraphic;
	protected GameObject _offGraphic;
	
	protected Vector3 _onGraphicScale;

	protected List<Material> _laserMaterials;

    public PuzzleLaserLayer(string laserResourceName, Camera camera, string sortingLayerIn, float parallaxMultiplierIn = 1f)
        : base(sortingLayerIn, parallaxMultiplierIn)
    {
        _camera = camera;

        _laser = Singleton<ResourceManager>.instance.InstantiateByName(laserResourceName, Vector3.zero, _layerContainer);
        _laser.transform.localScale = Vector3.one;

		_onGraphic = WBTools.FindChildByName(_laser, "On");
		_offGraphic = WBTools.FindChildByName(_laser, "Off");
		// Off stays hidden until an intro completes or is skipped with instant.
		_offGraphic.SetActive(false);
		
        _laserMaterials = new List<Material>();

		Renderer goffRenderer = _offGraphic.GetComponent<Renderer>();
		Renderer gonRenderer = _onGraphic.GetComponent<Renderer>();
		
		// The sorting layer name is fixed here and does not come from the sortingLayerIn argument.
		goffRenderer.sortingLayerName = "BackgroundLandscapeFront";
		gonRenderer.sortingLayerName = "BackgroundLandscapeFront";
		
		goffRenderer.sortingOrder = 1;
		gonRenderer.sortingOrder = 2;
		
		// Renderer.material gives a per-renderer instance. These instances are kept for the
		// flicker in Update and registered so that Cleanup can dispose of them.
		_laserMaterials.Add(goffRenderer.material);
		_laserMaterials.Add(gonRenderer.material);
		
		MaterialUtil.AddMaterial(this, goffRenderer.material);
		MaterialUtil.AddMaterial(this, gonRenderer.material);

		AddGameObject(_laser);
    }

    public override void Cleanup()
    {
        DoTweenUtil.CleanupTweens(this);
		MaterialUtil.CleanupMaterials(this);
		base.Cleanup();
    }

    public virtual void AnimateIn(bool instant = false)
    {
		
    }
	
	public virtual void AnimateOut(bool instant = false)
	{
		
	}
	
	public virtual void AnimateZap()
	{
		
	}


    protected virtual void _HandleInComplete()
    {
		// Registering the tween with DoTweenUtil lets Cleanup kill it if the layer is torn down
		// mid-animation.
		DoTweenUtil.AddTween(this, _onGraphic.transform.DOScaleY(0, 0.5f));
		_offGraphic.SetActive(true);
    }
	

	public virtual void SetGamePlayRule(AbstractGamePlayRule gamePlayRule)
	{
		// Rules of any other type are ignored and leave _laserY unchanged.
		if (gamePlayRule is MaximumHeightGamePlayRule)
		{
			_laserY = ((MaximumHeightGamePlayRule)gamePlayRule).maxY;
		}
	}

    public override void Update()
    {
        foreach (Material laserMaterial in _laserMaterials)
        {
            // A new random x offset each frame makes the beam texture flicker; y is always 0.
            laserMaterial.mainTextureOffset = new Vector2(UnityEngine.Random.Range(0.0f, 1.0f), 0.0f);
        }
    }
}
