// Stand-in for Steamworks SteamUser, SteamFriends and SteamUtils: the one signed-in local user and its blank avatar.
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

	/// <summary>Names and avatars; the local user is the only one known. The overlay does nothing.</summary>
	public static class SteamFriends
	{
		/// <summary>Image handle of the local user's avatar (a blank 64x64 picture).</summary>
		internal const int AVATAR_IMAGE = 1;
		internal const uint AVATAR_SIZE = 64;

		public static string GetPersonaName()
		{
			return SteamState.personaName;
		}

		/// <summary>The local user's name; others are unknown and get an empty name.</summary>
		public static string GetFriendPersonaName(CSteamID steamIDFriend)
		{
			return steamIDFriend == SteamState.localUser ? SteamState.personaName : string.Empty;
		}

		/// <summary>False: what is known of a user is known at once, so no PersonaStateChange_t follows.</summary>
		public static bool RequestUserInformation(CSteamID steamIDUser, bool bRequireNameOnly)
		{
			return false;
		}

		public static void ActivateGameOverlayInviteDialog(CSteamID steamIDLobby)
		{
		}

		/// <summary>The avatar's image handle, 0 for a user without one.</summary>
		public static int GetMediumFriendAvatar(CSteamID steamIDFriend)
		{
			return steamIDFriend == SteamState.localUser ? AVATAR_IMAGE : 0;
		}
	}

	/// <summary>Image data of the avatars.</summary>
	public static class SteamUtils
	{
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
