// Working replacement for the Mercury particle engine (ProjectMercury), written from the game's calls:
// the emitter base, its particles and the varying release values. Emitters release particles on Trigger,
// age them by total time, move them by elapsed time, run their modifiers and drop them after Term seconds.
// Public fields are what an XML emitter asset holds (MonoGame's reflective reader); runtime state is private.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using ProjectMercury.Modifiers;

namespace ProjectMercury
{
    /// <summary>How the renderer blends an emitter's particles.</summary>
    public enum EmitterBlendMode
    {
        Alpha,
        Add
    }

    /// <summary>A value released as Value plus or minus up to Variation.</summary>
    public struct VariableFloat
    {
        public float Value;
        public float Variation;

        public static implicit operator VariableFloat(float value)
        {
            return new VariableFloat { Value = value };
        }

        internal float Sample(Random random)
        {
            return Value + Variation * (float)(random.NextDouble() * 2.0 - 1.0);
        }
    }

    /// <summary>One live particle.</summary>
    public struct Particle
    {
        public Vector2 Position;
        public Vector2 Velocity;
        public float Inception;
        public float Age;
        public Vector3 Colour;
        public float Opacity;
        public float Scale;
        public float Rotation;
    }

    /// <summary>
    /// The emitter base: releases particles at a point. The shaped emitters override where each particle
    /// starts and which way it goes.
    /// </summary>
    public class Emitter
    {
        /// <summary>Most particles alive at once.</summary>
        public int Budget = 1000;
        /// <summary>Particles released by each Trigger.</summary>
        public int ReleaseQuantity = 1;
        /// <summary>Life of a particle in seconds.</summary>
        public float Term = 1f;
        /// <summary>Speed in pixels a second.</summary>
        public VariableFloat ReleaseSpeed;
        /// <summary>Colour, RGB from 0 to 1.</summary>
        public Vector3 ReleaseColour = Vector3.One;
        public VariableFloat ReleaseOpacity = 1f;
        /// <summary>Size as a multiple of the texture's size.</summary>
        public VariableFloat ReleaseScale = 1f;
        /// <summary>Rotation in radians.</summary>
        public VariableFloat ReleaseRotation;
        public EmitterBlendMode BlendMode = EmitterBlendMode.Add;

        [ContentSerializerIgnore]
        public Texture2D ParticleTexture;

        [ContentSerializerIgnore]
        public List<Modifier> Modifiers = new List<Modifier>();

        // Trigger runs on the game's main thread and Update on its physics thread, so both take this lock.
        private readonly object sync = new object();
        private Particle[] particles = new Particle[0];
        private int count;
        private readonly Random random = new Random();

        /// <summary>Live particles.</summary>
        [ContentSerializerIgnore]
        public int ActiveParticlesCount
        {
            get { return count; }
        }

        /// <summary>Makes room for Budget particles and clears any live ones.</summary>
        public void Initialise()
        {
            lock (sync)
            {
                particles = new Particle[Budget];
                count = 0;
            }
        }

        /// <summary>Releases ReleaseQuantity particles about the position.</summary>
        public void Trigger(Vector2 position)
        {
            lock (sync)
            {
                for (int i = 0; i < ReleaseQuantity && count < particles.Length; i++)
                {
                    Vector2 offset, direction;
                    GenerateOffsetAndDirection(out offset, out direction);
                    Particle particle = new Particle();
                    particle.Position = position + offset;
                    particle.Velocity = direction * ReleaseSpeed.Sample(random);
                    // The next Update stamps the inception time.
                    particle.Inception = float.NaN;
                    particle.Colour = ReleaseColour;
                    particle.Opacity = MathHelper.Clamp(ReleaseOpacity.Sample(random), 0f, 1f);
                    particle.Scale = ReleaseScale.Sample(random);
                    particle.Rotation = ReleaseRotation.Sample(random);
                    particles[count++] = particle;
                }
            }
        }

        /// <summary>Ages the particles by the total time, moves them by the elapsed time and runs the modifiers.</summary>
        public void Update(float totalSeconds, float elapsedSeconds)
        {
            lock (sync)
            {
                int i = 0;
                while (i < count)
                {
                    if (float.IsNaN(particles[i].Inception))
                    {
                        particles[i].Inception = totalSeconds;
                    }
                    particles[i].Age = (totalSeconds - particles[i].Inception) / Term;
                    if (particles[i].Age >= 1f)
                    {
                        particles[i] = particles[--count];
                        continue;
                    }
                    particles[i].Position += particles[i].Velocity * elapsedSeconds;
                    for (int m = 0; m < Modifiers.Count; m++)
                    {
                        if (Modifiers[m] != null)
                        {
                            Modifiers[m].Process(elapsedSeconds, ref particles[i]);
                        }
                    }
                    i++;
                }
            }
        }

        /// <summary>Runs the action on each live particle, under the lock (the renderer's way in).</summary>
        internal void ForEachParticle(ActionRef action)
        {
            lock (sync)
            {
                for (int i = 0; i < count; i++)
                {
                    action(ref particles[i]);
                }
            }
        }

        internal delegate void ActionRef(ref Particle particle);

        /// <summary>Where a particle starts, relative to the trigger point, and its unit direction.</summary>
        protected virtual void GenerateOffsetAndDirection(out Vector2 offset, out Vector2 direction)
        {
            offset = Vector2.Zero;
            direction = RandomDirection();
        }

        protected Vector2 RandomDirection()
        {
            float angle = (float)(random.NextDouble() * MathHelper.TwoPi);
            return new Vector2((float)Math.Cos(angle), (float)Math.Sin(angle));
        }

        protected float RandomBetween(float min, float max)
        {
            return min + (float)random.NextDouble() * (max - min);
        }
    }
}
