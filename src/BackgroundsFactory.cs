using System;

/// <summary>
/// Builds one background of each given type, in the given order, for a camera; each type has a
/// (ZoomableCamera) constructor.
/// </summary>
public class BackgroundsFactory
{
	private Type[] _backgroundTypes;

	public BackgroundsFactory(params Type[] backgroundTypes)
	{
		_backgroundTypes = backgroundTypes;
	}

	public AbstractBackground[] CreateBackgrounds(ZoomableCamera zoomableCamera, DataModelFloat cameraOffsetModel = null)
	{
		AbstractBackground[] backgrounds = new AbstractBackground[_backgroundTypes.Length];
		for (int i = 0; i < _backgroundTypes.Length; i++)
		{
			backgrounds[i] = (AbstractBackground)Activator.CreateInstance(_backgroundTypes[i], zoomableCamera);
			if (cameraOffsetModel != null)
			{
				backgrounds[i].cameraOffsetModel = cameraOffsetModel;
			}
		}
		return backgrounds;
	}
}
