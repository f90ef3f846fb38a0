// Stands in for XNA 4.0's Microsoft.Xna.Framework.Net.NetworkSessionType (the value the game uses).
namespace Microsoft.Xna.Framework.Net
{
    public enum NetworkSessionType
    {
        SystemLink,
    }
}
