// Stand-in for the Xbox avatar renderer's state (Microsoft.Xna.Framework.GamerServices.AvatarRendererState).
namespace Microsoft.Xna.Framework.GamerServices
{
    public enum AvatarRendererState
    {
        Loading,
        Ready,
        Unavailable
    }
}
