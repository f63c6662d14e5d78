/*
 * Creates a left and a right foreground island, adds each to the layer and wraps each in a
 * BobbingIsland. ChangeColour passes one color to both wrappers. Cleanup runs the base layer
 * cleanup first, then each wrapper's own cleanup.
 */
using System.Collections.Generic;
using UnityEngine;

public class SurvivalForegroundIslandsLayer : BackgroundLayer
{
    /// <summary>
    /// Holds exactly the two wrappers created in the constructor, left then right.
    /// </summary>
    private List<BobbingIsland> _bobbingIslands = new List<BobbingIsland>();

    public SurvivalForegroundIslandsLayer(Camera camera, string sortingLayer, float parallaxMultiplier) : base(sortingLayer, parallaxMultiplier)
    {
        GameObject leftForegroundIsland = Singleton<ResourceManager>.instance.InstantiateByName("LWS_ISLAND_FOREGROUND_LEFT", Vector3.zero);
        AddGameObject(leftForegroundIsland);
        _bobbingIslands.Add(new BobbingIsland(leftForegroundIsland));

        GameObject rightForegroundIsland = Singleton<ResourceManager>.instance.InstantiateByName("LWS_ISLAND_FOREGROUND_RIGHT", Vector3.zero);
        AddGameObject(rightForegroundIsland);
        _bobbingIslands.Add(new BobbingIsland(rightForegroundIsland));
    }

    public override void Cleanup()
    {
        base.Cleanup();

        foreach(BobbingIsland island in _bobbingIslands)
        {
            island.Cleanup();
        }
    }

    public void ChangeColour(Color newColour)
    {
        foreach(BobbingIsland island in _bobbingIslands)
        {
            island.ChangeColour(newColour);
        }
    }
}
