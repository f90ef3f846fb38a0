/*
 * Collects particle spawn requests between frames and hands them to the particle systems once per
 * Update. Spawns are kept as two parallel lists per particle system, one of positions and one of
 * velocities, filled by AddEffect through the Standard helpers. Update moves each queued pair into
 * its system with AddParticle, empties the queues and sets each system's drawRequired from
 * drawDisabled. Draw then sets the camera on every system and draws it under point sampling.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Collections.Generic;

namespace Dodge2
{
    // Class to manage all our particle systems and allow them to be queued for drawing.
    public class ParticleManager
    {
        /// <summary>
        /// One inner list per particle system, in the same order as
        /// particleSystemList.particleSystems, so the outer index is the system number.
        /// </summary>
        public List<List<Vector3>> addParticlePositions;
        /// <summary>
        /// Parallel to addParticlePositions: entry j here is the velocity for position j there.
        /// </summary>
        public List<List<Vector3>> addParticleVelocities;

        // List of random numbers
        public Random randomNo = new Random();

        // Boolean to decide if particles are to be drawn.
        public bool drawDisabled;

        // Vector to store and send details of explosion position on explosion for sound event.
        public Vector3 explodeSoundEvent;


        public ParticleManager(ParticleSystemList particleSystemList)
        {
            addParticlePositions = new List<List<Vector3>>();
            addParticleVelocities = new List<List<Vector3>>();
            // Queues are sized once from the list given here. Update indexes them by the count of
            // the list it is passed, and AddEffect uses systems 0 and 1, so at least two systems
            // are needed.
            for (int i = 0; i < particleSystemList.particleSystems.Count; i++)
            {
                addParticlePositions.Add(new List<Vector3>());
                addParticleVelocities.Add(new List<Vector3>());
            }
        }

        // Update the particle system.
        public void Update(ParticleSystemList particleSystemList)
        {
            for (int i = 0; i < particleSystemList.particleSystems.Count; i++)
            {
                // Set whether particles are drawn.
                if ( !drawDisabled )
                    particleSystemList.particleSystems[i].drawRequired = true;
                else
                    particleSystemList.particleSystems[i].drawRequired = false;

                // Add all particles queued for this frame.
                for( int j = 0; j < addParticlePositions[i].Count; j++ )
                {
                    // Position and velocity are paired by index, so both queues must be the same
                    // length. Each Standard helper adds one of each per particle.
                    particleSystemList.particleSystems[i].AddParticle( addParticlePositions[i][j], addParticleVelocities[i][j] );
                }

                // Reset to empty.
                if (addParticlePositions[i].Count > 0)
                    addParticlePositions[i] = new List<Vector3>();
                // Emptying the queues after the flush means each request becomes exactly one
                // particle and is not added again on the next Update.
                if (addParticleVelocities[i].Count > 0)
                    addParticleVelocities[i] = new List<Vector3>();
            }
        }

        // Method to add a particle effect.
        public void AddEffect(int effectNo, Vector3 target)
        {
            randomNo = new Random();

            // Add effect calculation.
            if (effectNo == 54)
            {
                // Effect 54 queues 600 particles into system 1 around the target (two calls of 300
                // each), plus 300 into system 0 centred 120 units above it.
                StandardLarge(target, addParticlePositions[1], addParticleVelocities[1]);
                StandardLarge(target, addParticlePositions[1], addParticleVelocities[1]);

                // Generate new position above the target.
                Vector3 newTarget = new Vector3(target.X, target.Y + 120, target.Z);
                StandardLarge(newTarget, addParticlePositions[0], addParticleVelocities[0]);

                // Stores where the effect happened so a sound handler can read it. Nothing in this
                // class clears it again.
                explodeSoundEvent = target;
            }

            // Effect 152 queues one particle at exactly the target in system 0. Any other effect
            // number queues nothing.
            if (effectNo == 152)
            {
                StandardSingle(target, addParticlePositions[0], addParticleVelocities[0]);
            }
        }

        // ***** Standard Single.
        public void StandardSingle(Vector3 target,
            List<Vector3> addParticlePositions, List<Vector3> addParticleVelocities)
        {
            // Generate new position.
            Vector3 particlePosition = target;

            addParticlePositions.Add( particlePosition );
            addParticleVelocities.Add( Vector3.Zero );
        }


        // ***** Standard Very Small.
        public void StandardVerySmall(Vector3 target,
            List<Vector3> addParticlePositions, List<Vector3> addParticleVelocities)
        {
            // The loop body runs once, so this adds a single jittered particle.
            for (int i = 0; i < 1; i++)
            {
                // Generate new position.
                int offsetX = (int)(30 - 60 * (randomNo.NextDouble()));
                // NextDouble is in [0, 1) and the int cast truncates toward zero. For example, r =
                // 0.3 gives 50 - 30 = 20, and r = 0.999 gives -49.9, which becomes -49, so offsets
                // fall between -49 and 50.
                int offsetY = (int)(50 - 100 * (randomNo.NextDouble()));
                int offsetZ = (int)(30 - 60 * (randomNo.NextDouble()));

                Vector3 particlePosition = new Vector3(target.X + offsetX, target.Y + offsetY,
                    target.Z + offsetZ);

                addParticlePositions.Add(particlePosition);
                addParticleVelocities.Add(Vector3.Zero);
            }
        }

        // ***** Standard Small.
        public void StandardSmall(Vector3 target,
            List<Vector3> addParticlePositions, List<Vector3> addParticleVelocities)
        {
            // 200 / 2 is integer division, giving 100 particles in a box of about ±30 by ±50 by
            // ±30 around the target.
            for (int i = 0; i < 200 / 2; i++)
            {
                // Generate new position.
                int offsetX = (int)(30 - 60 * (randomNo.NextDouble()));
                int offsetY = (int)(50 - 100 * (randomNo.NextDouble()));
                int offsetZ = (int)(30 - 60 * (randomNo.NextDouble()));

                Vector3 particlePosition = new Vector3(target.X + offsetX, target.Y + offsetY,
                    target.Z + offsetZ);

                addParticlePositions.Add(particlePosition);
                addParticleVelocities.Add(Vector3.Zero);
            }
        }

        // ***** Standard Medium.
        public void StandardMedium(Vector3 target,
            List<Vector3> addParticlePositions, List<Vector3> addParticleVelocities)
        {
            // 200 particles spread about ±50 horizontally and ±80 vertically.
            for (int i = 0; i < 200; i++)
            {
                // Generate new position.
                int offsetX = (int)(50 - 100 * (randomNo.NextDouble()));
                int offsetY = (int)(80 - 160 * (randomNo.NextDouble()));
                int offsetZ = (int)(50 - 100 * (randomNo.NextDouble()));

                Vector3 particlePosition = new Vector3(target.X + offsetX, target.Y + offsetY,
                    target.Z + offsetZ);

                addParticlePositions.Add(particlePosition);
                addParticleVelocities.Add(Vector3.Zero);
            }
        }

        // ***** Standard Large.
        public void StandardLarge(Vector3 target,
            List<Vector3> addParticlePositions, List<Vector3> addParticleVelocities)
        {
            // 300 particles spread about ±85 horizontally and ±125 vertically, the widest of the
            // helpers.
            for (int i = 0; i < 300; i++)
            {
                // Generate new position.
                int offsetX = (int)(85 - 170 * (randomNo.NextDouble()));
                int offsetY = (int)(125 - 250 * (randomNo.NextDouble()));
                int offsetZ = (int)(85 - 170 * (randomNo.NextDouble()));

                Vector3 particlePosition = new Vector3(target.X + offsetX, target.Y + offsetY,
                    target.Z + offsetZ);

                addParticlePositions.Add(particlePosition);
                addParticleVelocities.Add(Vector3.Zero);
            }
        }

        /// <summary>
        /// Draws the systems under PointWrap sampling on sampler slot 0, then sets that slot to
        /// LinearWrap whatever it held before.
        /// </summary>
        public void Draw(GameTime gameTime, GraphicsDevice device, ParticleSystemList particleSystemList, Matrix viewMatrix, Matrix projectionMatrix)
        {
            // Set sampler state to point mode so we avoid antialiasing of particles, makes them look too fuzzy.
            device.SamplerStates[0] = SamplerState.PointWrap;

            // Draw particle effects.
            for (int i = 0; i < particleSystemList.particleSystems.Count; i++)
            {
                // Every system gets the same view and projection before it draws.
                particleSystemList.particleSystems[i].SetCamera(viewMatrix, projectionMatrix);
                particleSystemList.particleSystems[i].DrawParticles(gameTime);
            }

            // Reset sampler state for normal drawing.
            device.SamplerStates[0] = SamplerState.LinearWrap;
        }
    }
}
