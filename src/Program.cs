namespace The_Gravity_Effect_2_The_Rise_Of_The
{
    /// <summary>
    /// The main class.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main(string[] args)
        {
            // The using block disposes the game once Run returns and the window closes.
            using (Game1 game = new Game1())
            {
                game.Run();
            }
        }
    }
}
