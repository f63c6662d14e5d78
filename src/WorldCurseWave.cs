/*
 * Runs one curse wave. Start queues an intro sequence of effects around the first application of
 * every curse, and after that the wave curses each later brick spawn on the following Update. It
 * ends when its random timer expires or when a subclass sets _done, and Update then raises
 * complete. Effects are queued only when allowCurseEffects is true.
 */
using System;
using Random = System.Random;

public class WorldCurseWave : IUpdatable, ICleanup
{
	protected WorldCurse[] _curses;
	AbstractGameController _gameController;
	AbstractGamePlayController _gamePlayController;
	Random _random;
	AbstractEffect[] _initialEffects;
	Timer _timer;
	/// <summary>
	/// Set by a brick replacement so that the next spawnBrick event is skipped and that brick is
	/// not cursed.
	/// </summary>
	bool _ignoreNextBrickSpawn;
	bool _applyBrickEffectOnNextUpdate;
	int _timeMin;
	int _timeMax;
	bool _allowCurseEffects;
	protected bool _done;

	public WorldCurseWave (WorldCurse[] curses, int timeMinIn, int timeMaxIn)
	{
		_curses = curses;
		_timeMin = timeMinIn;
		_timeMax = timeMaxIn;

		_InitInitialEffects();

	}

	/// <summary>
	/// Raised on every Update while _done is set, so it repeats until the subscriber unsubscribes;
	/// the world curse spawner unsubscribes in its handler.
	/// </summary>
	public event Action<WorldCurseWave> complete = delegate {};

	void _InitInitialEffects ()
	{
		_initialEffects = new AbstractEffect[] {
			new PauseBrickControlEffect (),
			new GetCurrentBrickEffect (),
			new ApplyModifierEffect (new ShakeModifier ()),
			new MoveBrickToTopEffect (),
			new DelayEffect (1f,true),
			new RemoveModifierEffect<ShakeModifier>(),
			new ClearEffectPipeEffect()
		};
	}
		
	public void Cleanup ()
	{
		if(_gameController != null)
		{
			_gamePlayController.spawnBrick -= _HandleBrickSpawned;
			_gamePlayController.replaceBrick -= _HandleBrickReplaced;
		}
		_CleanupTimer ();
	}

	void _CleanupTimer()
	{
		if(_timer != null)
		{
			_timer.complete -= _HandleTimerCompleted;
			_timer = null;
		}
	}

	public virtual void Start (AbstractGameController gameController, AbstractGamePlayController gamePlayController, Random random, bool allowCurseEffects = true)
	{
		_done = false;
		_allowCurseEffects = allowCurseEffects;
		_gameController = gameController;
		_gamePlayController = gamePlayController;
		_random = random;

		_ApplyInitialEffects();

		_ApplyCurse (true);

		_ApplyInitialCleanupEffects();

		// A minimum of -1 disables the timer and leaves completion to a subclass. Otherwise the
		// duration runs from timeMin up to, but excluding, timeMax.
		if(_timeMin != -1)
		{
			_timer = new Timer(_random.Next(_timeMin, _timeMax), false);
			_timer.complete += _HandleTimerCompleted;
		}

		_gamePlayController.spawnBrick += _HandleBrickSpawned;
		_gamePlayController.replaceBrick += _HandleBrickReplaced;
	}

	public void Update ()
	{
		if(_timer != null)
		{
			_timer.Update();
		}
		// The curse is applied before the _done check, so a brick that spawns as the timer ends is
		// still cursed in that update.
		if(_applyBrickEffectOnNextUpdate)
		{
			_applyBrickEffectOnNextUpdate = false;
			_ApplyCurse();
		}
		if(_done)
		{
			_OnComplete ();
		}
	}

	public virtual WorldCurseWave Clone ()
	{
		WorldCurse[] curses = new WorldCurse[_curses.Length];
		// Only the array is copied, so the WorldCurse objects are shared, while the timer and
		// flags start fresh in the new wave.
		_curses.CopyTo (curses,0);
		return new WorldCurseWave (curses, _timeMin, _timeMax);
	}

	void _ApplyInitialEffects()
	{
		if(_allowCurseEffects == true)
		{
			foreach(AbstractEffect effect in _initialEffects)
			{
				// Cloning keeps the templates in _initialEffects reusable for later starts.
				AbstractEffect clonedEffect = effect.Clone();
				_gameController.AddSpellEffect(clonedEffect);
			}
		}
	}

	protected virtual void _ApplyCurse (bool firstCurse = false)
	{
		if(_allowCurseEffects == true)
		{
			foreach(WorldCurse curse in _curses)
			{
				// ensure a curse with multiple == false only happens once
				if(curse.allowMultiple || firstCurse)
				{
					curse.ApplyEffect(_gameController);
				}
			}
		}
	}

	void _ApplyInitialCleanupEffects ()
	{
		if(_allowCurseEffects == true)
		{
			_gameController.AddSpellEffect (new ResumeBrickControlEffect ());
		}
	}

	void _OnComplete ()
	{
		complete (this);
	}

	void _HandleTimerCompleted (Timer timer)
	{
		_CleanupTimer();
		_done = true;
	}

	protected virtual void _HandleBrickReplaced (Brick brick, bool forced)
	{
		_ignoreNextBrickSpawn = true;
	}

	protected virtual void _HandleBrickSpawned (Brick brick)
	{
		if (_ignoreNextBrickSpawn)
		{
			_ignoreNextBrickSpawn = false;
			return;
		}

		_applyBrickEffectOnNextUpdate = true;
	}
}
