/*
 * Exception subclass with four constructors. Each passes its arguments to the matching Exception
 * constructor, including the serialization one.
 */
using System;

namespace WorkflowData
{
    public class NoConnectionException : Exception
    {
        public NoConnectionException()
        {
        }

        public NoConnectionException(string message)
            : base(message)
        {
        }

        public NoConnectionException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        public NoConnectionException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }
    }
}
