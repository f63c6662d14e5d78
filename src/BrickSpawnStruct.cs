using UnityEngine;

/// <summary>
/// Pairs a brick's resource id with the prefab used to spawn it.
/// </summary>
public struct BrickSpawnStruct
{
    public string resourceId;
    public GameObject prefab;

    public BrickSpawnStruct(string resourceIdIn, GameObject prefabIn)
    {
        resourceId = resourceIdIn;
        prefab = prefabIn;
    }
}
