// Stands in for XNA 4.0's Microsoft.Xna.Framework.Net.NetworkSessionEndReason (the reasons this
// replacement gives).
namespace Microsoft.Xna.Framework.Net
{
    public enum NetworkSessionEndReason
    {
        HostEndedSession,
        Disconnected,
    }
}
