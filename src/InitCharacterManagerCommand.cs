/*
 * Registers the base characters with CharacterManager by numeric id.
 */
using UnityEngine;

public class InitCharacterManagerCommand : AbstractCommand
{
	public InitCharacterManagerCommand() : base(null, null)
	{
	}

	public override void Execute()
	{
		// Register all characters
		Singleton<CharacterManager>.instance.AddCharacter(0);
		// Ids here run 0 to 3; InitDLCCommand maps ids 4 to 13 to DLC packs.
		Singleton<CharacterManager>.instance.AddCharacter(1);
		Singleton<CharacterManager>.instance.AddCharacter(2);
		Singleton<CharacterManager>.instance.AddCharacter(3);

		this._CommandDone(Info.SUCCESS, null);
	}
}
