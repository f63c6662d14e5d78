/*
 * Turns Unity pointer events on its GameObject into click, scroll and mouse-enter events, and
 * ignores them while the Steam overlay is shown. A click fires only after an enter has marked the
 * pointer as over the object; exit clears that mark. The overlay flag comes from a Steam callback
 * that Awake registers when Steam is initialized and OnDestroy unregisters.
 */
#region

using System;
using Steamworks;
using UnityEngine;
using UnityEngine.EventSystems;

#endregion

public class MouseEventHandler : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler,
    IScrollHandler
{
    #region Data

    public event Action click;
    public event Action<PointerEventData> scroll;
    public event Action mouseEnter;

    /// <summary>
    /// Null when Steam was not initialized at Awake, and the overlay flag then stays false.
    /// </summary>
    private Callback<GameOverlayActivated_t> _gameOverlayActivated;

    private bool _overlayActive;

    private bool _mouseOver;

    public PointerEventData pointerEventData;
    /// <summary>
    /// When true, an enter with zero pointer delta is ignored, so an object appearing under a still
    /// cursor does not count as hovered.
    /// </summary>
    public bool mouseMovementNeededForMouseOver = true;
    #endregion

    #region Implemented Functions

    private void Awake()
    {
        if (SteamManager.Initialized)
        {
            _gameOverlayActivated = Callback<GameOverlayActivated_t>.Create(_HandleGameOverlayActivated);
        }
    }

    private void OnDestroy()
    {
        if (_gameOverlayActivated != null)
        {
            _gameOverlayActivated.Unregister();
        }
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        if (_overlayActive)
        {
            return;
        }
        
        if (!mouseMovementNeededForMouseOver || eventData.delta.magnitude != 0)
        {
            _mouseOver = true;

            if (mouseEnter != null)
            {
                mouseEnter();
            }
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        _mouseOver = false;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // Stored before the overlay check, so even an ignored click updates the last event data.
        pointerEventData = eventData;

        if (_overlayActive)
        {
            return;
        }

        // Needs a prior accepted enter; a click after exit, or after an enter that was ignored,
        // does nothing.
        if (_mouseOver && click != null)
        {
            click();
        }
    }

    public void OnScroll(PointerEventData eventData)
    {
        if (_overlayActive)
        {
            return;
        }

        if (scroll != null)
        {
            scroll(eventData);
        }
    }

    #endregion

    #region Private Functions

    private void _HandleGameOverlayActivated(GameOverlayActivated_t param)
    {
        // A nonzero m_bActive means the overlay is open.
        _overlayActive = param.m_bActive == 0 ? false : true;
    }

    #endregion
}
