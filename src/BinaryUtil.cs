/*
 * Packs integers and fixed-point floats into one ulong and tracks how many bits are in use. Each
 * read takes the most recently written field, so reads must come in reverse write order.
 */
using UnityEngine;

public class BinaryUtil
{
    public static void IntToBin(int value, int len, ulong bitValueIn, out ulong bitValueOut, int bitCountIn, out int bitCountOut)
    {
        bitCountOut = bitCountIn;
        bitValueOut = bitValueIn;
        // The value is added, not masked, so it must be non-negative and fit in len bits, or it
        // spills into the next field.
        bitValueOut += (((ulong)value) << bitCountOut);
        bitCountOut += len;
    }

    public static int BinToInt(int len, ulong bitValueIn, out ulong bitValueOut, int bitCountIn, out int bitCountOut)
    {
        bitValueOut = bitValueIn;
        bitCountOut = bitCountIn;
        bitCountOut -= len;
        // Every bit above the new count is taken as this field, so the result is only correct for
        // the topmost field.
        var value = bitValueOut >> bitCountOut;
        bitValueOut -= (value << bitCountOut);
        return (int)value;
    }

    public static void FloatToBin(float value, int len, int precision, int precisionBitLength, ulong bitValueIn, out ulong bitValueOut, int bitCountIn, out int bitCountOut)
    {
        var valueFloor = Mathf.FloorToInt(value);
        var valuePrecision = (int)((value - valueFloor) * precision);

        bitValueOut = bitValueIn;
        bitCountOut = bitCountIn;

        IntToBin(valueFloor, len, bitValueOut, out bitValueOut, bitCountOut, out bitCountOut);
        IntToBin(valuePrecision, precisionBitLength, bitValueOut, out bitValueOut, bitCountOut, out bitCountOut);
    }

    public static float BinToFloat(int len, int precision, int precisionBitLength, ulong bitValueIn, out ulong bitValueOut, int bitCountIn, out int bitCountOut)
    {
        bitValueOut = bitValueIn;
        bitCountOut = bitCountIn;

        // Example: FloatToBin(3.25f, 4, 100, 7, 0, ..., 0, ...) puts 3 in bits 0-3 and 25 in bits
        // 4-10, giving 403. Here 403 >> 4 gives 25, leaving 3, so the result is 3 + 25/100 = 3.25.
        var valuePrecision = BinToInt(precisionBitLength, bitValueOut, out bitValueOut, bitCountOut, out bitCountOut);
        var value = BinToInt(len, bitValueOut, out bitValueOut, bitCountOut, out bitCountOut);

        var result = (float)value + (float)valuePrecision / (float)precision;
        return result;
    }
}
