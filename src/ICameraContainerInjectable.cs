/*
 * Injectable that receives the GameObject used as the camera container.
 */
using UnityEngine;

public interface ICameraContainerInjectable : IInjectable
{
	void SetCameraContainer(GameObject cameraContainer);
}
