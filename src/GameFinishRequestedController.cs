/// <summary>
/// A state controller that adds nothing to AbstractStateController.
/// </summary>
public class GameFinishRequestedController : AbstractStateController
{
    public GameFinishRequestedController()
    {

    }
}
