/*
 * Injector that raises a trigger event carrying a string to listeners.
 */
using System;

public interface ITrigger : IInjector
{
	event Action<string> trigger;
}
