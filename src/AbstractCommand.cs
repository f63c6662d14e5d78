using System;

/// <summary>
/// Base of the commands: Execute does the work and ends with _CommandDone, which raises
/// resultCallback on SUCCESS and errorCallback on FAILED.
/// </summary>
public abstract class AbstractCommand : ICommand
{
	/// <summary>
	/// Outcome a command reports; commands name it SUCCESS/FAILED or Info.SUCCESS.
	/// </summary>
	public enum Info
	{
		SUCCESS,
		FAILED
	}

	protected const Info SUCCESS = Info.SUCCESS;
	protected const Info FAILED = Info.FAILED;

	public event Action<object> resultCallback;
	public event Action<object> errorCallback;

	public AbstractCommand()
	{
	}

	public AbstractCommand(Action<object> result, Action<object> error)
	{
		if (result != null)
		{
			resultCallback += result;
		}
		if (error != null)
		{
			errorCallback += error;
		}
	}

	public abstract void Execute();

	public virtual void Cleanup()
	{
	}

	public void ClearCallbacks()
	{
		resultCallback = null;
		errorCallback = null;
	}

	/// <summary>
	/// Reports the outcome, with data handed to the listeners.
	/// </summary>
	protected void _CommandDone(Info status, object data = null)
	{
		Action<object> callback = status == Info.SUCCESS ? resultCallback : errorCallback;
		if (callback != null)
		{
			callback(data);
		}
	}
}
