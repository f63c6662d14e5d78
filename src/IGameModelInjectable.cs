using UnityEngine;

/// <summary>
/// Inject into view components with a reference to the game model.
/// </summary>
public interface IGameModelInjectable
{
	/// <summary>
	/// Does not extend IInjectable, so IInjector.Inject cannot take it directly.
	/// </summary>
	void SetGameModel(GameModel gameModel);
}
