/*
 * Stores a converter's bit length, and bitSize reads it through an overridable hook so subclasses
 * can report more bits.
 */
using UnityEngine;

/**
 * Base class for bit converters
 */
public abstract class AbstractBitConverter
{
	
	protected int _len;
	
	public AbstractBitConverter(int len)
	{
		_len = len;
	}
	
	public int bitSize
	{
		get
		{
			return _GetLength();
		}
	}
	
	protected virtual int _GetLength()
	{
		return _len;
	}
	
}
