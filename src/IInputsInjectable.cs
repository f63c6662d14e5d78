/// <summary>
/// Receives inputs as a string array through a single setter.
/// </summary>
public interface IInputsInjectable
{
	void SetInputs(string[] inputs);
}
