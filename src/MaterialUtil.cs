/*
 * Tracks materials per owner object in a static dictionary so an owner can destroy every material
 * it registered in one call; CleanupMaterials destroys the listed materials and drops the owner's
 * entry.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MaterialUtil 
{
    private static Dictionary<object, List<Material>> _activeMaterials = new Dictionary<object, List<Material>>();

    public static void AddMaterial(object owner, Material material)
    {
        if (!_activeMaterials.ContainsKey(owner))
        {
            _activeMaterials[owner] = new List<Material>();
        }

        _activeMaterials[owner].Add(material);
    }

    public static void CleanupMaterials(object owner)
    {
        if (_activeMaterials.ContainsKey(owner))
        {
            foreach (Material material in _activeMaterials[owner])
            {
                // Unity's null check also skips materials already destroyed elsewhere.
                if (material != null)
                {
                    UnityEngine.Object.Destroy(material);
                }
            }

            _activeMaterials.Remove(owner);
        }
    }
}
