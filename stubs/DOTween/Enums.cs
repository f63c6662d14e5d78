// Stand-in for DOTween (DG.Tweening): option enums and the callback type; not the real library.
namespace DG.Tweening
{
	/// <summary>A tween's callback (OnStart, OnUpdate, OnComplete, OnKill).</summary>
	public delegate void TweenCallback();

	/// <summary>Which engine step advances a tween; all run once per frame here.</summary>
	public enum UpdateType
	{
		Normal,
		Late,
		Fixed,
	}

	/// <summary>Fast turns the short way to the end angles; LocalAxisAdd adds the angles to the local rotation.</summary>
	public enum RotateMode
	{
		Fast,
		LocalAxisAdd,
	}

	/// <summary>Straight segments or a smooth curve through the path points.</summary>
	public enum PathType
	{
		Linear,
		CatmullRom,
	}

	/// <summary>The path is followed in all three axes.</summary>
	public enum PathMode
	{
		Full3D,
	}
}
