// Stands in for XNA 4.0's Microsoft.Xna.Framework.Net.NetworkException: a session could not be
// created, found or joined.
using System;

namespace Microsoft.Xna.Framework.Net
{
    public class NetworkException : Exception
    {
        public NetworkException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
