// Stand-in for the engine's immediate-mode GUI (GUI, GUIStyle, GUISkin, TextAnchor) and WWW.
// Not the real engine: nothing is drawn, and WWW keeps its request and sends nothing.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	/// <summary>Text style (kept).</summary>
	public class GUIStyle
	{
		public GUIStyle() { }
		public string name { get; set; } = "";
		public TextAnchor alignment { get; set; }
		public bool wordWrap { get; set; }
		public int fontSize { get; set; }
		public GUIStyleState normal { get; set; } = new GUIStyleState();
	}

	/// <summary>Look of a style in one state (kept).</summary>
	public class GUIStyleState
	{
		public Color textColor { get; set; }
	}

	/// <summary>A set of named styles.</summary>
	public class GUISkin : ScriptableObject
	{
		readonly Dictionary<string, GUIStyle> _styles = new Dictionary<string, GUIStyle>();
		public GUIStyle GetStyle(string styleName)
		{
			if (!_styles.TryGetValue(styleName, out var s)) _styles[styleName] = s = new GUIStyle { name = styleName };
			return s;
		}
	}

	/// <summary>Immediate-mode drawing: nothing is drawn.</summary>
	public static class GUI
	{
		public static GUISkin skin { get; set; } = new GUISkin();
		public static void Label(Rect position, string text, GUIStyle style) { }
	}

	/// <summary>A web request: kept, never sent (no network here), so it never finishes.</summary>
	public class WWW
	{
		public string url { get; private set; }
		public byte[] postData { get; private set; }
		public WWW(string url) { this.url = url; }
		public WWW(string url, byte[] postData) { this.url = url; this.postData = postData; }
	}
}
