/*
 * Serializable exception with no members of its own; the protected constructor lets the serializer
 * rebuild it.
 */
using System;

namespace CrtImplementationDetails
{
    [Serializable]
    internal class OpenMPWithMultipleAppdomainsException : Exception
    {
        public OpenMPWithMultipleAppdomainsException()
        { }

        protected OpenMPWithMultipleAppdomainsException(System.Runtime.Serialization.SerializationInfo info,
           System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        { }
    }
}
