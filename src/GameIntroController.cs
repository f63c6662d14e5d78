/// <summary>
/// A state controller that adds nothing to AbstractStateController.
/// </summary>
public class GameIntroController : AbstractStateController
{
	public GameIntroController()
	{

	}
}
