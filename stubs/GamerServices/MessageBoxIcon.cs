// Stand-in for the Xbox gamer services' MessageBoxIcon (Microsoft.Xna.Framework.GamerServices).
namespace Microsoft.Xna.Framework.GamerServices
{
    public enum MessageBoxIcon
    {
        None,
        Error,
        Warning,
        Alert
    }
}
