// Stand-in for UnityEngine.Networking SyncList<T>/SyncListStruct<T>: a list that reports each change to its Callback.
// Not the real library.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine.Networking
{
	/// <summary>
	/// A list of items shared by the server and its clients. In this one-process layer every copy
	/// is the same list, so a change reaches Callback at once.
	/// </summary>
	public abstract class SyncList<T> : IEnumerable<T>
	{
		public enum Operation
		{
			OP_ADD,
			OP_CLEAR,
			OP_REMOVE
		}

		public delegate void SyncListChanged(Operation op, int itemIndex);

		private readonly List<T> _items = new List<T>();

		public SyncListChanged Callback;

		/// <summary>Counted as a ushort, the size a list's count is sent as.</summary>
		public ushort Count
		{
			get { return (ushort)_items.Count; }
		}

		public abstract void SerializeItem(NetworkWriter writer, T item);

		public abstract T DeserializeItem(NetworkReader reader);

		public void Add(T item)
		{
			_items.Add(item);
			_Changed(Operation.OP_ADD, _items.Count - 1);
		}

		public bool Remove(T item)
		{
			int index = _items.IndexOf(item);
			if (index < 0)
			{
				return false;
			}
			_items.RemoveAt(index);
			_Changed(Operation.OP_REMOVE, index);
			return true;
		}

		public void Clear()
		{
			_items.Clear();
			_Changed(Operation.OP_CLEAR, 0);
		}

		public T GetItem(int i)
		{
			return _items[i];
		}

		/// <summary>Adds an item read from the wire without reporting it.</summary>
		public void AddInternal(T item)
		{
			_items.Add(item);
		}

		public IEnumerator<T> GetEnumerator()
		{
			return _items.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return _items.GetEnumerator();
		}

		private void _Changed(Operation op, int index)
		{
			if (Callback != null)
			{
				Callback(op, index);
			}
		}
	}

	/// <summary>A SyncList of structs, each written and read by the subclass.</summary>
	public abstract class SyncListStruct<T> : SyncList<T> where T : struct
	{
	}
}
