using System;

/// <summary>
/// What a game mode model needs of its factory: the mode it creates, the preInit hook fired
/// before the new mode's Init, and the mode's ambient and music audio.
/// </summary>
public interface IGameModeFactory
{
	event Action<AbstractGameMode> preInit;

	string[] ambientAudio { get; }

	MusicStruct[] musicAudio { get; }

	AbstractGameMode CreateGameMode();
}
