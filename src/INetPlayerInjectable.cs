/// <summary>
/// Receives a NetPlayer through a single setter, without extending IInjectable.
/// </summary>
public interface INetPlayerInjectable
{
	void SetNetPlayer(NetPlayer netPlayer);
	
}
