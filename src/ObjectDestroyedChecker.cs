/*
 * Raises objectDestroyed when Unity calls OnDestroy, so listeners learn that this object is gone.
 */
using System;
using UnityEngine;

public class ObjectDestroyedChecker : WBMonoBehaviour 
{
    public event Action objectDestroyed;

    void OnDestroy()
    {
        if (objectDestroyed != null)
        {
            objectDestroyed();
        }
    }
}
