/*
 * Avatar component that shows nothing. It deactivates its skin on creation, and LoadAvatar stays
 * empty.
 */
using UnityEngine;

public class HiddenAvatarComponent:AvatarComponent
{	
	//--------------------------------------------------------------------------------
	public HiddenAvatarComponent(GameObject skin):base(skin)
	{
		_skin.SetActive(false);
	}
	//--------------------------------------------------------------------------------
}
