/*
 * Injectable that receives the GameObject serving as the game world container.
 */
using UnityEngine;

public interface IGameWorldInjectable : IInjectable
{
	void SetGameWorld(GameObject gameWorldContainer);
}
