/*
 * Accumulates elapsed game time across updates and, once the total reaches five seconds, passes it
 * to Print on each profiler in Profiler.AllProfilers before resetting to zero, so reports cover
 * roughly five-second windows of game time.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Dodge2
{
    class ProfilerComponent : Microsoft.Xna.Framework.GameComponent
    {
        private double totalTime;

        public ProfilerComponent(Game game)
            : base(game)
        {
        }

        public override void Update(GameTime gameTime)
        {
            totalTime += gameTime.ElapsedGameTime.TotalSeconds;
            if (totalTime >= 5.0)
            {
                foreach (Profiler p in Profiler.AllProfilers)
                    p.Print(totalTime);
                this.totalTime = 0;
            }
        }
    }
}
