// Stand-in for XNA's GamerServicesComponent: closes the Guide stand-in a frame after it opened,
// attaches the virtual gamepad (stubs/GamePad) when VIRTUAL_PAD is "1", and reads standard
// input: keyboard answers for the Guide, other lines for the pad.
using System;
using System.Threading;

namespace Microsoft.Xna.Framework.GamerServices
{
    public class GamerServicesComponent : GameComponent
    {
        /// <summary>
        /// The game that created the component (the video stand-in draws its blank frame with
        /// this game's GraphicsDevice).
        /// </summary>
        internal static Game CurrentGame;
        static Thread reader;

        public GamerServicesComponent(Game game)
            : base(game)
        {
            CurrentGame = game;
            // A game starts with nobody signed in, as a fresh start of the program does (tests
            // start several games in one process, each with its own GAMERTAG).
            Gamer.SignedInGamers.Clear();
            // MonoGame's Game constructor has initialised SDL by now.
            if (Environment.GetEnvironmentVariable("VIRTUAL_PAD") == "1")
                Stubs.VirtualGamePad.Attach();
            if (reader == null)
            {
                reader = new Thread(ReadCommands);
                reader.IsBackground = true;
                reader.Name = "Standard input";
                reader.Start();
            }
        }

        static void ReadCommands()
        {
            string line;
            while ((line = Console.In.ReadLine()) != null)
            {
                try
                {
                    if (!Guide.KeyboardCommand(line))
                        Stubs.VirtualGamePad.Command(line);
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine(e.Message);
                }
            }
        }

        public override void Update(GameTime gameTime)
        {
            Guide.Tick();
            base.Update(gameTime);
        }
    }
}
