/*
 * Base for Steam matchmaking commands that adds two ways to fail on top of the subclass's own
 * logic. Execute registers a Steam server connect failure callback and records the start time,
 * then hands off to the subclass's _Execute. Update checks a timeout each frame, and Cleanup
 * unregisters the callback.
 */
using System;
using UnityEngine;
using Steamworks;

public abstract class AbstractSteamMatchingCommand : AbstractCommand, IUpdatable
{
    private const float _DEFAULT_COMMAND_TIMEOUT = 30f;

    private Callback<SteamServerConnectFailure_t> _steamServerConnectFailureCallback;

    /// <summary>
    /// Stays at Infinity until Execute runs, so Update never times out a command that has not
    /// started.
    /// </summary>
    private float _commandStart = Mathf.Infinity;
    protected float _commandTimeout = _DEFAULT_COMMAND_TIMEOUT;

    public AbstractSteamMatchingCommand(Action<object> resultCallbackIn = null, Action<object> errorCallbackIn = null) : base(resultCallbackIn, errorCallbackIn)
    {
    }

    public override void Cleanup()
    {
        if (_steamServerConnectFailureCallback != null)
        {
            _steamServerConnectFailureCallback.Unregister();
        }

        base.Cleanup();
    }

    public void Update()
    {
        // With the default 30 second timeout, a command started at Time.time 10 fails on the first
        // Update after 40.
        if (Time.time > _commandStart + _commandTimeout)
        {
            Debug.LogError(this.ToString() + " timed out after " + _commandTimeout + " seconds.");
            _CommandDone(FAILED);
        }
    }
        
    /// <summary>
    /// Sealed so that every subclass gets the failure callback and the start time before its own
    /// _Execute runs.
    /// </summary>
    sealed public override void Execute()
    {
        _steamServerConnectFailureCallback = Callback<SteamServerConnectFailure_t>.Create(_HandleSteamServerConnectFailure);

        _commandStart = Time.time;
        _Execute();
    }

    protected abstract void _Execute();

    private void _HandleSteamServerConnectFailure(SteamServerConnectFailure_t steamServerConnectFailure)
    {
        Debug.LogError(this + " failed because of SteamServerConnectFailure: " + steamServerConnectFailure.m_eResult);
        _CommandDone(FAILED);
    }
}
