/// <summary>
/// The curse waves of the survival leaderboard ("shared agony"): every player of a game meets the
/// same waves, harder level by level.
/// </summary>
public class SharedAgonyLeaderboardHelper
{
	private const int _WAVE_TIME_MIN = 10;
	private const int _WAVE_TIME_MAX = 16;
	private const int _PAUSE_TIME_MIN = 12;
	private const int _PAUSE_TIME_MAX = 20;

	public static AbstractWorldCurseSpawnerFactory CreateSharedAgony()
	{
		WorldCurseWaveDifficultyLevel[] levels = {
			new WorldCurseWaveDifficultyLevel(new WorldCurseWave[] {
				_Wave(_Curse(new IceBrickModifier())),
				_Wave(_Curse(new FastBrickModifier()))
			}),
			new WorldCurseWaveDifficultyLevel(new WorldCurseWave[] {
				_Wave(_Curse(new LargeBrickModifier())),
				_Wave(_Curse(new NoRotateBrickModifier())),
				_Wave(_Curse(new AutoRotateBrickModifier()))
			}),
			new WorldCurseWaveDifficultyLevel(new WorldCurseWave[] {
				_Wave(_Curse(new IceBrickModifier()), _Curse(new FastBrickModifier())),
				_Wave(_Curse(new LargeBrickModifier()), _Curse(new AutoRotateBrickModifier()))
			})
		};
		return new WorldCurseSpawnerFactory(levels, _PAUSE_TIME_MIN, _PAUSE_TIME_MAX);
	}

	private static WorldCurseWave _Wave(params WorldCurse[] curses)
	{
		return new WorldCurseWave(curses, _WAVE_TIME_MIN, _WAVE_TIME_MAX);
	}

	/// <summary>
	/// A curse on each falling brick of the wave.
	/// </summary>
	private static WorldCurse _Curse(AbstractBrickModifier modifier)
	{
		return new WorldCurse(new AbstractEffect[] {
			new GetCurrentBrickEffect(),
			new ApplyModifierEffect(modifier, false)
		});
	}
}
