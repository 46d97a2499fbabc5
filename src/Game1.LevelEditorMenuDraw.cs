/*
 * Draws the level editor's in-game menu: three black TaskBar bands, a title, then six option
 * labels stacked at x 400. InGameMenuOpt picks the one label drawn white while the rest are
 * yellow, and Save and Load turn grey whenever DeviceHander.GotDevice is 1. If
 * Showing_Level_Editor_Help is true, the tutorial page indexed by Current_Level_Editor_Help is
 * drawn last at the origin, so it lies over everything drawn before it.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace The_Gravity_Effect_2_The_Rise_Of_The
{
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        public void LevelEditorMenuDraw()
        {
            //draw main menu for the editor
            guiBatch.Draw(ButtonHandler.TaskBar, new Rectangle(0, 0, 1280, 110), Color.Black);
            // The middle band spans y 150 to 600, behind the option labels that run from y 250 to
            // 500.
            guiBatch.Draw(ButtonHandler.TaskBar, new Rectangle(0, 150, 1280, 450), Color.Black);
            // The bottom band covers y 650 to 800, leaving 40 and 50 pixel strips between the
            // bands that this method does not paint.
            guiBatch.Draw(ButtonHandler.TaskBar, new Rectangle(0, 650, 1280, 150), Color.Black);
            // The title sits at y 50, inside the top band that ends at y 110.
            guiBatch.DrawString(FontPack.DebugFontExtraLarge, "Level Editor", new Vector2(150, 50), Color.White);
            //update the select icon/emitter
            if (InGameMenuOpt == 0)
            {
                //draw the text
                guiBatch.DrawString(FontPack.DebugFontLarge, "Resume", new Vector2(400, 250), Color.White);
                // Only the Resume entry fires SelectionEmitter, at a fixed point below its text;
                // other selections get just the white label.
                SelectionEmitter.Trigger(new Vector2(455, 325));

            }
            else
                guiBatch.DrawString(FontPack.DebugFontLarge, "Resume", new Vector2(400, 250), Color.Yellow);

            // Each label is drawn once per call in exactly one colour, and each option compares
            // its own index and sits 50 pixels lower than the one before, so Clear Level at index
            // 1 is at y 300.
            if (InGameMenuOpt == 1)
                guiBatch.DrawString(FontPack.DebugFontLarge, "Clear Level", new Vector2(400, 300), Color.White);
            else
                guiBatch.DrawString(FontPack.DebugFontLarge, "Clear Level", new Vector2(400, 300), Color.Yellow);

            // While GotDevice is 1 Save is always grey, even when InGameMenuOpt is 2, so it
            // never shows the white selected colour.
            if (DeviceHander.GotDevice == 1)
                guiBatch.DrawString(FontPack.DebugFontLarge, "Save Level", new Vector2(400, 350), Color.Gray);
            else
                if (InGameMenuOpt == 2)
                    guiBatch.DrawString(FontPack.DebugFontLarge, "Save Level", new Vector2(400, 350), Color.White);
                else
                    guiBatch.DrawString(FontPack.DebugFontLarge, "Save Level", new Vector2(400, 350), Color.Yellow);

            // Same rule as Save: grey whenever GotDevice is 1, whatever InGameMenuOpt holds.
            if (DeviceHander.GotDevice == 1)
                guiBatch.DrawString(FontPack.DebugFontLarge, "Load Level", new Vector2(400, 400), Color.Gray);
            else
                if (InGameMenuOpt == 3)
                    guiBatch.DrawString(FontPack.DebugFontLarge, "Load Level", new Vector2(400, 400), Color.White);
                else
                    guiBatch.DrawString(FontPack.DebugFontLarge, "Load Level", new Vector2(400, 400), Color.Yellow);

            if (InGameMenuOpt == 4)
                guiBatch.DrawString(FontPack.DebugFontLarge, "Tutorial", new Vector2(400, 450), Color.White);
            else
                guiBatch.DrawString(FontPack.DebugFontLarge, "Tutorial", new Vector2(400, 450), Color.Yellow);

            // Index 5 is the last option, so an InGameMenuOpt outside 0 to 5 leaves no label
            // white.
            if (InGameMenuOpt == 5)
                guiBatch.DrawString(FontPack.DebugFontLarge, "Main Menu", new Vector2(400, 500), Color.White);
            else
                guiBatch.DrawString(FontPack.DebugFontLarge, "Main Menu", new Vector2(400, 500), Color.Yellow);
            
            //if showing the level editor mini-tut
            if (Showing_Level_Editor_Help == true)
                guiBatch.Draw(TexturePack.LevelEditorTutorials[Current_Level_Editor_Help], Vector2.Zero, Color.White);
        }
    }
}
