/*
 * Injectable that receives a Unity Camera through its single setter.
 */
using UnityEngine;

public interface ICameraInjectable : IInjectable
{
	void SetCamera(Camera camera);
}
