using UnityEngine;

/// <summary>
/// Runs the object's particles on unscaled time, so they play on while the game is paused.
/// </summary>
public class UnscaledTimeParticle : MonoBehaviour
{
    private void Awake()
    {
        var main = GetComponent<ParticleSystem>().main;
        main.useUnscaledTime = true;
    }
}
