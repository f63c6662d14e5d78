// Stand-in for Steamworks SteamApps: downloadable packs are never owned unless a test says so.
// Not the real library.
using System.Collections.Generic;

namespace Steamworks
{
	/// <summary>Ownership of downloadable packs.</summary>
	public static class SteamApps
	{
		private static readonly HashSet<uint> _owned = new HashSet<uint>();

		/// <summary>False for every pack unless a test owned it through SetDlcOwnedForTest.</summary>
		public static bool BIsDlcInstalled(AppId_t appID)
		{
			return _owned.Contains(appID.m_AppId);
		}

		/// <summary>For tests only: marks a pack owned or not.</summary>
		public static void SetDlcOwnedForTest(AppId_t appID, bool owned)
		{
			if (owned)
			{
				_owned.Add(appID.m_AppId);
			}
			else
			{
				_owned.Remove(appID.m_AppId);
			}
		}

		internal static void Reset()
		{
			_owned.Clear();
		}
	}
}
