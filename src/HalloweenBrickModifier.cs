/*
 * Gives a brick a Halloween look. Apply grabs the brick's main material and, after a one second
 * delay, tweens a black-and-white shader value from its current value to 1 over one second. Once
 * the brick is placed, front-edge decorations are added if the brick has a decoration container
 * and no undo modifier. When the decorations' own entry animations finish, each one starts an
 * endless idle loop of random squash or wiggle animations. Graphic changes refetch the material
 * and show or hide the decorations. Cleanup unhooks the events and passes the modifier's tweens to
 * DoTweenUtil.CleanupTweens.
 */
using DG.Tweening;
using UnityEngine;

public class HalloweenBrickModifier : AbstractBrickModifier, INetworkBrickModifier
{
	private const float _DECORATION_CHANCE = 0.4f;
	private const int _MAX_DECORATION_COUNT = 2;

	private const float _DECORATION_MIN_DELAY = 0f;
	private const float _DECORATION_MAX_DELAY = 0.3f;

	private const float _DECORATION_TWEEN_MIN_DELAY = 5f;
	private const float _DECORATION_TWEEN_MAX_DELAY = 15f;
	private const float _DECORATION_TWEEN_SCALE = 0.8f;

	private const float _BLACK_WHITE_EFFECT = 1f;

	private EdgeDecorationModifier _frontModifier;
	/// <summary>
	/// Setting this property goes through _SetBlackWhiteEffect, so every tween step also reaches
	/// the shader.
	/// </summary>
	private float _blackWhiteEffect
	{
		get { return this.__blackWhiteEffect; }
		set { this._SetBlackWhiteEffect(value); }
	}
	private Material _material;

	private float __blackWhiteEffect;

	public HalloweenBrickModifier()
		:base()
	{

	}

	public override void Cleanup()
	{
		if(this._brick != null)
		{
			this._brick.updateGraphic -= this._HandleBrickGraphicUpdated;
			this._brick.placed -= this._HandlePlaced;
		}

		if(this._frontModifier != null)
		{
			this._frontModifier.decorationAnimationsCompleted -= this._HandleDecorationAnimationsCompleted;
		}

		DoTweenUtil.CleanupTweens(this);

		base.Cleanup();
	}

	public override void Apply()
	{
		this._UpdateMaterial();

		this._brick.updateGraphic += this._HandleBrickGraphicUpdated;
		this._brick.placed += this._HandlePlaced;

		//Do black and white effect
		DoTweenUtil.AddTween(this, 
			DOTween.To(() => this._blackWhiteEffect, x => { this._blackWhiteEffect = x; }, HalloweenBrickModifier._BLACK_WHITE_EFFECT, 1f)
			.SetEase(Ease.InCubic)
			.SetDelay(1f)
		);

		this._OnComplete();
	}

	public override AbstractBrickModifier Clone()
	{
		// Returns a fresh instance, so no material, decorations or tween state is carried over.
		return new HalloweenBrickModifier();
	}

	private void _AddDecorations()
	{
		if(!this._brick.HasModifier<UndoBrickModifier>() && Singleton<ResourceManager>.instance.ResourceExists(this._brick.resourceId + "_FRONT_DECORATION_CONTAINER"))
		{
			var decorationIDs = new System.Collections.Generic.List<string>();
			// Decoration IDs run from HALLOWEEN_DECORATION_0 to HALLOWEEN_DECORATION_3.
			for(int i = 0; i < 4; i++)
			{
				decorationIDs.Add("HALLOWEEN_DECORATION_" + i);
			}

			this._frontModifier = new EdgeDecorationModifier(decorationIDs, null, HalloweenBrickModifier._DECORATION_MIN_DELAY, HalloweenBrickModifier._DECORATION_MAX_DELAY, 0f, HalloweenBrickModifier._DECORATION_CHANCE, null, "_FRONT_DECORATION_CONTAINER", true, 15, HalloweenBrickModifier._MAX_DECORATION_COUNT);
			this._frontModifier.usedForBrickPack = true;
			this._frontModifier.decorationAnimationsCompleted += this._HandleDecorationAnimationsCompleted;
			this._brick.ApplyModifier(this._frontModifier);
		}
	}

