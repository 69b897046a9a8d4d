// Stand-in for GameDevWare.Serialization.MsgPack: objects as MessagePack maps keyed by member name, via the MessagePack package's contractless resolver.
using System.IO;
using MessagePack;
using MessagePack.Resolvers;

namespace GameDevWare.Serialization
{
    public static class MsgPack
    {
        private static readonly MessagePackSerializerOptions Options = ContractlessStandardResolver.Options;

        /// <summary>
        /// The SerializationOptions argument is ignored here, unlike GameDevWare's serializer,
        /// which honours it.
        /// </summary>
        public static void Serialize<T>(T objectToSerialize, Stream msgPackOutput, SerializationOptions options)
        {
            if (objectToSerialize == null)
            {
                MessagePackSerializer.Serialize<T>(msgPackOutput, objectToSerialize, Options);
                return;
            }
            MessagePackSerializer.Serialize(objectToSerialize.GetType(), msgPackOutput, objectToSerialize, Options);
        }

        public static T Deserialize<T>(Stream msgPackInput)
        {
            return MessagePackSerializer.Deserialize<T>(msgPackInput, Options);
        }
    }
}
