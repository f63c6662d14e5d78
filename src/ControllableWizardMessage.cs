/*
 * Carries a 2D position, an action string and a controller id. The base MessageBase methods are
 * called first, then the four fields follow in declaration order. Serialize and Deserialize must
 * keep that order in step.
 */
using UnityEngine;
using UnityEngine.Networking;

public class ControllableWizardMessage : MessageBase
{
    public float xPos;
    public float yPos;
    public string action;
    public string controllerId;

    public ControllableWizardMessage() : base()
    {
    }

    public ControllableWizardMessage( float xPosIn, float yPosIn, string actionIn, string controllerIdIn )
    {
        xPos  = xPosIn;
        yPos  = yPosIn;
        action = actionIn;
        controllerId = controllerIdIn;
    }

    /// <summary>
    /// Reads two floats, then two strings, mirroring Serialize. Adding a field means adding it at
    /// the same position in both methods.
    /// </summary>
    public override void Deserialize( NetworkReader reader )
    {
        base.Deserialize( reader );

        xPos  = reader.ReadSingle();
        yPos  = reader.ReadSingle();
        action  = reader.ReadString();
        controllerId  = reader.ReadString();
    }

    public override void Serialize( NetworkWriter writer )
    {
        base.Serialize( writer );

        writer.Write( xPos );
        writer.Write( yPos );
        writer.Write( action );
        writer.Write( controllerId );
    }
}
