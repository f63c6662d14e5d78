/*
 * Effect that keeps a list of other AbstractEffects it depends on.
 */
using System.Collections.Generic;

public interface IDependentEffect
{
	List<AbstractEffect> dependeeEffects { get; }
	void AddDependeeEffect(AbstractEffect effect);
}
