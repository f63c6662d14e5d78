/*
 * Scrolls the textures of two cloud planes upward every frame. Each plane has a main texture and
 * two mask textures, and each gets a fresh random speed every frame. All speeds are multiplied by
 * a smoothed factor that follows a float data model taken from the game model. The constructor
 * instantiates the cloud prefab and takes the material instance of each plane. Both materials are
 * registered with MaterialUtil so that Cleanup can pass them to CleanupMaterials before it
 * destroys the prefab. Until SetGameModel supplies the data model, the factor stays at 1.
 */
using UnityEngine;

public class PerspectiveCloudsLayer : BackgroundLayer, IGameModelInjectable
{
	/// <summary>
	/// Range for the main texture's scroll speed, in UV units per second, before the multiplier is
	/// applied. A new value is drawn from this range every frame, so the motion jitters slightly
	/// instead of being perfectly steady.
	/// </summary>
	const float _MIN_CLOUD_SPEED = 0.06f;
	const float _MAX_CLOUD_SPEED = 0.12f;
	
	const float _MIN_MASK1_SPEED = 0.003f;
	const float _MAX_MASK1_SPEED = 0.060f;
	
	const float _MIN_MASK2_SPEED = 0.005f;
	const float _MAX_MASK2_SPEED = 0.072f;
    
    private GameObject _clouds;

	private Material _cloud1Material;
	private Material _cloud2Material;
    private DataModelFloat _pacerSpeed;
    /// <summary>
    /// Smoothed speed multiplier. It starts at 1 and is eased in Update toward the pacer value
    /// divided by 0.5.
    /// </summary>
    private float _speed = 1.0f;

    public PerspectiveCloudsLayer(string sortingLayerIn)
        : base(sortingLayerIn, 0f)
    {
        _clouds = Singleton<ResourceManager>.instance.InstantiateByName("BACKGROUND_CLOUDS_ENDLESS", new Vector3(0, -1.3f, 0), _layerContainer);
        AddGameObject(_clouds);
        GameObject cloud1 = WBTools.FindChildByName(_clouds, "CloudPlane01");
        GameObject clouds2 = WBTools.FindChildByName(_clouds, "CloudPlane02");

        _cloud1Material = cloud1.GetComponent<Renderer>().material;
        _cloud2Material = clouds2.GetComponent<Renderer>().material;

        MaterialUtil.AddMaterial(this, _cloud1Material);
        MaterialUtil.AddMaterial(this, _cloud2Material);
    }

    public override void Cleanup()
    {
        MaterialUtil.CleanupMaterials(this);
        Object.Destroy(_clouds);
        base.Cleanup();
    }

    public override void Update()
    {
        base.Update();
        if (_pacerSpeed != null)
        {
            // Using deltaTime as t closes a fraction of the gap each frame. For example, a pacer
            // value of 0.5 gives a target of 1 and a value of 1.0 gives a target of 2. At 60 fps
            // about 1/60 of the remaining gap is closed per frame. Mathf.Lerp clamps t to 1, so a
            // frame longer than one second jumps straight to the target.
            _speed = Mathf.Lerp(_speed, _pacerSpeed.value / 0.5f, Time.deltaTime);
        }

        _MoveClouds(_cloud1Material);
        _MoveClouds(_cloud2Material);
    }

    public void SetGameModel(GameModel gameModel)
    {
        // Only the first call binds the data model; later calls keep the existing one.
        if (_pacerSpeed == null)
        {
            _pacerSpeed = gameModel.GetDataModel<DataModelFloat>("PACER_SPEED");
        }
    }

    private void _MoveClouds(Material cloudMaterial)
    {
        // Each texture accumulates its own offset in the material, and only the y component
        // changes.
        Vector2 textureOffset = cloudMaterial.GetTextureOffset("_MainTex");
        textureOffset.y += Random.Range(_MIN_CLOUD_SPEED, _MAX_CLOUD_SPEED) * Time.deltaTime * _speed;
        cloudMaterial.SetTextureOffset("_MainTex", textureOffset);

        Vector2 masktextureOffset1 = cloudMaterial.GetTextureOffset("_Mask1Tex");
        masktextureOffset1.y += Random.Range(_MIN_MASK1_SPEED, _MAX_MASK1_SPEED) * Time.deltaTime * _speed;
        cloudMaterial.SetTextureOffset("_Mask1Tex", masktextureOffset1);

        Vector2 masktextureOffset2 = cloudMaterial.GetTextureOffset("_Mask2Tex");
        masktextureOffset2.y += Random.Range(_MIN_MASK2_SPEED, _MAX_MASK2_SPEED) * Time.deltaTime * _speed;
        cloudMaterial.SetTextureOffset("_Mask2Tex", masktextureOffset2);
    }
}
