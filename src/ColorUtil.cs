/*
 * Turns packed 0xRRGGBB or 0xRRGGBBAA integers into Unity colors, one byte per channel.
 */
using UnityEngine;

public class ColorUtil
{
    public static Color FromHex(uint hex)
    {
        // Dividing by 0x100 maps a full byte 0xff to 255/256, about 0.996.
        float r = (float)((hex >> 16) & 0xff) / 0x100;
        float g = (float)((hex >> 8) & 0xff) / 0x100;
        float b = (float)((hex >> 0) & 0xff) / 0x100;
        return new Color(r, g, b);
    }

	public static Color FromHex32(uint hex)
	{
		float r = (float)((hex >> 24) & 0xff) / 0x100;
        float g = (float)((hex >> 16) & 0xff) / 0x100;
        float b = (float)((hex >> 8) & 0xff) / 0x100;
        float a = (float)((hex >> 0) & 0xff) / 0x100;
		return new Color(r, g, b, a);
	}
}
