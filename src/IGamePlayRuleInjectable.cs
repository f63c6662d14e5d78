/// <summary>
/// Injectable that receives an AbstractGamePlayRule through its single setter method.
/// </summary>
public interface IGamePlayRuleInjectable : IInjectable
{
	void SetGamePlayRule(AbstractGamePlayRule gamePlayRule);
}	
