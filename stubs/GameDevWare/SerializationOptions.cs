// Stand-in for GameDevWare.Serialization.SerializationOptions (serializer flags).
using System;

namespace GameDevWare.Serialization
{
    [Flags]
    public enum SerializationOptions
    {
        SuppressTypeInformation = 1
    }
}
