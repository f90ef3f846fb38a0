/*
 * Holds one particle system's tuning. When ParticleSystem adds a particle, each Min/Max pair gives
 * the range its random value is drawn from, and the defaults give white, size-100 particles that
 * live one second.
 */
using System;
using Microsoft.Xna.Framework;

namespace Dodge2
{
    /// <summary>
    /// Settings that describe one particle system's texture, life, motion, colour and size.
    /// </summary>
    public class ParticleSettings
    {
        public string TextureName;
        public int MaxParticles = 100;
        public TimeSpan Duration = TimeSpan.FromSeconds(1);
        public float MinHorizontalVelocity;
        public float MaxHorizontalVelocity;
        public float MinVerticalVelocity;
        public float MaxVerticalVelocity;
        public Vector3 Gravity = Vector3.Zero;
        /// <summary>
        /// At 1 the speed stays constant; at 0 a particle slows to rest by the end of Duration.
        /// </summary>
        public float EndVelocity = 1;
        public Color MinColor = Color.White;
        public Color MaxColor = Color.White;
        public float MinRotateSpeed;
        public float MaxRotateSpeed;
        public float MinStartSize = 100;
        public float MaxStartSize = 100;
        public float MinEndSize = 100;
        public float MaxEndSize = 100;
    }
}
