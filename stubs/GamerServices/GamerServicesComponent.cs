// Stand-in for the Xbox gamer services component (Microsoft.Xna.Framework.GamerServices.GamerServicesComponent).
// Its Update closes the Guide screen that is up, as if the player pressed its focus button.
namespace Microsoft.Xna.Framework.GamerServices
{
    public class GamerServicesComponent : GameComponent
    {
        public GamerServicesComponent(Game game)
            : base(game)
        {
        }

        public override void Update(GameTime gameTime)
        {
            Guide.CloseShown();
            base.Update(gameTime);
        }
    }
}
