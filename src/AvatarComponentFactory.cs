/*
 * Chooses the avatar component for a skin, and always returns the Steam-backed one.
 */
using UnityEngine;

public class AvatarComponentFactory
{
	//--------------------------------------------------------------------------------
	public static AvatarComponent CreateAvatar(GameObject skin)
	{
		return new SteamAvatarComponent(skin);
	}
	//--------------------------------------------------------------------------------
}
