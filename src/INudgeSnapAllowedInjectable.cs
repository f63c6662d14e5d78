/// <summary>
/// Injectable that receives a flag saying whether nudge snapping is allowed.
/// </summary>
public interface INudgeSnapAllowedInjectable : IInjectable 
{
	void SetNudgeSnapAllowed(bool nudgeSnapAllowed);
}
