// Stands in for XNA 4.0's Microsoft.Xna.Framework.Net.SendDataOptions (the value the game uses:
// a plain datagram, which may be lost; the game sends its data again now and then).
namespace Microsoft.Xna.Framework.Net
{
    public enum SendDataOptions
    {
        None,
    }
}
