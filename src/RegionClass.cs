/*
 * A square trigger area that, when Check is called, acts on the game held by Parent according to
 * its Type and idnumber. Type 3 toggles a gravity field, Type 2 sets story flags, changes the run
 * time or grants experience, Type 0 makes a checkpoint, and any other type shows tutorial text
 * through the game's message output. Nothing happens while the game is teleporting; otherwise
 * Activated is set after the action, whether or not a branch matched.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace The_Gravity_Effect_2_The_Rise_Of_The
{
    public class RegionClass
    {
        private Game1 Parent;
        public bool Selected;
        public bool Activated;

        public byte Type;
        public Rectangle Rect;
        /// <summary>
        /// Not set by the constructor, so it stays 0 until set elsewhere; depending on Type it is a
        /// gravity field index, a trigger code or a tutorial row.
        /// </summary>
        public byte idnumber;

        public ScriptType Script;

        public delegate void ScriptType();

        public RegionClass(byte thetype, Vector2 pos, Game1 theparent)
        {
            Parent = theparent;
            Type = thetype;
            // A 100 by 100 box centered on pos: pos (300, 200) gives X 250, Y 150.
            Rect = new Rectangle((int)pos.X - 50, (int)pos.Y - 50, 100, 100);
        }

        public void Check(ref GameTime time)
        {
            if (!Parent.BeginTeleporting)
            {
                if (Type == 3)
                {
                    //toggle the gravity field
                    if (idnumber < Parent.gravityfieldpointer)
                    {
                        // Only indices below gravityfieldpointer with a non-null entry are
                        // toggled, so each Check flips that field on or off.
                        if (Parent.GameGravityFields[idnumber] != null)
                        {
                            Parent.GameGravityFields[idnumber].on = !Parent.GameGravityFields[idnumber].on;
                        }
                    }
                }
                else if (Type == 2)
                {
                    if (idnumber == 230)
                    {
                        // Subtracts 10 seconds from CurrentTimeRun; this code runs in any menu,
                        // not just the campaign.
                        Parent.CurrentTimeRun = Parent.CurrentTimeRun - new TimeSpan(0, 0, 10);
                        Parent.OutputHandler.WriteMsg("Timer + 10 seconds", ref time, Color.Yellow, true);
                    }
                    // Codes 255 down to 246 and the hidden-area codes 0 and 2 only take effect in
                    // the campaign menu; each if is separate, but one idnumber matches at most one
                    // of them.
                    if (Parent.Menus.CurrentMenu == "campaign")
                    {
                        if (idnumber == 255)
                        {
                            Parent.Menus.AtGravitySelfPoint = true;
                        }
                        if (idnumber == 254)
                        {
                            Parent.Menus.CompleateGravitySelfPoint = true;
                        }
                        if (idnumber == 253)
                        {
                            Parent.Menus.HaveSuvivedDrop = true;
                        }
                        if (idnumber == 252)
                        {
                            Parent.Menus.SkipGravityBending = true;
                        }
                        if (idnumber == 251)
                        {
                            Parent.Menus.Stage3 = true;
                        }
                        if (idnumber == 250)
                        {
                            Parent.Menus.DrRoveNeedHelp = true;
                            Parent.Menus.CimimaticLockOut = true;
                            Parent.Soundsystem.EffectSystem.PlayExplotion(1);
                        }
                        if (idnumber == 249)
                        {
                            Parent.Menus.tryingtokillme = true;
                        }
                        if (idnumber == 248)
                        {
                            Parent.Menus.DrRoveNeedHelp = true;
                            Parent.Menus.FoundDrRove = true;
                            Parent.Menus.CimimaticLockOut = true;
                        }
                        if (idnumber == 247)
                        {
                            Parent.Menus.DrRoveNeedHelp = true;
                            Parent.Menus.FoundDrRove = true;
                            Parent.Menus.HitResetSwitch = true;
                            Parent.Menus.CimimaticLockOut = true;
                            // Changes every non-null backdrop below BackdropPointer whose image id
                            // is 35 to image id 36.
                            for (int i = 0; i<Parent.BackdropPointer; i++)
                            {
                                if (Parent.GameBackDrops[i] != null)
                                {
                                    if (Parent.GameBackDrops[i].imgid == 35)
                                    {
                                        Parent.GameBackDrops[i].imgid = 36;
                                    }
                                }
                            }
                        }
                        if (idnumber == 246)
                        {
                            Parent.Menus.DrRoveNeedHelp = true;
                            Parent.Menus.FoundDrRove = true;
                            Parent.Menus.HitResetSwitch = true;
                            Parent.Menus.CimimaticLockOut = true;
                            Parent.Menus.CompleatedGame = true;
                        }
                        if (idnumber == 0)
                        {
                            Parent.OutputHandler.WriteMsg("Found Hidden Area", ref time, Color.White, true);
                            Parent.OutputHandler.WriteMsg("Exp Gained 40", ref time, Color.White, true);
                            // Each of the three stats gains the same amount, 40 here and 80 for
                            // code 2, matching the messages posted above.
                            Parent.Player1.Stats.GravityProject.GainExp(40);
                            Parent.Player1.Stats.GravitySelf.GainExp(40);
                            Parent.Player1.Stats.Staminer.GainExp(40);
                        }
                        if (idnumber == 2)
                        {
                            Parent.OutputHandler.WriteMsg("Found Hidden Area", ref time, Color.White, true);
                            Parent.OutputHandler.WriteMsg("Exp Gained 80", ref time, Color.White, true);
                            Parent.Player1.Stats.GravityProject.GainExp(80);
                            Parent.Player1.Stats.GravitySelf.GainExp(80);
                            Parent.Player1.Stats.Staminer.GainExp(80);
                        }
                    }
                    if (idnumber == 245)
                    {
                        Parent.Menus.GravityFlip = true;
                    }
                }
                else if (Type == 0)
                {
                    // No checkpoint is saved while health is zero or below, though Activated is
                    // still set.
                    if (Parent.Player1.Helth > 0)
                    {
                        Parent.CreateCheckPoint();
                        Parent.OutputHandler.WriteMsg("Checkpoint", ref time, Color.Yellow, true);
                    }
                }
                else if (idnumber <= Parent.Tutorials.TutorialNumber)
                {
                    // Clearing first makes the old messages go at the next Update, while the
                    // tutorial lines written below are kept and shown one per Update.
                    Parent.OutputHandler.Clear();
                    // Each tutorial has up to 10 text rows; null rows are skipped, so gaps produce
                    // no empty messages.
                    for (int i = 0; i < 10; i++)
                    {
                        if (Parent.Tutorials.Text[idnumber, i] != null)
                        {
                            Parent.OutputHandler.WriteMsg(Parent.Tutorials.Text[idnumber, i], ref time, Color.White, true);
                        }
                    }
                }
                Activated = true;
            }
        }
    }
}
