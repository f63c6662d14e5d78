/// <summary>
/// Injectable that receives an IUser through its single SetUser method.
/// </summary>
public interface IUserInjectable : IInjectable
{
	void SetUser(IUser user);
}
