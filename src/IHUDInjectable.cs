/// <summary>
/// Injectable that receives an AbstractHUD instance through its SetHud method.
/// </summary>
public interface IHUDInjectable : IInjectable {
	
	void SetHud(AbstractHUD hud);
}
