/*
 * Carries a named sound effect with its volume, delay and pitch. The fields go on the wire as one
 * string followed by three floats in declaration order. Deserialize must read them back in that
 * same order.
 */
using UnityEngine;
using UnityEngine.Networking;

public class AudioEffectMessage : MessageBase 
{
    public string audioName;
    public float volume;
    public float delay;
    public float pitch;

    /// <summary>
    /// The parameterless constructor is needed so the receiving side can create an empty instance
    /// before filling it through Deserialize.
    /// </summary>
    public AudioEffectMessage(){}
    public AudioEffectMessage( string audioNameIn,  float volumeIn, float delayIn, float pitchIn  )
    {
        audioName   = audioNameIn  ;
        volume      = volumeIn     ;
        delay       = delayIn      ;
        pitch       = pitchIn      ;
    }

    public override void Deserialize( NetworkReader reader )
    {
        audioName   = reader.ReadString();
        volume      = reader.ReadSingle();
        delay       = reader.ReadSingle();
        pitch       = reader.ReadSingle();
    }

    public override void Serialize( NetworkWriter writer )
    {
        writer.Write( audioName );
        writer.Write( volume    );
        writer.Write( delay     );
        writer.Write( pitch     );
    }
}
