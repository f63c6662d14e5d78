/// <summary>
/// Injectable that receives an array of Scenery objects through SetScenery.
/// </summary>
public interface ISceneryInjectable : IInjectable
{
	void SetScenery(Scenery[] scenery);
}
