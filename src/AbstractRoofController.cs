/*
 * Gameplay controller for the roof phase. It turns off the gameplay rule and can hide the HUD
 * before the base Enable. It plays a looping drum roll when the roof spawns and stops it once the
 * roof is placed, and it exposes spawnRoof and roofFinish for subclasses to raise.
 */
using UnityEngine;

public class AbstractRoofController : AbstractGamePlayController
{
	public event System.Action<Brick> spawnRoof;
	public event System.Action<float[]> roofFinish;

    public bool hideHudOnFinish { get; private set; }

	protected AudioEffect _drumRollAudio;

	public AbstractRoofController(bool hideHudOnFinishIn = true, bool cleanupMusicVolumeIn = true):base( cleanupMusicVolumeIn ) 
	{
		_enableGamePlayRule = false;

		hideHudOnFinish = hideHudOnFinishIn;
	}

	public override  void Enable( string prevStateName, object data = null )
	{
		if ( _hud != null && hideHudOnFinish == true && Settings.debug.showHudAtEnd == false )
		{
			_hud.Hide(false);
		}
		
		base.Enable( prevStateName, data );
	}

	/// <summary>
	/// Stops the drum roll and drops the reference, so a second call does nothing.
	/// </summary>
	protected void _OnRoofPlaced()
	{
		if (_drumRollAudio != null)
		{
			_drumRollAudio.Stop();
			_drumRollAudio = null;
		}
	}
	
	protected void _OnRoofFinish( float[] towerValues )
	{
		if ( roofFinish != null )
		{
			roofFinish( towerValues );
		}
	}
    
    protected void _OnRoofSpawned(Brick brick)
    {
		_drumRollAudio = new LocalAudioEffect("SFX_DRUM_ROLL", 1, 0, 1, true, false, true);
		_drumRollAudio.Start();

        if (spawnRoof != null)
        {
            spawnRoof(brick);
        }
    }
}
