/*
 * Packs floats into a shared bit buffer through BinaryUtil, after shifting by a minimum and
 * clamping to the range the len bits can hold.
 */
using UnityEngine;

/**
 * Extension of core bit conversion utility, for floats
 */
public class FloatBitConverter : AbstractBitConverter
{
	
	private int _precision;
	private float _minValue;
	private float _maxValue;
	private int _precisionBitLength;
	
	public FloatBitConverter(int len, int precisionLength, float minValue = 0) : base(len)
	{
		// Precision is passed as a power of two, so precisionLength 4 gives 16.
		_precision = (int)Mathf.Pow(2, precisionLength);
		_minValue = minValue;
		_maxValue = Mathf.Pow(2, len);
		_precisionBitLength = precisionLength;
	}
	
	public void ConvertToBits(float value, ulong bitValueIn, out ulong bitValueOut, int bitCountIn, out int bitCountOut)
	{
		// With len 8 and minValue -10, input 300 becomes 310 and is clamped to 255; decoding then
		// adds -10 back.
		value -= _minValue;
		
		if(value < 0)
		{
			value = 0;
		}
		else if(value > _maxValue - 1)
		{
			value = _maxValue - 1;
		}
		
		BinaryUtil.FloatToBin(value, _len, _precision, _precisionBitLength, bitValueIn, out bitValueOut, bitCountIn, out bitCountOut);
	}

	public float ConvertToFloat(ulong bitValueIn, out ulong bitValueOut, int bitCountIn, out int bitCountOut)
	{
		float ret = BinaryUtil.BinToFloat(_len, _precision, _precisionBitLength, bitValueIn, out bitValueOut, bitCountIn, out bitCountOut);
		ret += _minValue;
		return ret;
	}
	
	protected override int _GetLength()
	{
		// The encoded width covers both parts, so len 8 plus precisionLength 4 is 12 bits.
		return _len + _precisionBitLength;
	}
}
