/*
 * Serializes brick child data for UnityEngine.Networking: a BrickChildSyncList goes on the wire as
 * a ushort count followed by each item, and is read back by clearing the list and adding that many
 * deserialized items; a BrickChildStruct is written and read as its resource name, then its
 * match-rotation flag.
 */
using UnityEngine;
using UnityEngine.Networking;

namespace Unity
{
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
    public class GeneratedNetworkCode
    {
        public GeneratedNetworkCode()
        {
        }

        public static void _ReadStructBrickChildSyncList_None(NetworkReader reader, BrickChildSyncList instance)
        {
            ushort num = reader.ReadUInt16();
            // Clearing first makes the list mirror the sender's contents rather than appending to
            // entries already held.
            instance.Clear();
            for (ushort num2 = 0; num2 < num; num2 += 1)
            {
                instance.AddInternal(instance.DeserializeItem(reader));
            }
        }

        public static void _WriteStructBrickChildSyncList_None(NetworkWriter writer, BrickChildSyncList value)
        {
            // Count is a ushort, so this format caps a list at 65535 items.
            ushort count = value.Count;
            writer.Write(count);
            for (ushort num = 0; num < count; num += 1)
            {
                value.SerializeItem(writer, value.GetItem((int)num));
            }
        }

        public static BrickChildStruct _ReadBrickChildStruct_None(NetworkReader reader)
        {
            // Fields are read in the same order the writer emits them, string first and then
            // boolean; reordering either side breaks the stream.
            return new BrickChildStruct
            {
                resourceName = reader.ReadString(),
                matchRotation = reader.ReadBoolean()
            };
        }

        public static void _WriteBrickChildStruct_None(NetworkWriter writer, BrickChildStruct value)
        {
            writer.Write(value.resourceName);
            writer.Write(value.matchRotation);
        }
    }
}
