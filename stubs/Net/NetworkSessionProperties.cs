// Stands in for XNA 4.0's Microsoft.Xna.Framework.Net.NetworkSessionProperties. The game passes
// none (null), so this replacement holds no properties.
namespace Microsoft.Xna.Framework.Net
{
    public class NetworkSessionProperties
    {
    }
}
