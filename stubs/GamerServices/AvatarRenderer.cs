// Stand-in for the Xbox avatar renderer (Microsoft.Xna.Framework.GamerServices.AvatarRenderer).
// It draws nothing: it is Ready once made and Unavailable after Dispose, and keeps the matrices it
// is given.
using System;

namespace Microsoft.Xna.Framework.GamerServices
{
    public class AvatarRenderer : IDisposable
    {
        public AvatarRenderer(AvatarDescription avatarDescription)
            : this(avatarDescription, true)
        {
        }

        public AvatarRenderer(AvatarDescription avatarDescription, bool useLoadingEffect)
        {
            ArgumentNullException.ThrowIfNull(avatarDescription);
            State = AvatarRendererState.Ready;
        }

        public AvatarRendererState State { get; private set; }

        public Matrix World { get; set; } = Matrix.Identity;

        public Matrix View { get; set; } = Matrix.Identity;

        public Matrix Projection { get; set; } = Matrix.Identity;

        public void Dispose()
        {
            State = AvatarRendererState.Unavailable;
        }
    }
}
