/// <summary>
/// Receives an EffectPipe through a single setter, without extending IInjectable.
/// </summary>
public interface IEffectPipeInjectable
{
	void SetEffectPipe(EffectPipe effectPipe);
}
