/*
 * Keeps a static registry of tweens per owner object so that all tweens an owner registered can be
 * killed together, and can log the targets of every playing tween. AddTween appends to the owner's
 * list, and CleanupTweens kills the tweens still active and forgets the owner.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class DoTweenUtil 
{
    private static Dictionary<object, List<Tween>> _activeTweens = new Dictionary<object, List<Tween>>();

    public static void LogTweens()
    {
        List<Tween> tweens = DOTween.PlayingTweens();
        if (tweens != null)
        {
            foreach (Tween tween in tweens)
            {
                // Targets are logged by GameObject name, by the owning GameObject's name for
                // components, or else through the target's own ToString.
                if (tween.target is GameObject)
                {
                    Debug.Log((tween.target as GameObject).name);
                }
                else if (tween.target is Component)
                {
                    Debug.Log((tween.target as Component).gameObject.name);
                }
                else
                {
                    Debug.Log(tween.target);
                }
            }
        }
    }

    public static void AddTween(object owner, Tween tween)
    {
        if (!_activeTweens.ContainsKey(owner))
        {
            _activeTweens[owner] = new List<Tween>();
        }

        _activeTweens[owner].Add(tween);
    }

    public static void CleanupTweens(object owner)
    {
        if (_activeTweens.ContainsKey(owner))
        {
            foreach (Tween tween in _activeTweens[owner])
            {
                // Tweens that have already finished or were killed elsewhere are skipped.
                if (tween != null && tween.IsActive())
                {
                    tween.Kill();
                }
            }

            _activeTweens.Remove(owner);
        }
    }
}
