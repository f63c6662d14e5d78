/*
 * Game message ids start at 100, with a lookup that names them for logs and falls back to the
 * Unity base names first.
 */
using System;

using UnityEngine;
using UnityEngine.Networking;

// Message types are (unfortunately) uniquely numbered for all networked objects - we reserve this range
public class WBMsgType : MsgType
{
	/// <summary>
	/// Each label's index is its id minus _OFFSET, so order must match the constants; for example,
	/// CastSpell (104) is index 4.
	/// </summary>
	static string[] msgLabels = new string[]{
		"State",
		"GameState",
		"GameEnd",
		"GameWon",
		"CastSpell",
		"DataModelInt",
		"DataModelString",
		"DataModelFloat",
		"DataModelBool",
		"GameMode",
		"Transform",
		"GameStateAtTime",
		"GameModeSetup",
		"Scale",
		"BaskGameState",
		"AudioEffect",
		"Time",
		"GameReady",
		"ControllableWizard"
	};
	
	/// <summary>
	/// Ids are consecutive from _OFFSET, so a new type needs a constant and a label at the same
	/// position.
	/// </summary>
	public const short State = 100;
	public const short GameState = 101;
	public const short GameEnd = 102;
	public const short GameWon = 103;
	public const short CastSpell = 104;
	public const short DataModelInt = 105;
	public const short DataModelString = 106;
	public const short DataModelFloat = 107;
	public const short DataModelBool = 108;
	public const short GameMode = 109;
	public const short Transform = 110;
	public const short GameStateAtTime = 111;
	public const short GameModeSetup = 112;
	public const short Scale = 113;
	public const short BaskGameState = 114;
	public const short AudioEffect = 115;
	public const short Time = 116;
	public const short GameReady = 117;
	public const short ControllableWizard = 118;
	
	private const short _OFFSET = 100;
	
	public static new string MsgTypeToString (short value)
	{
		string ret = MsgType.MsgTypeToString (value);
		// Game labels are used only when the base class returns no name.
		if (ret == String.Empty)
		{
			// With 19 labels, values 100 through 118 pass and 99 or 119 stay empty.
			if (value < WBMsgType._OFFSET || value >= WBMsgType._OFFSET + WBMsgType.msgLabels.Length)
			{
				// Leave it up to MsgType.MsgTypeToString() to handle this
				ret = String.Empty;
			}
			else
			{
				ret = WBMsgType.msgLabels[value - WBMsgType._OFFSET];
				if (String.IsNullOrEmpty(ret))
				{
					// An empty label gives the bracketed number, for example "[105]".
					ret = "[" + value.ToString() + "]";
				}
			}
		}
		return ret;
	}
}
