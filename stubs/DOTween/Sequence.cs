// Stand-in for DOTween (DG.Tweening): a timeline of tweens; not the real library.
using System.Collections.Generic;

namespace DG.Tweening
{
	/// <summary>Plays the tweens put on it at their places on its timeline; they no longer run by themselves.</summary>
	public class Sequence : Tween
	{
		readonly List<KeyValuePair<float, Tween>> _children = new List<KeyValuePair<float, Tween>>();

		internal Sequence()
		{
			DOTween._Add(this);
		}

		/// <summary>Puts the tween at the current end of the sequence.</summary>
		public Sequence Append(Tween tween)
		{
			return Insert(_duration, tween);
		}

		/// <summary>Puts the tween at the given time of the sequence (its own delay counts from there).</summary>
		public Sequence Insert(float atPosition, Tween tween)
		{
			tween._nested = true;
			DOTween._Remove(tween);
			int index = _children.Count;
			while (index > 0 && _children[index - 1].Key > atPosition)
				index--;
			_children.Insert(index, new KeyValuePair<float, Tween>(atPosition, tween));
			if (atPosition + tween._fullDuration > _duration)
				_duration = atPosition + tween._fullDuration;
			return this;
		}

		/// <summary>Adds an empty interval at the start, moving everything already on it later.</summary>
		public Sequence PrependInterval(float interval)
		{
			for (int i = 0; i < _children.Count; i++)
				_children[i] = new KeyValuePair<float, Tween>(_children[i].Key + interval, _children[i].Value);
			_duration += interval;
			return this;
		}

		internal override void _Begin()
		{
		}

		internal override void _Apply(float elapsed)
		{
			bool atEnd = elapsed >= _duration;
			foreach (var child in _children.ToArray())
			{
				Tween tween = child.Value;
				if (!tween.IsActive() || elapsed < child.Key)
					continue;
				if (tween._TargetDestroyed())
				{
					tween._KillNow();
					continue;
				}
				tween._Goto(atEnd ? tween._fullDuration : elapsed - child.Key);
				if (!IsActive())
					return;
			}
		}

		internal override void _OnKilled()
		{
			foreach (var child in _children.ToArray())
				child.Value._KillNow();
		}
	}
}
