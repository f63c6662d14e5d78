/*
 * Draws a tinted vertical sprite column that tracks the current brick. The column matches the
 * brick's width and spans from the camera's bottom, raised to at least minBottom, up to the
 * camera's top. Init must run before Update: it creates the sprite under the container and copies
 * the container's layer. It also tints the material and registers it with MaterialUtil so Cleanup
 * can release it. Update hides the guide while there is no brick with a game object.
 */
using System;
using UnityEngine;

public class BrickGuide : IUpdatable, ICleanup
{
	/// <summary>
	/// This flag only takes effect inside Update, and only while a brick with a game object is set.
	/// </summary>
	public bool visible;

	public float 			minBottom;
	/// <summary>
	/// Optional. When null, the column is not shifted vertically.
	/// </summary>
	public DataModelFloat 	cameraOffsetModel;

	private AbstractTowerCamera _towerCamera;
	private Brick    			_brick;
	private GameObject 			_guideObject;
	private Color				_colour;
	//--------------------------------------------------------------------------------
	public BrickGuide(Color colour)
	{
		_colour  = colour;
	}

	//--------------------------------------------------------------------------------
	public void Cleanup()
	{
		UnityEngine.Object.Destroy (_guideObject);
		MaterialUtil.CleanupMaterials (this);
	}
	//--------------------------------------------------------------------------------
	public void Init(GameObject guideContainer, AbstractTowerCamera towerCamera)
	{
		_towerCamera = towerCamera;

		visible = true;

		_guideObject = Singleton<ResourceManager>.instance.InstantiateByName ("BRICK_GUIDE", Vector3.zero, guideContainer);
		_guideObject.name = "BrickGuide";
		WBTools.SetLayerRecursively(_guideObject, guideContainer.layer, WBTools.LayerType.ANY);

		Material material = _guideObject.GetComponent<SpriteRenderer> ().material;
		MaterialUtil.AddMaterial (this, material);
		material.SetColor("_TintColor", _colour);

		Update();		
	}

	//--------------------------------------------------------------------------------
	public void SetBrick(Brick brick)
	{
		_brick = brick;
	}

	//--------------------------------------------------------------------------------
	public void Update()
	{
		if(_brick != null && _brick.hasGameObject)
		{
			// visible is applied every frame, so changing it shows or hides the guide on the next
			// Update.
			_guideObject.SetActive(visible);

			float offset = 0f;

			if(cameraOffsetModel != null)
			{
				offset = cameraOffsetModel.value;
			}

			// For example, with minBottom 0, camera bottom -2, top 10 and no offset, bottom is 0,
			// height 10 and centerY 5. A camera offset of 1 moves the center to 4.
			float bottom = Mathf.Max(minBottom, _towerCamera.bottom);
			float height = _towerCamera.top - bottom;
			float centerY = (bottom + height/2f) - offset;

			_guideObject.transform.position   = new Vector3(_brick.globalPosition.x, centerY, 0);
			_guideObject.transform.localScale = new Vector3(_brick.width, height, 1);
		}
		else
		{
			_guideObject.SetActive(false);
		}
	}

	//--------------------------------------------------------------------------------
}
