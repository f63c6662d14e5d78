/*
 * Three one-shot effects that each start background animations, then complete and finish in the
 * same call without waiting for the animations to end. None of them overrides Clone, so cloning
 * one throws the base exception.
 */
using System.Collections.Generic;
using UnityEngine;


public class EclipseEffect : AbstractEffect {
	private List<IAnimatedBackground> _backgrounds;
	/// <summary>
	/// Separate from the base instant flag, which stays false; this value is only passed to
	/// AnimateIn.
	/// </summary>
	private bool _instant;

	public EclipseEffect(List<IAnimatedBackground> backgrounds , bool instant = false) {
		_backgrounds = backgrounds;
		_instant = instant;
	}

	protected override void _Start() {
		foreach(IAnimatedBackground background in _backgrounds) {
			background.AnimateIn(_instant);
		}

		_CompleteAndFinish();
	}
}

public class MoveFinishInEffect : AbstractEffect {
	private FinishLineSingleBackground _finishBackground;

	public MoveFinishInEffect(FinishLineSingleBackground finishBackground) {
		_finishBackground = finishBackground;
	}

	protected override void _Start() {
		_finishBackground.AnimateIn();
		
		_CompleteAndFinish();
	}
}

public class MoveHeightLineInEffect : AbstractEffect {
	private DesertLaserBackground _laserBackground;

	public MoveHeightLineInEffect(DesertLaserBackground laserBackground) {
		_laserBackground = laserBackground;
	}

	protected override void _Start() {
		_laserBackground.AnimateIn();
		
		_CompleteAndFinish();
	}
}
