/*
 * Gives the popup-showing base class an explanation popup built from an explanation id and the
 * game controllers, or null when explanations are turned off globally.
 */
using System.Collections.Generic;

public class ShowExplanationEffect : AbstractShowPopupEffect
{
	private string _explanationId;
	private List<AbstractGameController> _gameControllers;

	public ShowExplanationEffect(string explanationId, List<AbstractGameController> gameControllers)
	{
		_explanationId = explanationId;
		_gameControllers = gameControllers;
	}

	public override AbstractEffect Clone()
	{
		return new ShowExplanationEffect(_explanationId, _gameControllers);
	}

	protected override BasePopup _CreatePopup()
	{
		if (ExplanationManager.instance.explanationsEnabled)
		{
			return new ExplanationPopup(_explanationId, _gameControllers);
		}
		else
		{
			return null;
		}
	}
}
