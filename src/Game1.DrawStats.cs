/*
 * Draws the player statistics screen through guiBatch: solid black panels, a title, a header row
 * of five column labels, then one row for each of three abilities showing level, current
 * experience, required experience and total experience. The method calls neither Begin nor End on
 * guiBatch, so it must run between a caller's Begin and End, and it adds to the current frame
 * instead of clearing it.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using ProjectMercury;
using ProjectMercury.Emitters;
using ProjectMercury.Modifiers;
using ProjectMercury.Renderers;

namespace The_Gravity_Effect_2_The_Rise_Of_The
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Reads Player1.Stats each time it is called, so the figures shown are whatever the stats
        /// hold when that frame is drawn.
        /// </summary>
        public void DrawStats()
        {
            // The TaskBar texture is stretched and tinted black to make solid bars; Black
            // multiplies every colour channel to zero and keeps the texture's alpha.
            guiBatch.Draw(ButtonHandler.TaskBar, new Rectangle(0, 0, 1280, 100), Color.Black);
            // This panel spans y 150 to 600 and sits behind the table.
            guiBatch.Draw(ButtonHandler.TaskBar, new Rectangle(0,150,1280,450), Color.Black);

            guiBatch.DrawString(FontPack.DebugFontExtraLarge, "Player Statistics", new Vector2(150, 50), Color.White);

            guiBatch.Draw(ButtonHandler.TaskBar, new Rectangle(0, 650, 1280, 150), Color.Black);

            // Column x positions are 200, 500, 600, 800 and 1000, and the data rows below must use
            // the same values to line up under these labels.
            guiBatch.DrawString(FontPack.DebugFontLarge, "Ability", new Vector2(200, 200), Color.White);
            guiBatch.DrawString(FontPack.DebugFontLarge, "Level", new Vector2(500, 200), Color.White);
            guiBatch.DrawString(FontPack.DebugFontLarge, "Experience", new Vector2(600, 200), Color.White);
            guiBatch.DrawString(FontPack.DebugFontLarge, "Required", new Vector2(800, 200), Color.White);
            guiBatch.DrawString(FontPack.DebugFontLarge, "Total", new Vector2(1000, 200), Color.White);

            // Rows start at y 250 and step by 25, so another row would go at y 325, still inside
            // the panel that ends at 600.
            guiBatch.DrawString(FontPack.DebugFont, "Gravity Bending (Self)", new Vector2(200, 250), Color.White);
            guiBatch.DrawString(FontPack.DebugFont, Player1.Stats.GravitySelf.Level.ToString(), new Vector2(500, 250), Color.White);
            guiBatch.DrawString(FontPack.DebugFont, Player1.Stats.GravitySelf.Exp.ToString(), new Vector2(600, 250), Color.White);
            guiBatch.DrawString(FontPack.DebugFont, Player1.Stats.GravitySelf.ExpReq.ToString(), new Vector2(800, 250), Color.White);
            guiBatch.DrawString(FontPack.DebugFont, Player1.Stats.GravitySelf.TotalExp.ToString(), new Vector2(1000, 250), Color.White);

            guiBatch.DrawString(FontPack.DebugFont, "Gravity Bending", new Vector2(200, 275), Color.White);
            guiBatch.DrawString(FontPack.DebugFont, Player1.Stats.GravityProject.Level.ToString(), new Vector2(500, 275), Color.White);
            guiBatch.DrawString(FontPack.DebugFont, Player1.Stats.GravityProject.Exp.ToString(), new Vector2(600, 275), Color.White);
            guiBatch.DrawString(FontPack.DebugFont, Player1.Stats.GravityProject.ExpReq.ToString(), new Vector2(800, 275), Color.White);
            guiBatch.DrawString(FontPack.DebugFont, Player1.Stats.GravityProject.TotalExp.ToString(), new Vector2(1000, 275), Color.White);

            // Stamina is the last row drawn.
            guiBatch.DrawString(FontPack.DebugFont, "Stamina", new Vector2(200, 300), Color.White);
            guiBatch.DrawString(FontPack.DebugFont, Player1.Stats.Staminer.Level.ToString(), new Vector2(500, 300), Color.White);
            guiBatch.DrawString(FontPack.DebugFont, Player1.Stats.Staminer.Exp.ToString(), new Vector2(600, 300), Color.White);
            guiBatch.DrawString(FontPack.DebugFont, Player1.Stats.Staminer.ExpReq.ToString(), new Vector2(800, 300), Color.White);
            guiBatch.DrawString(FontPack.DebugFont, Player1.Stats.Staminer.TotalExp.ToString(), new Vector2(1000, 300), Color.White);
        }
    }
}
