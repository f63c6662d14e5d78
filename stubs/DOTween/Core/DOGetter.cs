// Stand-in for DOTween (DG.Tweening.Core): the getter and setter delegates of DOTween.To; not the real library.
namespace DG.Tweening.Core
{
	/// <summary>Reads the tweened value.</summary>
	public delegate T DOGetter<out T>();

	/// <summary>Writes the tweened value.</summary>
	public delegate void DOSetter<in T>(T pNewValue);
}
