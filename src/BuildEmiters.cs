// The game's particle emitters that are not content assets: the turret range ring, the menu selection line,
// the player's force area and the pools for the gravity fields. Game1.LoadContent gives each its texture
// and calls Initialise; Create fills the two pools.
using Microsoft.Xna.Framework;
using ProjectMercury;
using ProjectMercury.Emitters;
using ProjectMercury.Modifiers;

namespace The_Gravity_Effect_2_The_Rise_Of_The
{
    public static class BuildEmiters
    {
        const int PoolSize = 10;

        /// <summary>Red ring on a selected turret's target area (Radius is set per turret).</summary>
        public static CircleEmitter TurretEmitter = new CircleEmitter
        {
            Ring = true,
            ReleaseQuantity = 8,
            Term = 0.5f,
            ReleaseSpeed = new VariableFloat { Value = 0f, Variation = 10f },
            ReleaseColour = new Vector3(1f, 0.3f, 0.3f),
            ReleaseOpacity = 0.8f,
            ReleaseScale = 0.5f,
            ReleaseRotation = new VariableFloat { Value = 0f, Variation = MathHelper.Pi },
        };

        /// <summary>
        /// Sparkles along the selected menu option. The game triggers it but never updates it, so its particles
        /// stay where they start; the small budget keeps that to one line of them.
        /// </summary>
        public static LineEmitter lineemitter = new LineEmitter
        {
            Budget = 100,
            Length = 110f,
            ReleaseQuantity = 2,
            Term = 0.6f,
            ReleaseSpeed = new VariableFloat { Value = 30f, Variation = 20f },
            ReleaseColour = new Vector3(0.6f, 0.8f, 1f),
            ReleaseOpacity = 0.8f,
            ReleaseScale = new VariableFloat { Value = 0.5f, Variation = 0.2f },
            ReleaseRotation = new VariableFloat { Value = 0f, Variation = MathHelper.Pi },
        };

        /// <summary>Outline of the player's gravity projection area (Player.ForceSize, 160 by 160).</summary>
        public static RectEmitter forceemitter = new RectEmitter
        {
            Width = 160f,
            Height = 160f,
            Frame = true,
            ReleaseQuantity = 4,
            Term = 0.4f,
            ReleaseSpeed = new VariableFloat { Value = 10f, Variation = 10f },
            ReleaseColour = new Vector3(0.5f, 0.7f, 1f),
            ReleaseOpacity = 0.7f,
            ReleaseScale = 0.5f,
            ReleaseRotation = new VariableFloat { Value = 0f, Variation = MathHelper.Pi },
        };

        /// <summary>One emitter for each of the up to ten square gravity fields on screen; Modifiers[0] is its gravity.</summary>
        public static RectEmitter[] GravityFieldEmiters;

        /// <summary>One emitter for each of the up to ten round gravity fields on screen.</summary>
        public static CircleEmitter[] CircleGravityFieldEmitters;

        public static void Create()
        {
            GravityFieldEmiters = new RectEmitter[PoolSize];
            CircleGravityFieldEmitters = new CircleEmitter[PoolSize];
            for (int i = 0; i < PoolSize; i++)
            {
                GravityFieldEmiters[i] = new RectEmitter
                {
                    ReleaseQuantity = 1,
                    Term = 1.5f,
                    ReleaseSpeed = new VariableFloat { Value = 0f, Variation = 5f },
                    ReleaseColour = new Vector3(0.7f, 0.85f, 1f),
                    ReleaseOpacity = 0.6f,
                    ReleaseScale = new VariableFloat { Value = 0.4f, Variation = 0.15f },
                    ReleaseRotation = new VariableFloat { Value = 0f, Variation = MathHelper.Pi },
                };
                GravityFieldEmiters[i].Modifiers.Add(new LinearGravityModifier());

                CircleGravityFieldEmitters[i] = new CircleEmitter
                {
                    ReleaseQuantity = 2,
                    Term = 1f,
                    ReleaseSpeed = new VariableFloat { Value = 15f, Variation = 10f },
                    ReleaseColour = new Vector3(0.7f, 0.85f, 1f),
                    ReleaseOpacity = 0.6f,
                    ReleaseScale = new VariableFloat { Value = 0.4f, Variation = 0.15f },
                    ReleaseRotation = new VariableFloat { Value = 0f, Variation = MathHelper.Pi },
                };
            }
        }
    }
}
