/// <summary>
/// Passes an injector to effects and objects. A compound effect either takes the injector itself or
/// has it applied recursively to each sub-effect. Any IInjectable effect or object is then injected
/// directly.
/// </summary>
public class InjectionUtil
{
	public static void InjectEffect(IInjector injector, AbstractEffect effect)
	{
		if (effect is AbstractCompoundEffect)
		{
			if ((effect as AbstractCompoundEffect).handleInjection)
			{
				(effect as AbstractCompoundEffect).AddInjector(injector);
			}
			else
			{
				foreach (AbstractEffect subEffect in (effect as AbstractCompoundEffect).effects)
				{
					InjectEffect(injector, subEffect);
				}
			}
		}

		if (effect is IInjectable)
		{
			injector.Inject(effect as IInjectable);
		}
	}

	public static void Inject(IInjector injector, object obj)
	{
		if (obj is IInjectable)
		{
			injector.Inject(obj as IInjectable);
		}
	}
}
