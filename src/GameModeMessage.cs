/*
 * Carries game setup choices: four identifier strings and an integer random seed. They are written
 * and read in one fixed order after the base MessageBase data.
 */
using UnityEngine;
using UnityEngine.Networking;

public class GameModeMessage : MessageBase
{
    public string gameModeId;
    public string selectedWorld;
    public string selectedType;
    public string gameTypeFlowId;
    /// <summary>
    /// Written last as a 4-byte int.
    /// </summary>
    public int randomSeed;

    public GameModeMessage() : base()
    {
    }

    public GameModeMessage(
        string gameModeIdIn,
        string selectedWorldIn,
        string selectedTypeIn,
        string gameTypeFlowIdIn,
        int randomSeedIn
        )
    {
        gameModeId = gameModeIdIn;
        selectedWorld = selectedWorldIn;
        selectedType = selectedTypeIn;
        gameTypeFlowId = gameTypeFlowIdIn;
        randomSeed = randomSeedIn;
    }

    /// <summary>
    /// The four strings share a type, so reading them in a different order from Serialize would
    /// silently swap their values instead of failing. Keep both methods in exact step.
    /// </summary>
    public override void Deserialize( NetworkReader reader )
    {
        base.Deserialize( reader );

        gameModeId = reader.ReadString();
        selectedWorld = reader.ReadString();
        selectedType = reader.ReadString();
        gameTypeFlowId = reader.ReadString();
        randomSeed = reader.ReadInt32();
    }

    public override void Serialize( NetworkWriter writer )
    {
        base.Serialize( writer );

        writer.Write( gameModeId );
        writer.Write( selectedWorld );
        writer.Write( selectedType );
        writer.Write( gameTypeFlowId );
        writer.Write( randomSeed );
    }
}
