/*
 * Builds, when the component is created, a list holding two particle systems: smoke, whose
 * Duration is set to one second, and fire, which keeps whatever Duration ParticleSystemData gives
 * it. Each is given only a texture path.
 */
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace Dodge2
{
	/// <summary>
	/// Component that holds a list of particle systems.
	/// </summary>
	public class ParticleSystemList : DrawableGameComponent
	{
		public List<ParticleSystem> particleSystems;

		public ParticleSystemList(Game game, ContentManager content)
			: base(game)
		{
			particleSystems = new List<ParticleSystem>();

			ParticleSystemData smoke = new ParticleSystemData(game, content);
			smoke.textureName = "Particle\\smoke";
			smoke.Duration = System.TimeSpan.FromSeconds(1);
			particleSystems.Add(smoke);
			
			ParticleSystemData fire = new ParticleSystemData(game, content);
			fire.textureName = "Particle\\fire";
			particleSystems.Add(fire);
		}		
	}
}
