// Stand-in for TextMeshPro (namespace TMPro); not the real library. Values are kept, nothing is drawn.
using UnityEngine;

namespace TMPro
{
	/// <summary>What both text components share: the text, its size, colour, font and font material.</summary>
	public abstract class TMP_Text : MonoBehaviour
	{
		Material _fontMaterial;

		public string text { get; set; }
		public float fontSize { get; set; } = 36f;
		public Color color { get; set; } = Color.white;
		public TMP_FontAsset font { get; set; }

		/// <summary>The material the text is drawn with.</summary>
		public Material fontSharedMaterial
		{
			get { return _fontMaterial; }
			set { _fontMaterial = value; }
		}

		/// <summary>The same material as fontSharedMaterial (nothing is drawn, so no copy is made).</summary>
		public Material fontMaterial
		{
			get { return _fontMaterial; }
			set { _fontMaterial = value; }
		}
	}

	/// <summary>Text on a UI canvas.</summary>
	public class TextMeshProUGUI : TMP_Text
	{
	}

	/// <summary>Text in the world.</summary>
	public class TextMeshPro : TMP_Text
	{
	}

	/// <summary>A font; a placeholder asset, as loaded through Resources.</summary>
	public class TMP_FontAsset : ScriptableObject
	{
	}
}
