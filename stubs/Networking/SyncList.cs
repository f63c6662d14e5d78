// Stand-in for UnityEngine.Networking SyncList<T>/SyncListStruct<T>: a list that reports each change to its Callback.
// Not the real library: a remote client gets the list with its object's spawn and each change made on the server as bytes (NetworkRemote).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine.Networking
{
	/// <summary>The layer's side of a SyncList, whatever its items.</summary>
	internal interface ISyncList
	{
		/// <summary>The list is the index-th SyncList of behaviour, a spawned object's script: the server sends its changes on.</summary>
		void Bind(NetworkBehaviour behaviour, int index);

		void WriteItems(NetworkWriter writer);

		/// <summary>Takes the items written, without reporting them.</summary>
		void ReadItems(NetworkReader reader);

		/// <summary>Makes a change the server sent, and reports it to Callback.</summary>
		void ReadChange(NetworkReader reader);
	}

	/// <summary>
	/// A list of items shared by the server and its clients. The host's own client sees the
	/// server's list, so a change reaches Callback at once; a remote client's copy follows it.
	/// </summary>
	public abstract class SyncList<T> : IEnumerable<T>, ISyncList
	{
		public enum Operation
		{
			OP_ADD,
			OP_CLEAR,
			OP_REMOVE
		}

		public delegate void SyncListChanged(Operation op, int itemIndex);

		private readonly List<T> _items = new List<T>();
		private NetworkBehaviour _behaviour;
		private int _index;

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
			_Changed(Operation.OP_ADD, _items.Count - 1, item);
		}

		public bool Remove(T item)
		{
			int index = _items.IndexOf(item);
			if (index < 0)
			{
				return false;
			}
			_items.RemoveAt(index);
			_Changed(Operation.OP_REMOVE, index, item);
			return true;
		}

		public void Clear()
		{
			_items.Clear();
			_Changed(Operation.OP_CLEAR, 0, default(T));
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

		void ISyncList.Bind(NetworkBehaviour behaviour, int index)
		{
			_behaviour = behaviour;
			_index = index;
		}

		void ISyncList.WriteItems(NetworkWriter writer)
		{
			writer.Write(Count);
			foreach (T item in _items)
			{
				SerializeItem(writer, item);
			}
		}

		void ISyncList.ReadItems(NetworkReader reader)
		{
			_items.Clear();
			for (int count = reader.ReadUInt16(); count > 0; count--)
			{
				AddInternal(DeserializeItem(reader));
			}
		}

		void ISyncList.ReadChange(NetworkReader reader)
		{
			Operation op = (Operation)reader.ReadByte();
			int index = (int)reader.ReadPackedUInt32();
			if (op == Operation.OP_ADD)
			{
				_items.Add(DeserializeItem(reader));
			}
			else if (op == Operation.OP_REMOVE)
			{
				_items.RemoveAt(index);
			}
			else
			{
				_items.Clear();
			}
			if (Callback != null)
			{
				Callback(op, index);
			}
		}

		/// <summary>On the server, the change goes to the remote clients (an added item with it); then Callback hears of it.</summary>
		private void _Changed(Operation op, int index, T item)
		{
			if (_behaviour != null)
			{
				NetworkRemote.SyncListChanged(_behaviour, _index, writer =>
				{
					writer.Write((byte)op);
					writer.WritePackedUInt32((uint)index);
					if (op == Operation.OP_ADD)
					{
						SerializeItem(writer, item);
					}
				});
			}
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
