/// <summary>
/// Injector that also accepts AbstractEffect instances added through AddEffect.
/// </summary>
public interface IEffectable : IInjector
{
	void AddEffect(AbstractEffect effect);
}
