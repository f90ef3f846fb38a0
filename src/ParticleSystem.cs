using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Dodge2
{
    /// <summary>
    /// A set of particles that share one texture and one ParticleSettings. Each particle starts at
    /// the position it was added at, drifts with its velocity (slowed towards EndVelocity) and
    /// gravity, grows from its start to its end size and fades out over Duration. Particles are
    /// drawn as camera-facing billboards of the settings' texture.
    /// </summary>
    public abstract class ParticleSystem
    {
        public bool drawRequired;

        struct Particle
        {
            public Vector3 Position;
            public Vector3 Velocity;
            public float Age;
            public float StartSize, EndSize;
            public float Rotation, RotateSpeed;
            public Color Color;
        }

        protected ParticleSettings settings = new ParticleSettings();
        Game game;
        ContentManager content;
        Texture2D texture;
        SpriteBatch spriteBatch;
        List<Particle> particles = new List<Particle>();
        Random random = new Random();
        Matrix view, projection;

        protected ParticleSystem(Game game, ContentManager content)
        {
            this.game = game;
            this.content = content;
        }

        /// <summary>
        /// Fills in the settings; runs once, the first time the system is used.
        /// </summary>
        protected abstract void InitializeSettings(ParticleSettings settings);

        void LoadSettings()
        {
            if (texture != null)
                return;
            InitializeSettings(settings);
            texture = content.Load<Texture2D>(settings.TextureName);
            spriteBatch = new SpriteBatch(game.GraphicsDevice);
        }

        /// <summary>
        /// Adds one particle; once MaxParticles are alive new ones are dropped.
        /// </summary>
        public void AddParticle(Vector3 position, Vector3 velocity)
        {
            LoadSettings();
            if (particles.Count >= settings.MaxParticles)
                return;

            Particle particle = new Particle();
            particle.Position = position;
            // Adds a random spread, horizontal in a random direction and vertical upwards.
            float horizontal = MathHelper.Lerp(settings.MinHorizontalVelocity, settings.MaxHorizontalVelocity, (float)random.NextDouble());
            double angle = random.NextDouble() * MathHelper.TwoPi;
            particle.Velocity = velocity + new Vector3(horizontal * (float)Math.Cos(angle),
                MathHelper.Lerp(settings.MinVerticalVelocity, settings.MaxVerticalVelocity, (float)random.NextDouble()),
                horizontal * (float)Math.Sin(angle));
            particle.StartSize = MathHelper.Lerp(settings.MinStartSize, settings.MaxStartSize, (float)random.NextDouble());
            particle.EndSize = MathHelper.Lerp(settings.MinEndSize, settings.MaxEndSize, (float)random.NextDouble());
            particle.RotateSpeed = MathHelper.Lerp(settings.MinRotateSpeed, settings.MaxRotateSpeed, (float)random.NextDouble());
            particle.Color = Color.Lerp(settings.MinColor, settings.MaxColor, (float)random.NextDouble());
            particles.Add(particle);
        }

        public void SetCamera(Matrix view, Matrix projection)
        {
            this.view = view;
            this.projection = projection;
        }

        /// <summary>
        /// Ages the particles by the frame's time, drops those past Duration and, while
        /// drawRequired, draws the rest.
        /// </summary>
        public void DrawParticles(GameTime gameTime)
        {
            LoadSettings();
            float elapsed = (float)gameTime.ElapsedGameTime.TotalSeconds;
            float duration = (float)settings.Duration.TotalSeconds;
            for (int i = particles.Count - 1; i >= 0; i--)
            {
                Particle particle = particles[i];
                particle.Age += elapsed;
                if (particle.Age >= duration)
                {
                    particles.RemoveAt(i);
                    continue;
                }
                // Velocity eases from its start towards EndVelocity times itself over the life.
                float speed = MathHelper.Lerp(1, settings.EndVelocity, particle.Age / duration);
                particle.Position += (particle.Velocity * speed + settings.Gravity * particle.Age) * elapsed;
                particle.Rotation += particle.RotateSpeed * elapsed;
                particles[i] = particle;
            }
            if (!drawRequired || particles.Count == 0)
                return;

            Viewport viewport = game.GraphicsDevice.Viewport;
            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.Additive, SamplerState.PointClamp, DepthStencilState.None, RasterizerState.CullNone);
            foreach (Particle particle in particles)
            {
                Vector3 viewPosition = Vector3.Transform(particle.Position, view);
                // Behind the camera.
                if (viewPosition.Z >= -1)
                    continue;
                Vector3 screen = viewport.Project(particle.Position, projection, view, Matrix.Identity);
                float life = particle.Age / duration;
                float size = MathHelper.Lerp(particle.StartSize, particle.EndSize, life);
                // World size to pixels: the projection's Y scale over the distance, times half the
                // viewport height.
                float pixels = size * projection.M22 / -viewPosition.Z * viewport.Height / 2;
                Color color = particle.Color * (1 - life);
                spriteBatch.Draw(texture, new Vector2(screen.X, screen.Y), null, color, particle.Rotation,
                    new Vector2(texture.Width / 2f, texture.Height / 2f), pixels / texture.Width, SpriteEffects.None, 0);
            }
            spriteBatch.End();
        }
    }
}