	private void _AnimateDecoration(GameObject decoration)
	{
		// On completion the same decoration is scheduled again, so each decoration keeps animating
		// one loop after another.
		var sequence = DOTween.Sequence().OnComplete(() => 
		{ 
			this._HandleDecorationAnimationCompleted(decoration); 
		});

		// The wait before each animation is 5 s plus a random 0 to 10 s, for example 5 + 4.2 = 9.2
		// s.
		float delay = HalloweenBrickModifier._DECORATION_TWEEN_MIN_DELAY + UnityEngine.Random.Range(0f, HalloweenBrickModifier._DECORATION_TWEEN_MAX_DELAY - HalloweenBrickModifier._DECORATION_TWEEN_MIN_DELAY);
		sequence.PrependInterval(delay);
		if(UnityEngine.Random.Range(0, 2) == 0)
		{
			//Scale
			float startScaleX = decoration.transform.localScale.x;
			float startScaleY = decoration.transform.localScale.y;

			var scaleXSequence = DOTween.Sequence();
			scaleXSequence.Append(decoration.transform.DOScaleX(HalloweenBrickModifier._DECORATION_TWEEN_SCALE * startScaleX, 0.1f).SetEase(Ease.Linear));
			scaleXSequence.Append(decoration.transform.DOScaleX(startScaleX, 1f).SetEase(Ease.OutElastic));

			var scaleYSequence = DOTween.Sequence();
			scaleYSequence.Append(decoration.transform.DOScaleY(HalloweenBrickModifier._DECORATION_TWEEN_SCALE * startScaleY, 0.1f).SetEase(Ease.Linear));
			scaleYSequence.Append(decoration.transform.DOScaleY(startScaleY, 1f).SetEase(Ease.OutElastic));

			if(UnityEngine.Random.Range(0, 2) == 0)
			{
				sequence.Append(scaleXSequence);
				// The second axis starts 0.1 s after the first, as the first reaches 0.8 of its
				// scale, which gives a squash followed by an elastic rebound.
				sequence.Insert(delay + 0.1f, scaleYSequence);
			}
			else
			{
				sequence.Append(scaleYSequence);
				sequence.Insert(delay + 0.1f, scaleXSequence);
			}
		}
		else
		{
			//Rotation
			int dir = UnityEngine.Random.Range(0, 2) == 0 ? -1 : 1;

			// The second turn undoes the first, for example +25 then -25 degrees, so the
			// decoration ends at its starting angle.
			sequence.Append(decoration.transform.DORotate(new Vector3(0f, 0f, dir * 25), 0.926f, RotateMode.LocalAxisAdd).SetEase(Ease.InBack));
			sequence.Append(decoration.transform.DORotate(new Vector3(0f, 0f, dir * -25), 0.45f, RotateMode.LocalAxisAdd).SetEase(Ease.OutElastic));
		}

		DoTweenUtil.AddTween(this, sequence);
	}

	private void _UpdateMaterial()
	{
		this._material = this._brick.GetMainGraphicMaterial();
	}

	private void _HandlePlaced(Brick brick)
	{
		this._AddDecorations();
	}

	private void _HandleBrickGraphicUpdated(Brick brick, string graphicResourceName)
	{
		if(this._frontModifier != null)
		{
			// Decorations are shown only while the graphic's name contains _HALLOWEEN_PACK.
			if(graphicResourceName.IndexOf("_HALLOWEEN_PACK") == -1)
			{
				this._frontModifier.Hide();
			}
			else
			{
				this._frontModifier.Show();
			}
		}

		// A new graphic can bring a new material, so it is fetched again for later effect updates.
		this._UpdateMaterial();
	}

	private void _HandleDecorationAnimationsCompleted()
	{
		// Unhooking here means the idle loops start only once.
		this._frontModifier.decorationAnimationsCompleted -= this._HandleDecorationAnimationsCompleted;
		var decorations = this._frontModifier.decorations;

		foreach(var decoration in decorations)
		{
			this._AnimateDecoration(decoration);
		}
	}

	private void _HandleDecorationAnimationCompleted(GameObject decoration)
	{
		this._AnimateDecoration(decoration);
	}

	private void _SetBlackWhiteEffect(float value)
	{
		this.__blackWhiteEffect = value;
		// Without a material, the value is only stored.
		if(this._material != null)
		{
			this._material.SetFloat("_BlackWhiteEffect", this.__blackWhiteEffect);
		}
	}

	private void bw(float x)
	{
		this._blackWhiteEffect = x;
	}
}
