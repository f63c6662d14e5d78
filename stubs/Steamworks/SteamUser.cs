// Stand-in for Steamworks SteamUser, SteamFriends and SteamUtils: the signed-in local user, the other users of this
// machine as friends, their blank avatar, and the overlay's invite dialog and store page.
// Not the real library.

namespace Steamworks
{
	/// <summary>The local user.</summary>
	public static class SteamUser
	{
		public static bool BLoggedOn()
		{
			return SteamState.loggedOn;
		}

		public static CSteamID GetSteamID()
		{
			return SteamState.localUser;
		}
	}

	/// <summary>Names and avatars of the users of this machine, and the overlay.</summary>
	public static class SteamFriends
	{
		/// <summary>Image handle of the local user's avatar (a blank 64x64 picture).</summary>
		internal const int AVATAR_IMAGE = 1;
		internal const uint AVATAR_SIZE = 64;

		public static string GetPersonaName()
		{
			return SteamState.personaName;
		}

		/// <summary>The name of a user of this machine; others are unknown and get an empty name.</summary>
		public static string GetFriendPersonaName(CSteamID steamIDFriend)
		{
			return SteamState.PersonaName(steamIDFriend);
		}

		/// <summary>False: what is known of a user is known at once, so no PersonaStateChange_t follows.</summary>
		public static bool RequestUserInformation(CSteamID steamIDUser, bool bRequireNameOnly)
		{
			return false;
		}

		/// <summary>Stands for every friend picked in the dialog: each other signed-in user of this machine gets GameLobbyJoinRequested_t.</summary>
		public static void ActivateGameOverlayInviteDialog(CSteamID steamIDLobby)
		{
			foreach (CSteamID user in SteamState.SignedInUsers())
			{
				if (user != SteamState.localUser)
				{
					SteamState.Send(user, SteamState.INVITE, steamIDLobby.m_SteamID, 0, new byte[0], 0);
				}
			}
		}

		/// <summary>The store page is shown and closed at once: GameOverlayActivated_t 1, then 0.</summary>
		public static void ActivateGameOverlayToStore(AppId_t nAppID, EOverlayToStoreFlag eFlag)
		{
			GameOverlayActivated_t overlay = new GameOverlayActivated_t();
			overlay.m_bActive = 1;
			Callback<GameOverlayActivated_t>.Post(overlay);
			overlay.m_bActive = 0;
			Callback<GameOverlayActivated_t>.Post(overlay);
		}

		/// <summary>The avatar's image handle, 0 for a user without one (anyone not of this machine).</summary>
		public static int GetMediumFriendAvatar(CSteamID steamIDFriend)
		{
			return SteamState.PersonaName(steamIDFriend).Length > 0 ? AVATAR_IMAGE : 0;
		}
	}

	/// <summary>Image data of the avatars.</summary>
	public static class SteamUtils
	{
		/// <summary>The game's own app id; the stand-in has none and gives 0.</summary>
		public static AppId_t GetAppID()
		{
			return new AppId_t(0);
		}

		public static bool GetImageSize(int iImage, out uint pnWidth, out uint pnHeight)
		{
			bool known = iImage == SteamFriends.AVATAR_IMAGE;
			pnWidth = known ? SteamFriends.AVATAR_SIZE : 0;
			pnHeight = pnWidth;
			return known;
		}

		/// <summary>Fills pubDest with the blank (transparent) RGBA pixels when it is big enough.</summary>
		public static bool GetImageRGBA(int iImage, byte[] pubDest, int nDestBufferSize)
		{
			int size = (int)(SteamFriends.AVATAR_SIZE * SteamFriends.AVATAR_SIZE * 4);
			if (iImage != SteamFriends.AVATAR_IMAGE || pubDest == null || nDestBufferSize < size || pubDest.Length < size)
			{
				return false;
			}
			System.Array.Clear(pubDest, 0, size);
			return true;
		}
	}
}
