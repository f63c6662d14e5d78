/*
 * Creates a left and a right background island, adds each to the layer and wraps each in a
 * BobbingIsland. ChangeColour passes one color to both wrappers. Cleanup runs the base layer
 * cleanup first, then each wrapper's own cleanup.
 */
using System.Collections.Generic;
using UnityEngine;

public class SurvivalBackgroundIslandsLayer : BackgroundLayer
{
    /// <summary>
    /// Holds exactly the two wrappers created in the constructor, left then right.
    /// </summary>
    private List<BobbingIsland> _bobbingIslands = new List<BobbingIsland>();

    public SurvivalBackgroundIslandsLayer(Camera camera, string sortingLayer, float parallaxMultiplier) : base(sortingLayer, parallaxMultiplier)
    {
        GameObject leftBackgroundIsland = Singleton<ResourceManager>.instance.InstantiateByName("LWS_ISLAND_BACKGROUND_LEFT", Vector3.zero);
        AddGameObject(leftBackgroundIsland);
        _bobbingIslands.Add(new BobbingIsland(leftBackgroundIsland));

        GameObject rightBackgroundIsland = Singleton<ResourceManager>.instance.InstantiateByName("LWS_ISLAND_BACKGROUND_RIGHT", Vector3.zero);
        AddGameObject(rightBackgroundIsland);
        _bobbingIslands.Add(new BobbingIsland(rightBackgroundIsland));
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
