/*
 * Round-trips objects through BinaryFormatter and an in-memory stream, keeping no state between
 * calls.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace IXTEREN.Util
{
    public class BinaryUtil
    {
        #region serialização

        /// <summary>
        /// Returns null for null data; otherwise the whole object graph is written to memory and
        /// copied out with ToArray.
        /// </summary>
        public static byte[] Serializar<T>(T data)
        {
            byte[]? binData = null;

            if (data != null)
            {
                MemoryStream ms = new MemoryStream();
                BinaryFormatter bf = new BinaryFormatter();
                bf.Serialize(ms, data);
                binData = ms.ToArray();
            }
            return binData;
        }

        #region Deserialização

        public static T Deserializar<T>(byte[] binData)
        {
            T data = default;

            if (binData != null && binData.Length > 0)
            {
                MemoryStream ms = new MemoryStream(binData);
                BinaryFormatter bf = new BinaryFormatter();
                // The cast throws InvalidCastException when the stored object is not a T; a null
                // or empty array skips this and yields default(T).
                data = (T)bf.Deserialize(ms);
            }
            return data;
        }
        #endregion Deserialização

        #endregion serialização
    }
}
