using System;
using UnityEngine;

public class ConnectionUtil
{
    public static event Action<bool> onlineChecked;

    // 명시적 CheckConnectionAvailable 호출은 다이얼로그를 표시한다. 
    // 그렇기 때문에 UI 상호작용에서 호출할 만큼 중요한 경우에만 체크하고
    // 그외의 경우에는 발생하는 네트워크 요청 상황을 통해 연결 환경을 파악한다. 
    /// <summary>
    /// 네트웍 연결 가능 여부!
    /// <para>명시적 CheckConnectionAvailable 호출은 다이얼로그를 표시한다. 
    /// 그렇기 때문에 UI 상호작용에서 호출할 만큼 중요한 경우에만 체크하고
    /// 그외의 경우에는 발생하는 네트워크 요청 상황을 통해 연결 환경을 파악한다.</para> 
    /// </summary>
    public static bool CheckConnectionAvailable()
    {
        if (!_CheckSignedIn())
        {
            return false;
        }

        // Being logged off Steam shows the same popup as a failed connection check.
        if (!Steamworks.SteamUser.BLoggedOn())
        {
            MessagePopup popup = new MessagePopup(
                LanguageManager.Gets("POPUP_CONNECTION_PROBLEM_TITLE"),
                LanguageManager.Gets("POPUP_CONNECTION_PROBLEM_MESSAGE"),
                true,
                true
            );
            popup.Open();
            return false;
        }

        bool connectionAvailable;
        // This returns false only when the possibility check fails. The out value has already been
        // filled in before that check.
        if (!_UpdateConnectionAvailable(true, out connectionAvailable))
        {
            return false;
        }

        if (!connectionAvailable)
        {
            MessagePopup popup = new MessagePopup(
                LanguageManager.Gets("POPUP_CONNECTION_PROBLEM_TITLE"),
                LanguageManager.Gets("POPUP_CONNECTION_PROBLEM_MESSAGE"),
                true,
                true
            );
            popup.Open();
            return false;
        }

        return true;
    }

    /// <summary>
    /// Same connectivity test as CheckConnectionAvailable, but it never opens a popup and skips the
    /// Steam logon check. Use it for silent polling.
    /// </summary>
    public static bool IsConnectionAvailable()
    {
        bool connectionAvailable;
        _UpdateConnectionAvailable(false, out connectionAvailable);

        return connectionAvailable;
    }

    /// <summary>
    /// Evaluates the connection state and discards the result.
    /// </summary>
    public static void UpdateConnectionAvailable()
    {
        bool connectionAvailable;
        _UpdateConnectionAvailable(false, out connectionAvailable);
    }

    public static bool OnlineCheckNeeded()
    {
        return false;
    }

    /// <summary>
    /// Gives the same answer as IsConnectionAvailable.
    /// </summary>
    public static bool CheckOnlineAllowed()
    {
        if (!IsConnectionAvailable())
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// connectionAvailable is set before the possibility check, so it is valid even when this
    /// returns false.
    /// </summary>
    private static bool _UpdateConnectionAvailable(bool showDialog, out bool connectionAvailable)
    {
        connectionAvailable = _GetConnectionAvailable();

        if (!_CheckConnectionPossible(showDialog))
        {
            return false;
        }

        return true;
    }

    private static bool _CheckSignedIn()
    {
        return true;
    }

    private static bool _CheckConnectionPossible(bool showDialog = true)
    {
        return true;
    }

    private static bool _GetConnectionAvailable()
    {
        // Both NetManager and UserManager must report connectivity, and both instances must
        // already exist.
        return NetManager.instance.connectionAvailable && UserManager.instance.HaveInternetConnection();
    }

    private static void _OnOnlineChecked(bool allowed)
    {
        if (onlineChecked != null)
        {
            onlineChecked(allowed);
        }
    }
}
