/*
 * Packs ints into a shared bit buffer through BinaryUtil, storing the value minus a minimum
 * clamped to 0 through 2^len-1, and adding the minimum back on read.
 */
using UnityEngine;

/**
 * Extension of core bit conversion utility, for ints
 */
public class IntBitConverter : AbstractBitConverter
{
	private int _minValue;
	private int _maxValue;
	
	public IntBitConverter(int len, int minValue = 0) : base(len)
	{
		_minValue = minValue;
		_maxValue = (int)Mathf.Pow(2, len);
	}
	
	public void ConvertToBits(int value, ulong bitValueIn, out ulong bitValueOut, int bitCountIn, out int bitCountOut)
	{
		// With len 4 and minValue -2, 20 becomes 22, is clamped to 15, and reads back as 13.
		value -= _minValue;
		
		if(value < 0)
		{
			value = 0;
		}
		else if(value > _maxValue - 1)
		{
			value = _maxValue - 1;
		}
		
		BinaryUtil.IntToBin(value, _len, bitValueIn, out bitValueOut, bitCountIn, out bitCountOut);
	}

	public int ConvertToInt(ulong bitValueIn, out ulong bitValueOut, int bitCountIn, out int bitCountOut)
	{
		int ret = BinaryUtil.BinToInt(_len, bitValueIn, out bitValueOut, bitCountIn, out bitCountOut);
		ret += _minValue;
		return ret;
	}
}
