/// <summary>
/// Injectable that receives the EffectRunner through its single setter method.
/// </summary>
public interface IEffectRunnerInjectable : IInjectable 
{
	void SetEffectRunner(EffectRunner effectRunner);
}
