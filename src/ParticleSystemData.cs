/*
 * Defines a particle system whose settings come from public fields rather than fixed values. The
 * base class hands InitializeSettings a ParticleSettings object, and every field is copied into
 * its matching property. Callers can change the fields to tune texture, count, duration, velocity,
 * color, rotation and size ranges.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace Dodge2
{
    class ParticleSystemData:ParticleSystem
    {
        /// <summary>
        /// The doubled backslash is an escaped single path separator in the asset name.
        /// </summary>
        public string textureName = "Particle\\smoke";
        public int MaxParticles = 1000;
        //粒子系统的持续时间
        public TimeSpan Duration = TimeSpan.FromSeconds(.5f);
        /// <summary>
        /// The minimum velocities default to zero, so the default horizontal and vertical ranges
        /// are 0 to 5.
        /// </summary>
        public float MinHorizontalVelocity;
        public float MaxHorizontalVelocity = 5f;
        public float MinVerticalVelocity;
        public float MaxVerticalVelocity = 5f;

        //粒子的重力加速度
        public Vector3 Gravity = new Vector3(0, 0, 0);
        public float EndVelocity = .75f;
        public Color MinColor = Color.White;
        public Color MaxColor = Color.White;
        /// <summary>
        /// The default rotation range runs from -1 to 1, centered on zero.
        /// </summary>
        public float MinRotateSpeed = -1; public float MaxRotateSpeed = 1;
        public float MinStartSize = 4; public float MaxStartSize = 7;
        public float MinEndSize = 100; public float MaxEndSize = 140;
        public ParticleSystemData(Game game, ContentManager content)
            : base(game, content)
        {
        }
        /// <summary>
        /// Every value copied here is a value type or an immutable string, so changing a field
        /// afterwards does not alter settings already filled.
        /// </summary>
        protected override void InitializeSettings(ParticleSettings settings)
        {
            settings.TextureName = textureName;
            settings.MaxParticles = MaxParticles;
            settings.Duration = Duration;
            settings.MinHorizontalVelocity = MinHorizontalVelocity;
            settings.MaxHorizontalVelocity = MaxHorizontalVelocity;
            settings.MinVerticalVelocity = MinVerticalVelocity;
            settings.MaxVerticalVelocity = MaxVerticalVelocity;
            settings.Gravity = Gravity;
            settings.EndVelocity = EndVelocity;
            settings.MinColor = MinColor;
            settings.MaxColor = MaxColor;
            settings.MinRotateSpeed = MinRotateSpeed;
            settings.MaxRotateSpeed = MaxRotateSpeed;
            settings.MinStartSize = MinStartSize;
            settings.MaxStartSize = MaxStartSize;
            settings.MinEndSize = MinEndSize;
            settings.MaxEndSize = MaxEndSize;
        }



    }
}
