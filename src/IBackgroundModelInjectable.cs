/// <summary>
/// Receives the BackgroundsFactory instance through a single setter method.
/// </summary>
public interface IBackgroundModelInjectable
{
	void SetBackgroundFactory(BackgroundsFactory backgroundModel);
}
