using UnityEngine;

/// <summary>
/// Runs material over the image of the camera it sits on, as a post effect.
/// </summary>
public class PostProcessMonoBehaviour : MonoBehaviour
{
	public Material material;
}
