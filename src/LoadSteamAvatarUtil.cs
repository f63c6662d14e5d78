/*
 * Builds a 64x64 sprite from a Steam user's medium avatar by reading the image size and raw RGBA
 * pixels from Steam into a new texture. It returns null if Steam is not initialized, the size is
 * unavailable or zero, the pixel copy fails, or the size is not 64x64.
 */
using UnityEngine;
using Steamworks;

public class LoadSteamAvatarUtil
{
    // https://partner.steamgames.com/doc/api/ISteamFriends#GetMediumFriendAvatar
    // The avatars are always re-sized to 64x64 pixels.
    public static Sprite LoadAvatar(CSteamID steamId)
    {
        if (SteamManager.Initialized)
        {
            int iImage = SteamFriends.GetMediumFriendAvatar(steamId);
            
            uint width, height;
            if (SteamUtils.GetImageSize(iImage, out width, out height))
            {
                if (width > 0 && height > 0)
                {
                    // RGBA takes four bytes per pixel, so a 64x64 avatar needs 16384 bytes.
                    byte[] image = new byte[width * height * 4];
                    if (SteamUtils.GetImageRGBA(iImage, image, (int)(width * height * 4)))
                    {
                        Texture2D texture = new Texture2D((int)width, (int)height, TextureFormat.RGBA32, false, true);
                        texture.LoadRawTextureData(image);
                        // Apply(true, true) uploads the pixels and marks the texture as no longer
                        // readable from script.
                        texture.Apply(true, true);

                        // 이미지가 아주 가끔씩 64px 가 아닌 경우도 발견되서 체크를 추가해둠. 
                        if (texture.width == 64 && texture.height == 64)
                        {
                            return Sprite.Create(texture, new Rect(0f, 0f, 64f, 64f), new Vector2(32, 32));
                        }
                    }
                }
            }
        }

        return null;
    }
}
