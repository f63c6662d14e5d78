/*
 * Injectable that receives the GameObject used as the brick container.
 */
using UnityEngine;

public interface IBrickContainerInjectable : IInjectable
{
	void SetBrickContainer(GameObject brickContainer);
}
