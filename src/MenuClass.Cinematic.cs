/*
 * Runs every scripted story sequence of the campaign, one frame at a time, from the opening text
 * through three levels, the explosion and search, the generator alarm and the ending. Each frame
 * it reads a fresh confirm press, advances a speed-scaled timer, then follows a fixed priority of
 * story flags down to the branch for the current chapter. Inside a branch, each block is guarded
 * by its own one-shot flag in CinamaticTriggers, and most also need the timer past a threshold and
 * the shared step counter currentcinimatic at a given value. Blocks write to Parent.OutputHandler,
 * trigger flashes and fades, load levels and lock or free the player. Many of them reset the timer
 * or overwrite the counter to hold, skip or clamp the script. Apart from Stage2, the chapter flags
 * are never set true here, only cleared at the end, and control returns to play whenever a closing
 * block clears CimimaticLockOut.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using ProjectMercury;
using ProjectMercury.Emitters;
using ProjectMercury.Modifiers;
using ProjectMercury.Renderers;
using GamerServices = Microsoft.Xna.Framework.GamerServices;

namespace The_Gravity_Effect_2_The_Rise_Of_The
{
    public partial class MenuClass
    {
        //UpdateStoryMode
        public void UpdateCinamatic(ref GameTime time)
        {

            // Everything below runs only while the cutscene lock is set. The final step of each
            // branch clears it to hand control back to normal play.
            if (CimimaticLockOut)
            {
                // This is edge detection. The key or button must be down this frame and up last
                // frame, so holding it advances the script once, not every frame.
                if ((Parent.kb.IsKeyDown(Keys.Enter) && Parent.lastkb.IsKeyUp(Keys.Enter))
                || (Parent.Pad1.Buttons.A == ButtonState.Pressed && Parent.LastPad1.Buttons.A == ButtonState.Released))
                {
                    // A press counts only after the current line has been shown for the full
                    // delay. Most steps reset the timer, so each press needs a fresh wait before
                    // it can advance.
                    if (timer > 1000)
                    {
                        // currentcinimatic is the shared step counter. Blocks below compare
                        // against it, and many also overwrite it to jump, clamp or skip steps.
                        currentcinimatic += 1;
                    }
                }
                // The confirm check above compares against the timer before this frame's time is
                // added, so a press is judged on last frame's total. Pausing stops only the timer,
                // and every block below still runs each frame. Blocks with no timer condition keep
                // firing while paused: the movement and look checks, block 25 and the first block
                // of each later chapter. A TextSpeed of 0 has the same effect as a permanent
                // pause, since the timer then never grows.
                if (!pause)
                {
                    // The timer is in scaled milliseconds. For example, with TextSpeed 2 the 1000
                    // threshold is reached after 500 ms of real time. Pausing freezes it, so no
                    // timed step fires and no press is accepted while paused.
                    timer += time.ElapsedGameTime.TotalMilliseconds * TextSpeed;
                }
                // P pauses and C resumes. The two are checked every frame, so while both keys are
                // held, C wins.
                if (Parent.kb.IsKeyDown(Keys.P))
                {
                    // pause is a latch rather than a held state. Releasing P leaves it set, and
                    // only C clears it. Neither key is edge-checked, so holding either one just
                    // repeats the same assignment every frame.
                    pause = true;
                }
                if (Parent.kb.IsKeyDown(Keys.C))
                {
                    pause = false;
                }


                // The flags are tested in a fixed priority: game completed, then reset switch hit,
                // then Dr Rove needing help, then the main path. Only the first matching branch
                // runs each frame.
                if (!CompleatedGame)
                {//Game
                    // This method never sets HitResetSwitch true; it only clears it in the final
                    // reset. Once it is true, the generator alarm below runs in place of every
                    // main-path script, whatever DrRoveNeedHelp, FoundDrRove or the stage flags
                    // hold.
                    if (!HitResetSwitch)
                    {//Poriginal
                        // DrRoveNeedHelp is likewise only cleared here. While it is false, the
                        // level scripts run. Once it is true, control passes to the explosion and
                        // search dialogue in the else branch, and the level blocks stop being
                        // checked even if they had not finished.
                        if (!DrRoveNeedHelp)
                        {//MainPath

                            // On this path FoundDrRove must be false for any level script to run.
                            // The flag is read again inside the DrRoveNeedHelp branch, where it
                            // chooses between the explosion sequence and the talk after the
                            // search.
                            if (!FoundDrRove)
                            {//MainStoryTriggers
                                //Game
                                if (!Stage2)//Level1
                                {//Level1TriggerCinimatics

                                    //TriggerCinimatocs
                                    if (!CinamaticTriggers[0] && timer > 1000)
                                    {
                                        // These levels apply only during the opening. They are
                                        // lost when Stats is replaced with a new object at the
                                        // start of level 2.
                                        Parent.Player1.Stats.GravityProject.Level = 4;
                                        Parent.Player1.Stats.GravitySelf.Level = 4;
                                        Parent.Player1.Stats.Staminer.Level = 4;
                                        // Maximum stamina is 100 + level × 0.1 × 50. At level 4
                                        // this gives 100 + 0.4 × 50 = 120.
                                        Parent.Player1.MaxStaminer = 100 + (Parent.Player1.Stats.Staminer.Level * 0.1f) * 50;
                                       // Block 0 is the only opening block that ignores the step
                                       // counter. It fires on the first frame the timer passes
                                       // 1000, whether or not anything has been pressed, and both
                                       // lines are written on that one frame so they appear
                                       // together.
                                       Parent.OutputHandler.WriteMsg("In 2008 Laurence Matthew Rove composed a theory", ref time, Color.White, float.PositiveInfinity, Vector2.Zero, true);
                                      Parent.OutputHandler.WriteMsg("that you can manipulate a gravity particle called a Graviton.", ref time, Color.White, float.PositiveInfinity, Vector2.Zero, true);
                                       // Each CinamaticTriggers index is a one-shot flag. Setting
                                       // it before the next frame stops this block from repeating.
                                       CinamaticTriggers[0] = true;
                                        // Resetting the timer here makes the first accepted press
                                        // come a full delay after the opening lines appear. A
                                        // press made earlier is ignored because the top check
                                        // needs the timer above 1000.
                                        timer = 0;
                                    }
                                    // Step 1 shows no text. It only moves the counter to 2 and
                                    // restarts the delay, so the two opening lines stay up for
                                    // another second before the next ones are added.
                                    if (!CinamaticTriggers[1] && timer > 1000 && currentcinimatic == 1)
                                    {
                                        CinamaticTriggers[1] = true;
                                        currentcinimatic = 2;
                                        timer = 0;

                                    }
                                    // Block 2 needs no press, because block 1 already set the
                                    // counter to 2, so it fires one delay after block 1. Nothing
                                    // is cleared first, so these lines are added under the opening
                                    // pair, and the Clear at step 4 removes all of them together.
                                    if (!CinamaticTriggers[2] && timer > 1000 && currentcinimatic == 2)
                                    {
                                        Parent.OutputHandler.WriteMsg("", ref time, Color.White, float.PositiveInfinity, Vector2.Zero, true);
                                        Parent.OutputHandler.WriteMsg("This theory was tested in a computer simulation produced in March 2009.", ref time, Color.White, float.PositiveInfinity, Vector2.Zero, true);
                                        Parent.OutputHandler.WriteMsg("The simulation was called 'The Gravity Effect'.", ref time, Color.White, float.PositiveInfinity, Vector2.Zero, true);
                                       CinamaticTriggers[2] = true;
                                        timer = 0;

                                    }
                                    // Step 3 does not reset the timer. If the timer is already
                                    // over 1000, step 4 clears the screen and writes its line on
                                    // the same frame.
                                    if (!CinamaticTriggers[3] && timer > 1000 && currentcinimatic == 3)
                                    {
                                        CinamaticTriggers[3] = true;
                                        currentcinimatic = 4;
                                    }
                                    // This is the opening's first Clear, so every line written
                                    // since block 0 disappears at once when this one appears.
                                    if (!CinamaticTriggers[4] && timer > 1000 && currentcinimatic == 4)
                                    {
                                        Parent.OutputHandler.Clear();
                                        Parent.OutputHandler.WriteMsg("It has taken Laurence and his team of scientists 15 years to turn the simulation into a reality.", ref time, Color.White, float.PositiveInfinity, Vector2.Zero, true);
                                          CinamaticTriggers[4] = true;
                                        timer = 0;
                                    }

                                    // Steps 5 to 7 each need one press. A press is only counted
                                    // once the timer passes 1000, and the block at the new step
                                    // needs the same, so it fires on the press frame itself. For
                                    // example, with the timer at 1200 and the counter at 4, a
                                    // press makes it 5, and block 5 writes its lines immediately
                                    // and restarts the delay.
                                    if (!CinamaticTriggers[5] && timer > 1000 && currentcinimatic == 5)
                                    {
                                       Parent.OutputHandler.WriteMsg("", ref time, Color.White);
                                       // The player's name comes from the signed-in gamer at the
                                       // index Parent.ProfileOne.Controler. It is read fresh each
                                       // time, and the same lookup is repeated in every line below
                                       // that names the player rather than being stored once.
                                       Parent.OutputHandler.WriteMsg(GamerServices.Gamer.SignedInGamers[Parent.ProfileOne.Controler].Gamertag + ", you have been selected to be our first human test subject.", ref time, Color.White, float.PositiveInfinity, Vector2.Zero, true);
                                        CinamaticTriggers[5] = true;
                                        timer = 0;
                                    }
                                    if (!CinamaticTriggers[6] && timer > 1000 && currentcinimatic == 6)
                                    {
                                        // Block 6 adds its line without clearing. The screen
                                        // builds up from block 4's line through blocks 5, 6 and 7
                                        // until block 9 clears it, one delay after the level
                                        // loads.
                                        Parent.OutputHandler.WriteMsg("You are very unlikely to experience any side effects from the procedure.", ref time, Color.White, float.PositiveInfinity, Vector2.Zero, true);
                                        CinamaticTriggers[6] = true;
                                         timer = 0;
                                    }

                                    if (!CinamaticTriggers[7] && timer > 1000 && currentcinimatic == 7)
                                    {
                                        Parent.OutputHandler.WriteMsg("", ref time, Color.White, float.PositiveInfinity, Vector2.Zero, true);
                                        // This is the last line before the level loads. The next
                                        // press, from 7 to 8, triggers the load in block 8.
                                        Parent.OutputHandler.WriteMsg("Let us begin.", ref time, Color.White, float.PositiveInfinity, Vector2.Zero, true);
                                        CinamaticTriggers[7] = true;
                                        timer = 0;
                                    }
                                    if(!CinamaticTriggers[8]&&timer>1000&&currentcinimatic==8)
                                    {
                                       // Steps 8, 9 and 10 all wait on step 8. This block resets
                                       // the timer, so the fade and Dr Rove's first line start one
                                       // delay after the level has loaded.
                                       CinamaticTriggers[8] = true;
                                        //read map and alow the game to run
                                        Parent.LevelSavingLoading.Load("content\\Levels\\Campagn\\Level1.map",false,false);
                                        // After the map load, the game is switched into play and
                                        // the player is put into a fixed start state: body enabled
                                        // and placed at Parent.Player1StartLoc, health 100,
                                        // rotation 0 and the run clock at zero. The second level
                                        // load at block 79 repeats the same steps and adds a call
                                        // to CreateLevelStart.
                                        Parent.GameMode = true;
                                        Parent.Player1.body.Enabled = true;
                                        Parent.Player1.body.Position = Parent.Player1StartLoc;
                                        Parent.Player1.Helth = 100;
                                        Parent.Player1.body.Rotation = 0;
                                        Parent.CurrentTimeRun = TimeSpan.Zero;
                                        // StartLevel receives the same value at both level loads
                                        // in this method.
                                        StartLevel = 30;
                                        // The player is frozen during the dialogue. Movement is
                                        // enabled again only when the move-around prompt appears.
                                        Parent.Player1.CanMove = false;
                                        // drawStats is switched off here, and nothing in this
                                        // method switches it back on.
                                        Parent.drawStats = false;
     
                                        timer = 0;


                                    }
                                    // This block does not reset the timer. Block 10 therefore also
                                    // fires on the same frame, and the clear here runs before Dr
                                    // Rove's text is written.
                                    if (!CinamaticTriggers[9] && timer > 1000 && currentcinimatic == 8)
                                    {
                                        Parent.OutputHandler.Clear();
                                            RsLib.FadeFromColor();
                                        CinamaticTriggers[9] = true;
                                    }
                                    if (!CinamaticTriggers[10] && timer > 1000 && currentcinimatic == 8)
                                    {
                                        // The positioned lines at x 400 are drawn with
                                        // ShowTextBackground on. Where a prompt is repeated at
                                        // Vector2.Zero, as in the step-14 and step-17 repeats and
                                        // blocks 30 and 35, the background is switched off
                                        // instead. Nothing resets the flag between steps, so each
                                        // block's own assignment is what keeps that pairing.
                                        ShowTextBackground = true;
                                        Parent.OutputHandler.WriteMsg("[Dr Rove] All Biometric readings normal.", ref time, Color.White, float.PositiveInfinity, new Vector2(400, 250), true);
                                        CinamaticTriggers[10] = true;
                                        timer = 0;
                                    }
                                    // Steps 9 and 10 each need one press. Both add below block
                                    // 10's first line without clearing it.
                                    if (!CinamaticTriggers[11] && timer > 1000 && currentcinimatic == 9)
                                    {
                                        Parent.OutputHandler.WriteMsg("Proceeding with test.", ref time, Color.White, float.PositiveInfinity, new Vector2(400, 280), true);
                                        CinamaticTriggers[11] = true;
                                        timer = 0;
                                    }
                                    // Block 12 resets the timer, and blocks 13 and 15 reset it
                                    // again at 100 and 500. No press can therefore be accepted
                                    // until 1000 has passed after block 15's warning, so the flash
                                    // sequence cannot be skipped.
                                    if (!CinamaticTriggers[12] && timer > 1000 && currentcinimatic == 10)
                                    {
                                        Parent.OutputHandler.WriteMsg("Activating Implant.", ref time, Color.White, float.PositiveInfinity, new Vector2(400, 310), true);
                                        CinamaticTriggers[12] = true;
                                        RsLib.TriggerFlash(2, Color.White);
                                        timer = 0;
                                    }
                                    // Block 13 fires 100 after block 12 reset the timer. After
                                    // that, block 15 (needing 500) fires before block 14 (needing
                                    // 4000). Because each resets the timer, the flashes run in the
                                    // order 12, 13, 15, 14.
                                    if (!CinamaticTriggers[13] & timer > 100 && currentcinimatic == 10)
                                    {
                                        CinamaticTriggers[13] = true;
                                        RsLib.TriggerFlash(1, Color.Red);
                                        timer = 0;
                                    }
                                    // Block 14 also needs the counter still at 10. Once block 15
                                    // has fired, the timer passes 1000 long before 4000, so a
                                    // press in that window moves the counter to 11 and this flash
                                    // never fires. If nothing is pressed, it flashes about 4000
                                    // after block 15 and restarts the delay again.
                                    if (!CinamaticTriggers[14] && timer > 4000 && currentcinimatic == 10)
                                    {
                                        CinamaticTriggers[14] = true;
                                        RsLib.TriggerFlash(1, Color.Red);
                                        timer = 0;
                                    }
                                    if (!CinamaticTriggers[15] && timer > 500 && currentcinimatic == 10)
                                    {
                                        RsLib.TriggerFlash(1, Color.Red);
                                        // Block 15 adds below block 12's line without clearing.
                                        // All five positioned lines written since block 10
                                        // therefore stay up until step 11 clears them.
                                        Parent.OutputHandler.WriteMsg("Our sensors just registered unusual readings.", ref time, Color.White, float.PositiveInfinity, new Vector2(400, 340), true);
                                        Parent.OutputHandler.WriteMsg("Did you notice anything?", ref time, Color.White, float.PositiveInfinity, new Vector2(400, 370), true);
                                        timer = 0;
                                        CinamaticTriggers[15] = true;
                                    }
                                    // Lines written in LightBlue and wrapped as "[Gamertag]" are
                                    // the player's replies. White is used for the scientist and
                                    // Yellow for control hints, and the later blocks follow the
                                    // same pattern.
                                    if (!CinamaticTriggers[16] && timer > 1000 && currentcinimatic == 11)
                                    {
                                        // Step 11 clears the five lines and puts the player's
                                        // reply at 250, the top of the stack.
                                        Parent.OutputHandler.Clear();
                                        Parent.OutputHandler.WriteMsg("[" + GamerServices.Gamer.SignedInGamers[Parent.ProfileOne.Controler].Gamertag + "] I saw a few flashes but feel fine.", ref time, Color.LightBlue, float.PositiveInfinity, new Vector2(400, 250), true);
                                        CinamaticTriggers[16] = true;
                                        timer = 0;
                                    }
                                    // Block 17 adds below the reply at 280 without clearing. The
                                    // next press, to 13, brings the movement prompt.
                                    if (!CinamaticTriggers[17] && timer > 1000 && currentcinimatic == 12)
                                    {
                                        Parent.OutputHandler.WriteMsg("", ref time, Color.Wheat);
                                        Parent.OutputHandler.WriteMsg("[Dr Rove] Ok, we are proceeding with the test.", ref time, Color.White, float.PositiveInfinity, new Vector2(400, 280), true);
                                        CinamaticTriggers[17] = true;
                                        timer = 0;
                                    }
                                    if (!CinamaticTriggers[18] && timer > 1000 && currentcinimatic == 12)
                                    {
                                        CinamaticTriggers[18] = true;
                                    }
                                    // The vertical positions 250, 280, 310 and so on stack lines
                                    // 30 apart. This holds for every positioned message in this
                                    // method.
                                    if (!CinamaticTriggers[21] && timer > 1000 && currentcinimatic == 13)
                                    {
                                        // This is the first point since the level loaded where the
                                        // player may move. The prompt stays on screen, and the
                                        // script then waits on either a press to 14 or the
                                        // movement check below, whichever comes first.
                                        Parent.OutputHandler.Clear();
                                        Parent.OutputHandler.WriteMsg("[Dr Rove] " + GamerServices.Gamer.SignedInGamers[Parent.ProfileOne.Controler].Gamertag + ", try moving around,", ref time, Color.White, float.PositiveInfinity, new Vector2(400, 250), true);
                                        Parent.OutputHandler.WriteMsg("this will allow us to check our tracking sensor.", ref time, Color.White, float.PositiveInfinity, new Vector2(400, 280), true);
                                        Parent.OutputHandler.WriteMsg("Use the left thumbstick to move.", ref time, Color.Yellow, float.PositiveInfinity, new Vector2(400, 310), true);
                                        //allow movement
                                        Parent.Player1.CanMove = true;
                                        CinamaticTriggers[21] = true;
                                        // Both direction flags are cleared here so that movement
                                        // made before this prompt does not count.
                                        HaveMovedLeft = false;
                                        HaveMovedRight = false;

                                        timer = 0;
                                    }
                                    // Pressing past step 13 repeats the prompt at the default
                                    // position without the background, so the player can move with
                                    // the hint still visible.
                                    if (currentcinimatic==14)
                                    {
                                        // This block has no flag. Moving the counter to 15 before
                                        // writing is what stops it running again on the next
                                        // frame.
                                        currentcinimatic = 15;
                                        Parent.OutputHandler.Clear();
                                        Parent.OutputHandler.WriteMsg("[Dr Rove] " + GamerServices.Gamer.SignedInGamers[Parent.ProfileOne.Controler].Gamertag + ", try moving around", ref time, Color.White, float.PositiveInfinity, Vector2.Zero, true);
                                        Parent.OutputHandler.WriteMsg("this will allow us to check our tracking sensor.", ref time, Color.White, float.PositiveInfinity, Vector2.Zero, true);
                                        Parent.OutputHandler.WriteMsg("Use the left thumbstick to move.", ref time, Color.Yellow, float.PositiveInfinity, Vector2.Zero, true);
                                        ShowTextBackground = false;
                                    }
                                    // This check runs every frame, independent of the timer and
                                    // button. The player must move both left and right, in either
                                    // order, judged by the sign of horizontal velocity.
                                    if (CinamaticTriggers[21] && !CinamaticTriggers[22])//move to walk points script
                                    {
                                        // Velocity is read every frame, so a single frame with any
                                        // sideways speed is enough to set a direction, and a speed
                                        // of exactly zero sets neither. The flags are not cleared
                                        // during the check, so the two directions can come in
                                        // separate moves.
                                        if (Parent.Player1.body.LinearVelocity.X > 0)
                                        {
                                            HaveMovedRight = true;

                                        }
                                        if (Parent.Player1.body.LinearVelocity.X < 0)
                                        {
                                            HaveMovedLeft = true;

                                        }
                                        // Because this needs only flag 21, it also completes while
                                        // the counter is still 13 or is already above 15. The
                                        // counter is forced to 15 either way, so extra presses
                                        // made during the test are discarded. For example, a
                                        // counter of 17 becomes 15, and the next press still leads
                                        // to the look prompt at 16.
                                        if (HaveMovedLeft && HaveMovedRight)
                                        {
                                            ShowTextBackground = true;
                                            Parent.OutputHandler.Clear();
                                            Parent.OutputHandler.WriteMsg("[Dr Rove] That's fine, all readings normal.", ref time, Color.White, float.PositiveInfinity, new Vector2(400, 250), true);
                                            // The counter is forced to 15 so that the next press
                                            // lands on step 16, which holds the look-up-and-down
                                            // prompt.
                                            currentcinimatic = 15;
                                            CinamaticTriggers[22] = true;
                                            timer = 0;

                                        }

                                    }
                                    // Everything in this block depends on the movement check
                                    // having finished. It is therefore skipped until block 22 is
                                    // set.
                                    if (CinamaticTriggers[22])//move to aim point script
                                    {
                                        // Block 22 reset the timer, so the look prompt appears no
                                        // sooner than one delay after the "all readings normal"
                                        // line, and only once a press has moved the counter to 16.
                                        if (!CinamaticTriggers[23] && timer > 1000 && currentcinimatic == 16)
                                        {
                                            Parent.OutputHandler.Clear();
                                            Parent.OutputHandler.WriteMsg("[Dr Rove] Try looking up and down.", ref time, Color.White, float.PositiveInfinity, new Vector2(400, 250), true);
                                            Parent.OutputHandler.WriteMsg("Move up and down on the left thumbstick to", ref time, Color.Yellow, float.PositiveInfinity, new Vector2(400, 280), true);
                                            Parent.OutputHandler.WriteMsg("look around.", ref time, Color.Yellow, float.PositiveInfinity, new Vector2(400, 310), true);

                                            CinamaticTriggers[23] = true;
                                            timer = 0;
                                        }
                                        // Like the step-14 repeat, this block has no flag and
                                        // relies on moving the counter on to 18 before writing.
                                        if (currentcinimatic == 17)
                                        {
                                            currentcinimatic = 18;
                                            ShowTextBackground = false;
                                            Parent.OutputHandler.Clear();
                                            // Passing 0 instead of infinity as the duration is the
                                            // only difference from the earlier prompt, apart from
                                            // the missing position.
                                            Parent.OutputHandler.WriteMsg("[Dr Rove] Try looking up and down.", ref time, Color.White, 0, Vector2.Zero, true);
                                            Parent.OutputHandler.WriteMsg("Move up and down on the left thumbstick to look around.", ref time, Color.Yellow, 0, Vector2.Zero, true);

                                        }


                                        // As with movement, both view directions are required, in
                                        // any order.
                                        if (CinamaticTriggers[23] && !CinamaticTriggers[24])//Look Up Down Script
                                        {
                                            // A positive view offset counts as looking down and a
                                            // negative one as looking up.
                                            if (Parent.viewoffset > 0)
                                            {
                                                // A view offset of exactly zero sets neither flag,
                                                // so the player must push both ways. As with
                                                // movement, the flags are not cleared between
                                                // frames.
                                                HaveLookedDown = true;

                                            }
                                            if (Parent.viewoffset < 0)
                                            {
                                                HaveLookedUp = true;

                                            }
                                            if (HaveLookedUp && HaveLookedDown)
                                            {
                                                // Presses made during the look test may have left
                                                // the counter anywhere above 16. The reset to 18
                                                // below discards them, in the same way the movement
                                                // test's reset to 15 does.
                                                CinamaticTriggers[24] = true;
                                                timer = 0;
                                                // Setting the counter to 18 means one press moves to
                                                // 19, which shows the closing line of level 1.
                                                currentcinimatic = 18;
                                            }
                                        }
                                        if (CinamaticTriggers[24])
                                        {
                                            // This block has no timer or step condition, so it
                                            // fires on the same frame that the look check
                                            // completes.
                                            if (!CinamaticTriggers[25])
                                            {
                                                ShowTextBackground = true;
                                                Parent.OutputHandler.Clear();
                                                Parent.OutputHandler.WriteMsg("[Dr Rove] Very good all sensors seem to be", ref time, Color.White, float.PositiveInfinity, new Vector2(400, 250), true);
                                                Parent.OutputHandler.WriteMsg("working correctly.", ref time, Color.White, float.PositiveInfinity, new Vector2(400, 280), true);

                                                CinamaticTriggers[25] = true;
                                                timer = 0;
                                            }

                                            // Block 26 needs one press, from 18 to 19, after block
                                            // 25's timer reset has run a full delay.
                                            if (!CinamaticTriggers[26] && timer > 1000 && currentcinimatic == 19)
                                            {
                                                Parent.OutputHandler.Clear();
                                                ShowTextBackground = true;
                                                Parent.OutputHandler.WriteMsg("[Dr Rove] Frankly I wasn't expecting things to go", ref time, Color.White, float.PositiveInfinity, new Vector2(400, 250), true);
                                                Parent.OutputHandler.WriteMsg("this smoothly on the first attempt!", ref time, Color.White, float.PositiveInfinity, new Vector2(400, 280), true);
                                                Parent.OutputHandler.WriteMsg("You can now proceed with the rest", ref time, Color.White, float.PositiveInfinity, new Vector2(400, 310), true);
                                                Parent.OutputHandler.WriteMsg("of the test.", ref time, Color.White, float.PositiveInfinity, new Vector2(400, 340), true);
                                                // This enables gravity field 0, which opens the path
                                                // for the rest of the test.
                                                Parent.GameGravityFields[0].on = true;


                                                CinamaticTriggers[26] = true;
                                                // Once Stage2 is set, the level 1 block is skipped
                                                // from the next frame on. The level 2 block below
                                                // can already run on this same frame.
                                                Stage2 = true;
                                                timer = 0;
                                            }
                                        }
                                    }
                                } //Level1TriggerCinimatics Finished
                                //Game
                                if (!Stage3 && Stage2)//Level2
                                {//Level2TriggerCinimatics

                                    //TRIGGERS
                                    if (!HaveSuvivedDrop)
                                    {//part 1
                                        // This method reads CompleateGravitySelfPoint and
                                        // HaveSuvivedDrop but never sets either one true; it only
                                        // clears them at the end. Together with
                                        // AtGravitySelfPoint, they decide which part of level 2
                                        // runs.
                                        if (!CompleateGravitySelfPoint)
                                        { //Part1NotFinished



                                            // A press past the level 1 closing line clears the
                                            // screen and hands control back until the player
                                            // reaches the gravity point.
                                            if (currentcinimatic == 20)
                                            {
                                                // Block 26 ran at step 19, so the first press after
                                                // it lands here at 20. There is no timer condition,
                                                // so the clear happens on the press frame. Further
                                                // presses before the gravity point is reached only
                                                // raise the counter, until block 27 sets it back to
                                                // 21.
                                                currentcinimatic = 21;
                                                ShowTextBackground = false;
                                                Parent.OutputHandler.Clear();
                                            }
                                            // AtGravitySelfPoint is set outside this method.
                                            // Nothing in this branch happens until it is true.
                                            if (AtGravitySelfPoint)//MainQue cineamatics//Triggers
                                            {
                                                // Block 27 needs neither a press nor a delay, so the
                                                // jump hint appears on the first frame
                                                // AtGravitySelfPoint is true. It also pulls the
                                                // counter back to 21, which discards earlier
                                                // presses.
                                                if (!CinamaticTriggers[27])
                                                {
                                                    Parent.OutputHandler.Clear();
                                                    ShowTextBackground = true;
                                                    CinamaticTriggers[27] = true;
                                                    timer = 0;
                                                    Parent.OutputHandler.WriteMsg("To jump press the right trigger.", ref time, Color.Yellow, float.PositiveInfinity, new Vector2(400, 250), true);
                                                    currentcinimatic = 21;
                                                }
                                                // One press from 21 reaches 22. The hint is cleared
                                                // and the timer restarted here, and block 28's 8000
                                                // wait counts from this reset.
                                                if (currentcinimatic == 22)
                                                {
                                                    Parent.OutputHandler.Clear();
                                                    ShowTextBackground = false;
                                                    currentcinimatic = 23;
                                                    timer = 0;
                                                }
                                                // Presses are clamped at 23 until the ability
                                                // explanation has been shown, so the player cannot
                                                // skip past the 8-second wait.
                                                if (currentcinimatic > 23 && !CinamaticTriggers[28])
                                                {
                                                    currentcinimatic = 23;
                                                }
                                            }

                                            // After the jump hint is cleared, the timer must run
                                            // 8000 before Dr Rove explains why the ledge cannot be
                                            // reached.
                                            if (!CinamaticTriggers[28] && CinamaticTriggers[27] && timer > 8000)
                                            {
                                                // Block 28 checks neither the counter nor a press,
                                                // so it also fires if the hint is never dismissed,
                                                // 8000 after block 27's own reset. With TextSpeed 1
                                                // that is eight seconds of unpaused play. It then
                                                // sets the counter to 24, wherever presses had left
                                                // it.
                                                ShowTextBackground = true;
                                                Parent.OutputHandler.Clear();
                                                Parent.OutputHandler.WriteMsg("[Dr Rove] You may have noticed that you cannot", ref time, Color.White, float.PositiveInfinity, new Vector2(400, 250), true);
                                                Parent.OutputHandler.WriteMsg("jump to the ledge above.", ref time, Color.White, float.PositiveInfinity, new Vector2(400, 280), true);
                                                Parent.OutputHandler.WriteMsg("This is where your new abilities will come into action.", ref time, Color.White, float.PositiveInfinity, new Vector2(400, 310), true);
                                                CinamaticTriggers[28] = true;
                                                timer = 0;
                                                currentcinimatic = 24;
                                            }

                                            // Block 29 is one press after block 28 (24 to 25). It
                                            // writes the explanation over a cleared screen and
                                            // restarts the delay.
                                            if (!CinamaticTriggers[29] && CinamaticTriggers[27] && timer > 1000 && currentcinimatic == 25)
                                            {
                                                Parent.OutputHandler.Clear();
                                                Parent.OutputHandler.WriteMsg("[Dr Rove] You can reduce gravity around", ref time, Color.White, float.PositiveInfinity, new Vector2(400, 250), true);
                                                Parent.OutputHandler.WriteMsg("yourself which gives you the ability to jump higher.", ref time, Color.White, float.PositiveInfinity, new Vector2(400, 280), true);
                                                Parent.OutputHandler.WriteMsg("The right thumbstick controls gravity. Push up on it ", ref time, Color.Yellow, float.PositiveInfinity, new Vector2(400, 310), true);
                                                Parent.OutputHandler.WriteMsg("to reduce gravity and at the same time jump.", ref time, Color.Yellow, float.PositiveInfinity, new Vector2(400, 340), true);
                                                CinamaticTriggers[29] = true;
                                                timer = 0;
                                            }

                                            // This block fires on any step above 26.
                                            if (!CinamaticTriggers[30] && CinamaticTriggers[27] && timer > 1000 && currentcinimatic > 26)
                                            {
                                                // No block waits on step 26. After block 29, the
                                                // first press only leaves the positioned text in
                                                // place, and the second, reaching 27, repeats it at
                                                // Vector2.Zero without the background. The test is
                                                // "above 26" rather than "equal to 27", so a counter
                                                // that has run further still triggers the repeat.
                                                ShowTextBackground = false;
                                                CinamaticTriggers[30] = true;
                                                Parent.OutputHandler.Clear();
                                                Parent.OutputHandler.WriteMsg("[Dr Rove] You can reduce gravity around", ref time, Color.White, float.PositiveInfinity, Vector2.Zero, true);
                                                Parent.OutputHandler.WriteMsg("yourself which gives you the ability to jump higher.", ref time, Color.White, float.PositiveInfinity, Vector2.Zero, true);
                                                Parent.OutputHandler.WriteMsg("The right thumbstick controls gravity. Push up on it ", ref time, Color.Yellow, float.PositiveInfinity, Vector2.Zero, true);
                                                Parent.OutputHandler.WriteMsg("to reduce gravity and at the same time jump.", ref time, Color.Yellow, float.PositiveInfinity, Vector2.Zero, true);
                                                timer = 0;
                                            }
                                        }//Part1NotFinishedEnd
                                        else//Part1Finished
                                        {
                                            // The first frame after the gravity point is completed
                                            // resets the step to 28, whatever it was before.
                                            if (CompleateGravitySelfPoint && !CinamaticTriggers[31])
                                            {
                                                // This block has no timer or step condition, so it
                                                // fires on the first frame CompleateGravitySelfPoint
                                                // is true, whatever part 1 had reached. The screen
                                                // is cleared and the praise is shown in its place.
                                                timer = 0;
                                                ShowTextBackground = true;
                                                Parent.OutputHandler.Clear();
                                                Parent.OutputHandler.WriteMsg("[Dr Rove] Nicely done " + GamerServices.Gamer.SignedInGamers[Parent.ProfileOne.Controler].Gamertag, ref time, Color.White, float.PositiveInfinity, new Vector2(400, 250), true);
                                                CinamaticTriggers[31] = true;
                                                timer = 0;
                                                currentcinimatic = 28;
                                            }
                                            // Block 32 does not reset the timer, so block 33 also
                                            // fires on the same frame and switches on gravity
                                            // field 2 together with the warning.
                                            if (!CinamaticTriggers[32] && timer > 1000 && currentcinimatic == 28)
                                            {
                                                Parent.OutputHandler.Clear();
                                                Parent.OutputHandler.WriteMsg("[Dr Rove] I am now unlocking the next area.", ref time, Color.White, float.PositiveInfinity, new Vector2(400, 250), true);
                                                Parent.OutputHandler.WriteMsg("There is a huge drop below and you will hurt", ref time, Color.White, float.PositiveInfinity, new Vector2(400, 280), true);
                                                Parent.OutputHandler.WriteMsg(" yourself unless you use your gravity abilities.", ref time, Color.White, float.PositiveInfinity, new Vector2(400, 310), true);
                                                CinamaticTriggers[32] = true;


                                            }
                                            // Block 31 reset the timer and block 32 did not, so
                                            // both blocks here fire one delay after the praise
                                            // without a press.
                                            if (!CinamaticTriggers[33] && timer > 1000 && currentcinimatic == 28)
                                            {
                                                Parent.GameGravityFields[2].on = true;
                                                CinamaticTriggers[33] = true;
                                                timer = 0;
                                            }


                                            // Block 34 needs a press to 29 and leaves the timer
                                            // running past 1000. The next press is therefore
                                            // accepted at once and goes straight to block 35.
                                            if (!CinamaticTriggers[34] && timer > 1000 && currentcinimatic == 29)
                                            {
                                                Parent.OutputHandler.Clear();
                                                Parent.OutputHandler.WriteMsg("Press up on the right thumbstick as you fall", ref time, Color.Yellow, float.PositiveInfinity, new Vector2(400, 250), true);
                                                Parent.OutputHandler.WriteMsg("to reduce gravity and stop you getting hurt.", ref time, Color.Yellow, float.PositiveInfinity, new Vector2(400, 280), true);
                                                CinamaticTriggers[34] = true;
                                            }
                                            if (!CinamaticTriggers[35] && timer > 1000 && currentcinimatic == 30)
                                            {
                                                ShowTextBackground = false;
                                                CinamaticTriggers[35] = true;
                                                // Setting 31 moves past block 35's own step. The
                                                // hint stays up at Vector2.Zero, and further presses
                                                // do nothing in part 1 until HaveSuvivedDrop turns
                                                // true.
                                                currentcinimatic = 31;
                                                Parent.OutputHandler.Clear();
                                                Parent.OutputHandler.WriteMsg("Press up on the right thumbstick as you fall", ref time, Color.Yellow, float.PositiveInfinity, Vector2.Zero, true);
                                                Parent.OutputHandler.WriteMsg("to reduce gravity and stop you getting hurt.", ref time, Color.Yellow, float.PositiveInfinity, Vector2.Zero, true);
                                                timer = 0;
                                            }
                                        }//Part1Finished
                                    }
                                    else
                                    {//Part2Until Game finished
                                        // The first frame of part 2 resets the step to 32 and the
                                        // timer, whatever state part 1 left them in.
                                        if (!CinamaticTriggers[36])
                                        {
                                            timer = 0;
                                            Parent.OutputHandler.Clear();
                                            Parent.OutputHandler.WriteMsg("[Dr Rove] Well done.", ref time, Color.White, true);
                                            currentcinimatic = 32;
                                            CinamaticTriggers[36] = true;
                                        }
                                        // SkipGravityBending is set outside this method. When it
                                        // is set, the bending tutorial is replaced by the
                                        // teleporter sequence.
                                        if (!SkipGravityBending)
                                        {//Part2
                                            // Block 36 set the counter to 32, so block 37 fires
                                            // one delay later without a press.
                                            if (!CinamaticTriggers[37] && timer > 1000 && currentcinimatic == 32)
                                            {
                                                ShowTextBackground = true;
                                                Parent.OutputHandler.Clear();
                                                Parent.OutputHandler.WriteMsg("[Dr Rove] To get to the teleporter you will have to", ref time, Color.White, float.PositiveInfinity, new Vector2(400, 250), true);
                                                Parent.OutputHandler.WriteMsg("use your Gravity Bending skills.", ref time, Color.White, float.PositiveInfinity, new Vector2(400, 280), true);
                                                CinamaticTriggers[37] = true;
                                            }
                                            // Blocks 37, 38 and 39 leave the timer running. Once
                                            // the first delay has passed, each press to 33 and to
                                            // 34 shows its text on the press frame.
                                            if (!CinamaticTriggers[38] && timer > 1000 && currentcinimatic == 33)
                                            {
                                                Parent.OutputHandler.Clear();
                                                Parent.OutputHandler.WriteMsg("[Dr Rove] Gravity Bending gives you the ability to", ref time, Color.White, float.PositiveInfinity, new Vector2(400, 250), true);
                                                Parent.OutputHandler.WriteMsg("bend or alter gravity around other objects.", ref time, Color.White, float.PositiveInfinity, new Vector2(400, 280), true);
                                                CinamaticTriggers[38] = true;
                                            }
                                            if (!CinamaticTriggers[39] && timer > 1000 && currentcinimatic == 34)
                                            {
                                                Parent.OutputHandler.Clear();
                                                Parent.OutputHandler.WriteMsg("To Gravity Bend press and hold the left trigger.", ref time, Color.Yellow, float.PositiveInfinity, new Vector2(400, 250), true);
                                                Parent.OutputHandler.WriteMsg("When you do this you will see a distortion field", ref time, Color.Yellow, float.PositiveInfinity, new Vector2(400, 280), true);
                                                Parent.OutputHandler.WriteMsg("that you can manipulate with your implants.", ref time, Color.Yellow, float.PositiveInfinity, new Vector2(400, 310), true);
                                                CinamaticTriggers[39] = true;
                                            }


                                            // Step 35 has no flag, so moving the counter to 36
                                            // stops it repeating. The timer reset gives block 40 a
                                            // fresh delay before it can react to bending.
                                            if (currentcinimatic == 35)
                                            {
                                                timer = 0;
                                                ShowTextBackground = false;
                                                Parent.OutputHandler.Clear();
                                                Parent.OutputHandler.WriteMsg("To Gravity Bend press and hold the left trigger.", ref time, Color.Yellow, float.PositiveInfinity, Vector2.Zero, true);
                                                Parent.OutputHandler.WriteMsg("When you do this you will see a distortion field", ref time, Color.Yellow, float.PositiveInfinity, Vector2.Zero, true);
                                                Parent.OutputHandler.WriteMsg("around yourself.", ref time, Color.Yellow, float.PositiveInfinity, Vector2.Zero, true);
                                                currentcinimatic = 36;
                                            }


                                            // This step advances when the player starts bending
                                            // gravity, not on a button press. It is still held
                                            // until the timer passes 1000.
                                            if (!CinamaticTriggers[40] && timer > 1000 && Parent.PlayerOneBendingGravity)
                                            {
                                                // Block 40 does not check the counter. Bending
                                                // gravity at step 32, 33 or 34 jumps straight to 37,
                                                // and any of the blocks for steps 33, 34 and 35 that
                                                // had not yet fired are skipped, because their steps
                                                // have been passed.
                                                Parent.OutputHandler.WriteMsg("", ref time, Color.White);
                                                Parent.OutputHandler.WriteMsg("[Dr Rove] Perfect.", ref time, Color.White, true);
                                                currentcinimatic = 37;
                                                CinamaticTriggers[40] = true;
                                                timer = 0;
                                            }
                                            // Until the player bends gravity, presses cannot move
                                            // the step beyond 36.
                                            if (!CinamaticTriggers[40] && currentcinimatic > 36)
                                            {
                                                currentcinimatic = 36;
                                            }
                                            if (CinamaticTriggers[40])
                                            {
                                                // Block 41 waits on step 37, which block 40 set, so
                                                // the reminder follows "Perfect." one delay later
                                                // without a press. Like blocks 37 to 39, it leaves
                                                // the timer running.
                                                if (!CinamaticTriggers[41] && timer > 1000 && currentcinimatic == 37)
                                                {
                                                    Parent.OutputHandler.Clear();
                                                    ShowTextBackground = true;
                                                    Parent.OutputHandler.WriteMsg("Don't forget you must hold down the left", ref time, Color.Yellow, float.PositiveInfinity, new Vector2(400, 250), true);
                                                    Parent.OutputHandler.WriteMsg("trigger to use your new abilty.", ref time, Color.Yellow, float.PositiveInfinity, new Vector2(400, 280), true);
                                                    Parent.OutputHandler.WriteMsg("You can move the distortion field", ref time, Color.Yellow, float.PositiveInfinity, new Vector2(400, 310), true);
                                                    Parent.OutputHandler.WriteMsg("using the left thumbstick. ", ref time, Color.Yellow, float.PositiveInfinity, new Vector2(400, 340), true);
                                                    Parent.OutputHandler.WriteMsg("Use the right thumbstick to change the gravity", ref time, Color.Yellow, float.PositiveInfinity, new Vector2(400, 370), true);
                                                    Parent.OutputHandler.WriteMsg("in the distortion field.", ref time, Color.Yellow, float.PositiveInfinity, new Vector2(400, 400), true);
                                                    CinamaticTriggers[41] = true;
                                                }
                                                // Block 42 is the next press, 37 to 38. Its timer
                                                // reset starts the 10000 count that block 43 waits
                                                // on.
                                                if (!CinamaticTriggers[42] && timer > 1000 && currentcinimatic == 38)
                                                {
                                                    Parent.OutputHandler.Clear();
                                                    ShowTextBackground = false;

                                                    Parent.OutputHandler.WriteMsg("Don't forget you must hold down the left", ref time, Color.Yellow, float.PositiveInfinity, Vector2.Zero, true);
                                                    Parent.OutputHandler.WriteMsg("trigger to use your new abilty", ref time, Color.Yellow, float.PositiveInfinity, Vector2.Zero, true);
                                                    Parent.OutputHandler.WriteMsg("You can move the distortion field.", ref time, Color.Yellow, float.PositiveInfinity, Vector2.Zero, true);
                                                    Parent.OutputHandler.WriteMsg("using the left thumbstick. ", ref time, Color.Yellow, float.PositiveInfinity, Vector2.Zero, true);
                                                    Parent.OutputHandler.WriteMsg("Use the right thumbstick to change the gravity", ref time, Color.Yellow, float.PositiveInfinity, Vector2.Zero, true);
                                                    Parent.OutputHandler.WriteMsg("in the distortion field", ref time, Color.Yellow, float.PositiveInfinity, Vector2.Zero, true);
                                                    CinamaticTriggers[42] = true;
                                                    timer = 0;

                                                }

                                                // Once the reminder has been shown, the step is
                                                // pinned at 38. Presses cannot advance it until the
                                                // 10-second box hint has fired.
                                                if (!CinamaticTriggers[43] && CinamaticTriggers[42])
                                                {
                                                    currentcinimatic = 38;
                                                }

                                                // The box hint appears after 10000 on the timer,
                                                // which block 42 reset.
                                                if (!CinamaticTriggers[43] && timer > 10000 && currentcinimatic == 38)
                                                {
                                                    // Because the pin above holds the counter at 38,
                                                    // block 43 always finds that step. It fires 10000
                                                    // after block 42, whatever presses were made in
                                                    // between.
                                                    Parent.OutputHandler.Clear();
                                                    ShowTextBackground = true;
                                                    Parent.OutputHandler.WriteMsg("[Dr Rove] Move the distortion field", ref time, Color.White, float.PositiveInfinity, new Vector2(400, 250), true);
                                                    Parent.OutputHandler.WriteMsg("over the box and pull the box toward you.", ref time, Color.White, float.PositiveInfinity, new Vector2(400, 280), true);
                                                    Parent.OutputHandler.WriteMsg("Move the distortion field with the left thumbstick", ref time, Color.Yellow, float.PositiveInfinity, new Vector2(400, 340), true);
                                                    Parent.OutputHandler.WriteMsg(" until it completely covers the box. Then push left", ref time, Color.Yellow, float.PositiveInfinity, new Vector2(400, 370), true);
                                                    Parent.OutputHandler.WriteMsg("on the right thumbstick to pull the box.", ref time, Color.Yellow, float.PositiveInfinity, new Vector2(400, 400), true);
                                                    timer = 0;
                                                    CinamaticTriggers[43] = true;
                                                }
                                                // Flag 43 releases the pin, so the next press after
                                                // one delay reaches 39 and removes the box hint. The
                                                // counter then rests at 40, which no part 2 block
                                                // reads.
                                                if (currentcinimatic==39)
                                                {
                                                    ShowTextBackground = false;
                                                    currentcinimatic = 40;
                                                    Parent.OutputHandler.Clear();
                                                }
                                                
                                            }

                                        }//Part2
                                        //game //Part2Finished
                                        else
                                        {//game //Teleporter2
                                            // The flash blocks below do not check each other's
                                            // flags. Each one resets the timer, so whichever
                                            // pending block has the smallest threshold fires next.
                                            // Changing a threshold changes the order of the
                                            // sequence.
                                            if (!CinamaticTriggers[44])
                                            {
                                                // Block 44 runs on the first frame
                                                // SkipGravityBending is true. It restarts the timer
                                                // that the flash blocks below measure from, and sets
                                                // the counter to 40 for the dialogue that follows
                                                // them.
                                                timer = 0;
                                                Parent.OutputHandler.Clear();
                                                Parent.OutputHandler.WriteMsg("[Dr Rove] Brilliant. Now you can proceed with the test. ", ref time, Color.White, float.PositiveInfinity, Vector2.Zero, true);
                                                CinamaticTriggers[44] = true;
                                                currentcinimatic = 40;
                                            }
                                            // With the thresholds as written, the flashes fire in
                                            // the order 50, 51, 54, 48, 53, 47, 49, 52, 45, 46.
                                            // Equal thresholds go to the block earlier in the
                                            // file, and at most one fires per frame because each
                                            // resets the timer. Summing 100 + 100 + 100 + 200 +
                                            // 200 + 300 + 300 + 300 + 500 + 700 gives 2800, so the
                                            // flashes take at least that long, and block 55
                                            // follows after another 1000.
                                            if (!CinamaticTriggers[45] && timer > 500)
                                            {
                                                // This locks both movement flags. Block 64 later
                                                // releases CanMove only.
                                                Parent.PlayerOneMoveLock = true;
                                                CinamaticTriggers[45] = true;
                                                RsLib.TriggerFlash(1, Color.White);
                                                // By the time block 45 fires, block 50 has already
                                                // set PlayerOneMoveLock and cleared CanMove. The
                                                // same assignments here and in block 46 leave that
                                                // state unchanged.
                                                Parent.Player1.CanMove = false;
                                                timer = 0;
                                            }
                                            if (!CinamaticTriggers[46] && timer > 700)
                                            {
                                                CinamaticTriggers[46] = true;
                                                RsLib.TriggerFlash(1, Color.White);
                                                timer = 0;
                                                Parent.Player1.CanMove = false;
                                            }
                                            if (!CinamaticTriggers[47] && timer > 300)
                                            {
                                                CinamaticTriggers[47] = true;
                                                RsLib.TriggerFlash(1, Color.Red);
                                                timer = 0;

                                            }
                                            if (!CinamaticTriggers[48] && timer > 200)
                                            {
                                                CinamaticTriggers[48] = true;
                                                RsLib.TriggerFlash(2, Color.Red);
                                                timer = 0;
                                            }
                                            if (!CinamaticTriggers[49] && timer > 300)
                                            {
                                                CinamaticTriggers[49] = true;
                                                RsLib.TriggerFlash(1, Color.Red);
                                                timer = 0;
                                            }
                                            // Block 50 shares the lowest threshold and comes
                                            // earliest in the file among those that have it. So
                                            // despite its place in the list, it is the first
                                            // flash, about 100 after block 44, and the one that
                                            // first freezes the player.
                                            if (!CinamaticTriggers[50] && timer > 100)
                                            {
                                                Parent.PlayerOneMoveLock = true;
                                                CinamaticTriggers[50] = true;
                                                RsLib.TriggerFlash(1, Color.Red);
                                                timer = 0;
                                                Parent.Player1.CanMove = false;
                                            }
                                            if (!CinamaticTriggers[51] && timer > 200)
                                            {
                                                CinamaticTriggers[51] = true;
                                                RsLib.TriggerFlash(1, Color.White);
                                                timer = 0;
                                            }
                                            if (!CinamaticTriggers[51] && timer > 100)
                                            {
                                                CinamaticTriggers[51] = true;
                                                RsLib.TriggerFlash(1, Color.White);
                                                timer = 0;
                                            }
                                            if (!CinamaticTriggers[52] && timer > 300)
                                            {
                                                CinamaticTriggers[52] = true;
                                                RsLib.TriggerFlash(1, Color.Red);
                                                timer = 0;

                                            }
                                            if (!CinamaticTriggers[53] && timer > 200)
                                            {
                                                CinamaticTriggers[53] = true;
                                                RsLib.TriggerFlash(1, Color.White);
                                                timer = 0;
                                            }
                                            if (!CinamaticTriggers[54] && timer > 100)
                                            {
                                                CinamaticTriggers[54] = true;
                                                RsLib.TriggerFlash(1, Color.Red);
                                                timer = 0;
                                            }
                                            // The threshold of 1000 is larger than any flash
                                            // threshold, so this line appears only after every
                                            // flash has fired. The step is then forced back to 40.
                                            if (!CinamaticTriggers[55] && timer > 1000&&currentcinimatic>=40)
                                            {
                                                ShowTextBackground = true;
                                                Parent.OutputHandler.Clear();
                                                Parent.OutputHandler.WriteMsg("[Dr Rove] What was that??!", ref time, Color.White, float.PositiveInfinity, new Vector2(400, 250), true);
                                                timer = 0;
                                                // A press on the same frame is counted before this
                                                // block runs, which is why the counter is set to 40
                                                // rather than left as it was. The dialogue then
                                                // needs one press for each step from 41 to 48.
                                                currentcinimatic = 40;
                                            CinamaticTriggers[55] = true;
                                            }
                                            if (!CinamaticTriggers[56] && timer > 1000 && currentcinimatic == 41)
                                            {
                                                // Steps 41 and 42 add below "What was that??!" at
                                                // 280, 310 and 340. The screen is not cleared again
                                                // until step 43.
                                                CinamaticTriggers[56] = true;
                                                Parent.OutputHandler.WriteMsg("[Dr Rove] Huge spike in brain waves", ref time, Color.White, float.PositiveInfinity, new Vector2(400, 280), true);
                                                timer = 0;
                                            }
                                            if (!CinamaticTriggers[57] && timer > 1000 && currentcinimatic == 42)
                                            {
                                                CinamaticTriggers[57] = true;
                                                Parent.OutputHandler.WriteMsg("[Dr Rove] Heart rate spiked too.", ref time, Color.White, float.PositiveInfinity, new Vector2(400, 310), true);
                                                Parent.OutputHandler.WriteMsg("[Dr Rove] This is not good!", ref time, Color.White, float.PositiveInfinity, new Vector2(400, 340), true);
                                                timer = 0;
                                            }
                                            if (!CinamaticTriggers[58] && timer > 1000 && currentcinimatic == 43)
                                            {
                                                CinamaticTriggers[58] = true;
                                                Parent.OutputHandler.Clear();
                                                Parent.OutputHandler.WriteMsg("[Dr Rove] " + GamerServices.Gamer.SignedInGamers[Parent.ProfileOne.Controler].Gamertag + " are you alright?", ref time, Color.White, float.PositiveInfinity, new Vector2(400, 250), true);
                                                timer = 0;
                                            }
                                            // Steps 44 and 45 add the two "..." lines at 280 and
                                            // 310 below the question.
                                            if (!CinamaticTriggers[59] && timer > 1000 && currentcinimatic == 44)
                                            {
                                                CinamaticTriggers[59] = true;
                                                Parent.OutputHandler.WriteMsg("...", ref time, Color.White, float.PositiveInfinity, new Vector2(400, 280), true);
                                                timer = 0;
                                            }

                                            if (!CinamaticTriggers[60] && timer > 1000 && currentcinimatic == 45)
                                            {
                                                CinamaticTriggers[60] = true;
                                                Parent.OutputHandler.WriteMsg("...", ref time, Color.White, float.PositiveInfinity, new Vector2(400, 310), true);
                                                timer = 0;
                                            }
                                            // Blocks 60 and 61 both wait on step 45. Block 60
                                            // resets the timer, so block 61 follows one delay
                                            // later without a press.
                                            if (!CinamaticTriggers[61] && timer > 1000 && currentcinimatic == 45)
                                            {
                                                CinamaticTriggers[61] = true;
                                                Parent.OutputHandler.WriteMsg("[" + GamerServices.Gamer.SignedInGamers[Parent.ProfileOne.Controler] + "] I'm alright. I went a bit light headed and", ref time, Color.LightBlue, float.PositiveInfinity, new Vector2(400, 340), true);
                                                Parent.OutputHandler.WriteMsg("saw flashes but I'm fine.", ref time, Color.LightBlue, float.PositiveInfinity, new Vector2(400, 370), true);
                                                timer = 0;
                                            }
                                            // Block 62 clears the screen and starts a new stack at
                                            // 250 for the exchange about postponing.
                                            if (!CinamaticTriggers[62] && timer > 1000 && currentcinimatic == 46)
                                            {
                                                CinamaticTriggers[62] = true;
                                                Parent.OutputHandler.Clear();
                                                Parent.OutputHandler.WriteMsg("[Dr Rove] We need to postpone the testing!", ref time, Color.White, float.PositiveInfinity, new Vector2(400, 250), true);
                                                timer = 0;
                                            }
                                            // Block 63 adds the player's plea at 280, and block 64
                                            // answers at 310 and 340.
                                            if (!CinamaticTriggers[63] && timer > 1000 && currentcinimatic == 47)
                                            {
                                                CinamaticTriggers[63] = true;
                                                Parent.OutputHandler.WriteMsg("[" + GamerServices.Gamer.SignedInGamers[Parent.ProfileOne.Controler].Gamertag + "] No! Please let's resume.", ref time, Color.LightBlue, float.PositiveInfinity, new Vector2(400, 280), true);
                                                timer = 0;
                                            }
                                            if (!CinamaticTriggers[64] && timer > 1000 && currentcinimatic == 48)
                                            {
                                                // The lock is still set after this, so the script
                                                // keeps reading presses while the player walks. Flag
                                                // 64 is also the gate for the first flash of the
                                                // level 3 chain.
                                                CinamaticTriggers[64] = true;
                                                Parent.OutputHandler.WriteMsg("[Dr Rove] I don't recommend it but if you are sure", ref time, Color.White, float.PositiveInfinity, new Vector2(400, 310), true);
                                                Parent.OutputHandler.WriteMsg("proceed to the next area when you are ready.", ref time, Color.White, float.PositiveInfinity, new Vector2(400, 340), true);
                                                //allow movement
                                                Parent.Player1.CanMove = true;
                                                timer = 0;
                                            }
                                            if (currentcinimatic == 49)
                                            {
                                                // Step 49 has no flag. Moving to 50 stops it
                                                // repeating and leaves the screen empty while the
                                                // player explores.
                                                ShowTextBackground = false;
                                                Parent.OutputHandler.Clear();
                                                currentcinimatic = 50;
                                            }
                                            // tryingtokillme is set outside this method. When it
                                            // becomes true, this exchange cuts in and restarts the
                                            // step count at 50.
                                            if (!CinamaticTriggers[95] && tryingtokillme)
                                            {
                                                // Block 95 writes onto the screen that step 49
                                                // cleared. It sets the counter to 50, which discards
                                                // presses made while walking. For example, a counter
                                                // of 53 becomes 50, and the reply needs one press to
                                                // 51.
                                                ShowTextBackground = true;
                                                timer = 0;
                                                Parent.OutputHandler.WriteMsg("[" + GamerServices.Gamer.SignedInGamers[Parent.ProfileOne.Controler].Gamertag + "] Hey! Are you trying to kill me?", ref time, Color.White, float.PositiveInfinity, new Vector2(400, 250), true);
                                                CinamaticTriggers[95] = true;
                                                currentcinimatic = 50;
                                            }
                                              // Blocks 96 to 98 each also require the previous
                                              // flag. A counter that reached 51 to 53 before the
                                              // exchange began therefore cannot fire them out of
                                              // turn.
                                              if (!CinamaticTriggers[96] && CinamaticTriggers[95] && timer > 1000 && currentcinimatic == 51)
                                            {
                                                timer = 0;
                                                Parent.OutputHandler.WriteMsg("[Dr Rove] Of course not! I thought you knew,", ref time, Color.White, float.PositiveInfinity, new Vector2(400, 340), true);
                                                Parent.OutputHandler.WriteMsg("the entire test has safety in mind. Although it may", ref time, Color.White, float.PositiveInfinity, new Vector2(400, 370), true);
                                                Parent.OutputHandler.WriteMsg("look like you are going to die you can't. ", ref time, Color.White, float.PositiveInfinity, new Vector2(400, 400), true);
                                                Parent.OutputHandler.WriteMsg("Don't worry.", ref time, Color.White, float.PositiveInfinity, new Vector2(400, 430), true);
                                                CinamaticTriggers[96] = true;
                                            }
                                              if (!CinamaticTriggers[97] && CinamaticTriggers[96] && timer > 1000 && currentcinimatic == 52)
                                              {
                                                  timer = 0;
                                                  Parent.OutputHandler.Clear();
                                                  Parent.OutputHandler.WriteMsg("[" + GamerServices.Gamer.SignedInGamers[Parent.ProfileOne.Controler].Gamertag + "] Easy for you to say!", ref time, Color.LightBlue, float.PositiveInfinity, new Vector2(400, 250), true);
                                                  CinamaticTriggers[97] = true;
                                              }
                                              if (!CinamaticTriggers[98] && CinamaticTriggers[97] && timer > 1000 && currentcinimatic == 53)
                                              {
                                                  // Block 98 clears the screen and hides the
                                                  // background, but leaves the lock and the counter as
                                                  // they are. Nothing further in level 2 waits on a
                                                  // step.
                                                  timer = 0;
                                                  ShowTextBackground = false;
                                                  Parent.OutputHandler.Clear();
                                                  CinamaticTriggers[98] = true;
                                              }

                                        }

                                    }

                                }//Level2TriggerCinimatics
                                //game
                                if (Stage3)//MidGame level 3
                                {//Level3TriggerCinimatics

                                         
                                    // In level 3, each flash block requires the previous flag. The
                                    // order is therefore fixed, and the small thresholds only set
                                    // the spacing between flashes.
                                    if (!CinamaticTriggers[65] && CinamaticTriggers[64] && timer > 10)
                                    {
                                        // The first flash needs flag 64, set at step 48 of the
                                        // teleporter dialogue, and a timer above only 10. The
                                        // twelve thresholds up to and including block 76 add to 10
                                        // + 24 + 30 + 20 + 50 + 30 + 50 + 20 + 70 + 80 + 50 + 100
                                        // = 534. The chain lasts at least that long, and longer in
                                        // practice, because each threshold is crossed on a frame
                                        // boundary.
                                        CinamaticTriggers[65] = true;
                                        // PlayerOneMoveLock and CanMove are set as in the level 2
                                        // flashes. CanMove is not released again until block 82.
                                        Parent.PlayerOneMoveLock = true;
                                        RsLib.TriggerFlash(1, Color.White);
                                        timer = 0;
                                        Parent.Player1.CanMove = false;
                                    }
                                    if (!CinamaticTriggers[66] && CinamaticTriggers[65] && timer > 24)
                                    {
                                        CinamaticTriggers[66] = true;
                                        RsLib.TriggerFlash(1, Color.Red);
                                        timer = 0;

                                    }
                                    if (!CinamaticTriggers[67] && CinamaticTriggers[66] && timer > 30)
                                    {
                                        CinamaticTriggers[67] = true;
                                        RsLib.TriggerFlash(2, Color.Red);
                                        timer = 0;
                                    }
                                    if (!CinamaticTriggers[68] && CinamaticTriggers[67] && timer > 20)
                                    {
                                        CinamaticTriggers[68] = true;
                                        RsLib.TriggerFlash(1, Color.Red);
                                        timer = 0;
                                    }
                                    if (!CinamaticTriggers[69] && CinamaticTriggers[68] && timer > 50)
                                    {
                                        CinamaticTriggers[69] = true;
                                        RsLib.TriggerFlash(1, Color.Red);
                                        timer = 0;
                                    }
                                    if (!CinamaticTriggers[70] && CinamaticTriggers[69] && timer > 30)
                                    {
                                        CinamaticTriggers[70] = true;
                                        RsLib.TriggerFlash(1, Color.White);
                                        timer = 0;
                                    }
                                    if (!CinamaticTriggers[71] && CinamaticTriggers[70] && timer > 50)
                                    {
                                        CinamaticTriggers[71] = true;
                                        RsLib.TriggerFlash(1, Color.White);
                                        timer = 0;
                                    }
                                    if (!CinamaticTriggers[72] && CinamaticTriggers[71] && timer > 20)
                                    {
                                        CinamaticTriggers[72] = true;
                                        RsLib.TriggerFlash(1, Color.Red);
                                        timer = 0;
                                    }

                                    if (!CinamaticTriggers[73] && CinamaticTriggers[72] && timer > 70)
                                    {
                                        CinamaticTriggers[73] = true;
                                        RsLib.TriggerFlash(1, Color.White);
                                        timer = 0;
                                    }
                                    if (!CinamaticTriggers[74] && CinamaticTriggers[73] && timer > 80)
                                    {
                                        CinamaticTriggers[74] = true;
                                        RsLib.TriggerFlash(3, Color.White);
                                        timer = 0;
                                    }
                                    if (!CinamaticTriggers[75] && CinamaticTriggers[74] && timer > 50)
                                    {
                                        CinamaticTriggers[75] = true;
                                        RsLib.TriggerFlash(3, Color.Red);
                                        timer = 0;
                                    }
                                    if (!CinamaticTriggers[76] && CinamaticTriggers[75] && timer > 100)
                                    {
                                        CinamaticTriggers[76] = true;
                                        // This block does not reset the timer. The next text can
                                        // appear as soon as the timer passes 1000 on its own.
                                        RsLib.TriggerFlash(255, Color.Red);
                                        // The fade to black begins here. Block 82 starts the
                                        // matching FadeFromColor when the lock is released.
                                        RsLib.FadeToColor(Color.Black);
                                        // Setting 54 discards any presses made earlier in level 3.
                                        currentcinimatic = 54;
                                    }
                                    // Block 76 fired once the timer passed 100 after block 75, and
                                    // it left the timer running. Block 77 therefore fires about
                                    // 900 later without a press.
                                    if (!CinamaticTriggers[77] && CinamaticTriggers[76] && timer > 1000 && currentcinimatic == 54)
                                    {
                                        CinamaticTriggers[77] = true;
                                        ShowTextBackground = true;
                                        Parent.OutputHandler.Clear();
                                        Parent.OutputHandler.WriteMsg("MANY HOURS LATER...", ref time, Color.Yellow, float.PositiveInfinity, Vector2.Zero, true);
                                        Parent.OutputHandler.WriteMsg("[" + GamerServices.Gamer.SignedInGamers[Parent.ProfileOne.Controler].Gamertag + "] Dr Rove, what happend?", ref time, Color.LightBlue, float.PositiveInfinity, Vector2.Zero, true);
                                        RsLib.TriggerFlash(1, Color.Black);
                                        timer = 0;

                                    }
                                    // Blocks 78 and 79 each need one press, to 55 and then to 56.
                                    if (!CinamaticTriggers[78] && timer > 1000 && currentcinimatic == 55)
                                    {
                                        CinamaticTriggers[78] = true;
                                        Parent.OutputHandler.WriteMsg("[Dr Rove] You passed out. The implant you", ref time, Color.White, float.PositiveInfinity, Vector2.Zero, true);
                                        Parent.OutputHandler.WriteMsg("received was too strong for your body to handle.", ref time, Color.White, float.PositiveInfinity, Vector2.Zero, true);
                                        timer = 0;

                                    }


                                    if (!CinamaticTriggers[79] && timer > 1000 && currentcinimatic == 56)
                                    {
                                        // This unlocks the first speed-run level and resets
                                        // stamina to the base value of 100.
                                        Parent.SpeedRunsLevelsUnloced[0] = true;
                                        // Both the maximum and the current value are set, so the
                                        // player does not start level 2 above the new cap. With
                                        // the level 4 values from the opening, the maximum had
                                        // been 120.
                                        Parent.Player1.MaxStaminer = 100;
                                        Parent.Player1.Staminer = 100;
                                        // TheCurrentCampaignLevel is set to 2 directly, while
                                        // this.currentLevel is incremented after the load. The
                                        // ending's reset puts currentLevel back to 1.
                                        Parent.TheCurrentCampaignLevel = 2;
                                        CinamaticTriggers[79] = true;
                                        Parent.OutputHandler.Clear();
                                        Parent.OutputHandler.WriteMsg("We have set the implants to the lowest setting.", ref time, Color.White, float.PositiveInfinity, Vector2.Zero, true);
                                        Parent.OutputHandler.WriteMsg("Everything should work alright now.", ref time, Color.White, float.PositiveInfinity, Vector2.Zero, true);
                                        Parent.OutputHandler.WriteMsg("The implant will automatically level up", ref time, Color.White, float.PositiveInfinity, Vector2.Zero, true);
                                        Parent.OutputHandler.WriteMsg("as your own body gets stronger.", ref time, Color.White, float.PositiveInfinity, Vector2.Zero, true);
                                        Parent.OutputHandler.WriteMsg("This will mean you will have more control", ref time, Color.White, float.PositiveInfinity, Vector2.Zero, true);
                                        Parent.OutputHandler.WriteMsg("over gravity the stronger you get.", ref time, Color.White, float.PositiveInfinity, Vector2.Zero, true);
                                        //readmapdata load gravity game fields over the top
                                        Parent.LevelSavingLoading.Load("content\\Levels\\Campagn\\Level2.map",false,false);
                                        this.currentLevel++;
                                        //save
                                        if (Parent.DeviceHander.GotDevice == 2)
                                        {
                                            // SavePlayerDataToFile is called only when GotDevice
                                            // is 2, and only after the unlock, the campaign level
                                            // and currentLevel have been updated. For any other
                                            // value no save is attempted here, and the player
                                            // setup below runs either way.
                                            SavePlayerDataToFile();
                                        }
                 
                                             Parent.GameMode = true;
                                        Parent.Player1.body.Enabled = true;
                                        Parent.Player1.body.Position = Parent.Player1StartLoc;
                                        Parent.Player1.Helth = 100;
                                        Parent.Player1.body.Rotation = 0;
                                        // CreateLevelStart is called only at this second load. The
                                        // level 1 load in block 8 runs the same setup without it.
                                        Parent.CreateLevelStart();
                                        Parent.CurrentTimeRun = TimeSpan.Zero;
                                        StartLevel = 30;
                                        // CanMove stays false through the rest of this script,
                                        // until block 82 sets it true as the lock ends.
                                        Parent.Player1.CanMove = false;
                                        // The stats are replaced with a fresh object, which drops
                                        // the level 4 values set at the start of the opening.
                                        Parent.Player1.Stats = new PlayerStatsClass();
                                        timer = 0;
                                    }
                                    // Any step from 57 upward triggers this block, which then
                                    // forces the step to 57 so that one press leads to 58.
                                    if (!CinamaticTriggers[80] && timer > 1000 && currentcinimatic >= 57)
                                    {
                                        CinamaticTriggers[80] = true;
                                        Parent.OutputHandler.WriteMsg("You can keep an eye on the level of your ", ref time, Color.Yellow, float.PositiveInfinity, Vector2.Zero, true);
                                        Parent.OutputHandler.WriteMsg("abilities by pressing down the back button.  ", ref time, Color.Yellow, float.PositiveInfinity, Vector2.Zero, true);
                                        RsLib.TriggerFlash(1, Color.Black);
                                        timer = 0;
                                        currentcinimatic = 57;
                                    }
                                    // Block 81 leaves the timer running, and block 82 below needs
                                    // only flag 81 and the same delay. Both fire on one frame, one
                                    // press after block 80, so the screen is cleared and the lock
                                    // released together.
                                    if (!CinamaticTriggers[81] && CinamaticTriggers[80] && timer > 1000 && currentcinimatic == 58)
                                    {
                                        CinamaticTriggers[81] = true;

                                        Parent.OutputHandler.Clear();
                                    }
                                    // This is the last block of the main story. It needs no step
                                    // value and ends the cutscene lock, so normal play resumes.
                                    if (!CinamaticTriggers[82] && CinamaticTriggers[81] && timer > 1000)
                                    {
                                        CinamaticTriggers[82] = true;//is the last trigger 
                                        // From the next frame, the whole method does nothing until
                                        // CimimaticLockOut is set again, which this method never
                                        // does.
                                        CimimaticLockOut= false;
                                        //allow player to play

                                        Parent.Player1.CanMove = true;
                                     RsLib.FadeFromColor();
                                        ShowTextBackground = false;

                                    }
                                }//Level3TriggerCinimatics

                            }//MainStoryTriggers

                        }
                        else
                        {
                            // Here FoundDrRove chooses between the explosion sequence and the talk
                            // after the search. Neither it nor DrRoveNeedHelp is set true anywhere
                            // in this method.
                            if (!FoundDrRove)
                            {


                                // This first frame resets the timer and sets the step to 60. The
                                // explosion blocks after it are purely timed and ignore the step.
                                if (!CinamaticTriggers[83])
                                {
                                    timer = 0;
                                    CinamaticTriggers[83] = true;
                                    Parent.PlayerOneMoveLock = true;
                                    Parent.Soundsystem.EffectSystem.PlayExplotion(2);
                                    Parent.Player1Camera.ShakeCam(40);
                                    currentcinimatic = 60;
                                }
                                // These timed blocks follow the same smallest-threshold rule as
                                // the flashes. Block 84 fires at 1000 after block 83, block 85 at
                                // 2000 after that, and block 86 at 2500, so the big explosion
                                // comes about 5500 after the first.
                                if (!CinamaticTriggers[84] && timer > 1000)
                                {
                                    timer = 0;
                                    CinamaticTriggers[84] = true;
                                    Parent.Soundsystem.EffectSystem.PlayExplotion(3);
                                    Parent.Player1Camera.ShakeCam(30);
                                }
                                if (!CinamaticTriggers[85] && timer > 2000)
                                {
                                    timer = 0;
                                    CinamaticTriggers[85] = true;
                                    Parent.Soundsystem.EffectSystem.PlayExplotion(2);
                                    Parent.Player1Camera.ShakeCam(50);
                                }
                                if (!CinamaticTriggers[86] && timer > 2500)
                                {
                                    timer = 0;
                                    CinamaticTriggers[86] = true;
                                    Parent.Soundsystem.EffectSystem.BigExsplotion();
                                    Parent.Player1Camera.ShakeCam(220);
                                    Parent.GameGravityFields[0].on = false;
                                    // At the big explosion, gravity field 0 is switched off and
                                    // teleporter 0 is relinked to 4. This changes the route the
                                    // player takes next.
                                    Parent.GameTeleporters[0].SetLinkTo(4);
                                    // Presses are accepted whenever the timer passes 1000 between
                                    // the explosions, but this assignment overrides them. The
                                    // dialogue therefore always starts from step 61, and block 87
                                    // follows one delay later without a press.
                                    currentcinimatic = 61;
                                }
                                if (!CinamaticTriggers[87] && timer > 1000&&currentcinimatic==61)
                                {
                                    timer = 0;
                                    CinamaticTriggers[87] = true;
                                    ShowTextBackground = true;
                                    Parent.OutputHandler.Clear();
                                    // PlayerOneMoveLock was already set in block 83. CanMove is
                                    // cleared as well for the dialogue and restored at block 94.
                                    Parent.Player1.CanMove = false;
                                    Parent.OutputHandler.WriteMsg("Huh?", ref time, Color.LightBlue, float.PositiveInfinity, new Vector2(400, 250), true);
                                    Parent.OutputHandler.WriteMsg("What was that?", ref time, Color.LightBlue, float.PositiveInfinity, new Vector2(400, 280), true);
                                }
                                if (!CinamaticTriggers[88] && timer > 1000 && currentcinimatic == 62)
                                {
                                    timer = 0;
                                    CinamaticTriggers[88] = true;
                                    Parent.OutputHandler.WriteMsg("Dr Rove...", ref time, Color.LightBlue, float.PositiveInfinity, new Vector2(400, 310), true);


                                }
                                // Flag 99 serves step 63, between flags 88 and 89, so the flag
                                // indices in this branch do not follow step order.
                                if (!CinamaticTriggers[99] && timer > 1000 && currentcinimatic == 63)
                                {
                                    timer = 0;
                                    CinamaticTriggers[99] = true;
                                    Parent.OutputHandler.WriteMsg("Dr Rove are you there??", ref time, Color.LightBlue, float.PositiveInfinity, new Vector2(400, 340), true);


                                }
                                if (!CinamaticTriggers[89] && timer > 1000 && currentcinimatic == 64)
                                {
                                    timer = 0;
                                    CinamaticTriggers[89] = true;
                                    Parent.OutputHandler.WriteMsg("...", ref time, Color.LightBlue, float.PositiveInfinity, new Vector2(400, 370), true);


                                }
                                // Block 90 clears the screen and begins a new stack at 250 for the
                                // broken transmission.
                                if (!CinamaticTriggers[90] && timer > 1000 && currentcinimatic == 65)
                                {
                                    timer = 0;
                                    CinamaticTriggers[90] = true;
                                    Parent.OutputHandler.Clear();
                                    Parent.OutputHandler.WriteMsg("[Dr Rove] You mu.. s..p it!", ref time, Color.White, float.PositiveInfinity, new Vector2(400, 250), true);


                                }
                                if (!CinamaticTriggers[91] && timer > 1000 && currentcinimatic == 66)
                                {
                                    timer = 0;
                                    CinamaticTriggers[91] = true;
                                    Parent.OutputHandler.WriteMsg("Sto.. ...", ref time, Color.White, float.PositiveInfinity, new Vector2(400, 280), true);


                                }
                                // Blocks 91 and 92 continue the stack at 280 and 310 after block
                                // 90's clear.
                                if (!CinamaticTriggers[92] && timer > 1000 && currentcinimatic == 67)
                                {
                                    timer = 0;
                                    CinamaticTriggers[92] = true;
                                    Parent.OutputHandler.WriteMsg("Dr Rove, Dr Rove!!!", ref time, Color.LightBlue, float.PositiveInfinity, new Vector2(400, 310), true);


                                }

                                // Block 93 ends the exchange with a Yellow objective line at 410,
                                // set apart from the stack above it.
                                if (!CinamaticTriggers[93] && timer > 1000 && currentcinimatic == 68)
                                {
                                    timer = 0;
                                    CinamaticTriggers[93] = true;
                                    Parent.OutputHandler.Clear();
                                    Parent.OutputHandler.WriteMsg("The intercom must have been damaged in.", ref time, Color.LightBlue, float.PositiveInfinity, new Vector2(400, 250), true);
                                    Parent.OutputHandler.WriteMsg("the explosion. I must locate him and ", ref time, Color.LightBlue, float.PositiveInfinity, new Vector2(400, 280), true);
                                    Parent.OutputHandler.WriteMsg("find out what he was on about.", ref time, Color.LightBlue, float.PositiveInfinity, new Vector2(400, 310), true);
                                    Parent.OutputHandler.WriteMsg("Locate Dr Rove.", ref time, Color.Yellow, float.PositiveInfinity, new Vector2(400, 410), true);

                                }


                                if (!CinamaticTriggers[94] && timer > 1000 && currentcinimatic == 69)
                                {
                                    CinamaticTriggers[94] = true;
                                    ShowTextBackground = false;
                                    // Releasing the lock here ends the explosion cutscene and
                                    // starts the search for Dr Rove.
                                    CimimaticLockOut= false;
                                    Parent.Player1.CanMove = true;
                                    Parent.OutputHandler.Clear();
                                }
                            }
                            else
                            {
                                // FoundDrRove is set outside this method. This dialogue is
                                // therefore reached only after the search.
                                if (!CinamaticTriggers[100]&&FoundDrRove)
                                {
                                    CinamaticTriggers[100] = true;
                                    ShowTextBackground = true;
                                    Parent.OutputHandler.Clear();
                                    Parent.OutputHandler.WriteMsg("Dr Rove, Stay there i'll get help.", ref time, Color.LightBlue, float.PositiveInfinity, new Vector2(400, 250), true);
                                    currentcinimatic = 70;
                                    Parent.Player1.CanMove = false;

                                    timer = 0;
                                }
                                // These steps test "greater than" rather than "equal". Extra
                                // presses do not stall the dialogue, but because every block
                                // resets the timer, at most one line fires per second, earliest
                                // unfired first.
                                if (!CinamaticTriggers[101] && timer > 1000&& currentcinimatic >71)
                                {
                                    // From step 70, the first accepted press gives 71, which no
                                    // block here takes because the test is "above 71". The second
                                    // press gives 72 and shows block 101. After that, each press
                                    // lets the next unfired line through once the delay has
                                    // passed.
                                    CinamaticTriggers[101] = true;
                                    Parent.OutputHandler.Clear();
                                    Parent.OutputHandler.WriteMsg("Stay here? I'm hardly going to go anywhere!!", ref time, Color.White, float.PositiveInfinity, new Vector2(400, 250), true);
                                    Parent.OutputHandler.WriteMsg("Ok, ok I'll go and get help.", ref time, Color.LightBlue, float.PositiveInfinity, new Vector2(400, 280), true);

                                    timer = 0;
                                }
                                if (!CinamaticTriggers[102] && timer > 1000 && currentcinimatic > 72)
                                {
                                    CinamaticTriggers[102] = true;
                                    Parent.OutputHandler.WriteMsg("There's no time. You must stop it!", ref time, Color.White, float.PositiveInfinity, new Vector2(400, 310), true);

                                    timer = 0;
                                }
                                if (!CinamaticTriggers[103] && timer > 1000 && currentcinimatic > 73)
                                {
                                    CinamaticTriggers[103] = true;
                                    Parent.OutputHandler.Clear();
                                    Parent.OutputHandler.WriteMsg("Stop what?", ref time, Color.LightBlue, float.PositiveInfinity, new Vector2(400, 250), true);

                                    timer = 0;
                                }
                                if (!CinamaticTriggers[104] && timer > 1000 && currentcinimatic > 74)
                                {
                                    CinamaticTriggers[104] = true;
                                    Parent.OutputHandler.WriteMsg("The lab exploding!", ref time, Color.White, float.PositiveInfinity, new Vector2(400, 280), true);

                                    timer = 0;
                                }

                                if (!CinamaticTriggers[105] && timer > 1000 && currentcinimatic > 75)
                                {
                                    CinamaticTriggers[105] = true;
                                    Parent.OutputHandler.WriteMsg("How is the lab going to be destroyed?", ref time, Color.LightBlue, float.PositiveInfinity, new Vector2(400, 310), true);
                                    Parent.OutputHandler.WriteMsg("How am I supposed to save it?", ref time, Color.LightBlue, float.PositiveInfinity, new Vector2(400, 340), true);

                                    timer = 0;
                                }

                                if (!CinamaticTriggers[106] && timer > 1000 && currentcinimatic > 76)
                                {
                                    CinamaticTriggers[106] = true;
                                    Parent.OutputHandler.Clear();
                                    Parent.OutputHandler.WriteMsg("You need to switch off the power to one our", ref time, Color.White, float.PositiveInfinity, new Vector2(400, 250), true);
                                    Parent.OutputHandler.WriteMsg("gravity generators. It is located in the basement.", ref time, Color.White, float.PositiveInfinity, new Vector2(400, 280), true);

                                    timer = 0;
                                }

                                if (!CinamaticTriggers[107] && timer > 1000 && currentcinimatic > 77)
                                {

                                    CinamaticTriggers[107] = true;
                                    Parent.OutputHandler.WriteMsg("Why do I need to do this?", ref time, Color.LightBlue, float.PositiveInfinity, new Vector2(400, 310), true);

                                    timer = 0;
                                }


                                if (!CinamaticTriggers[108] && timer > 1000 && currentcinimatic > 78)
                                {
                                    CinamaticTriggers[108] = true;
                                    Parent.OutputHandler.Clear();
                                    Parent.OutputHandler.WriteMsg("Because the explosion has overloaded", ref time, Color.White, float.PositiveInfinity, new Vector2(400, 250), true);
                                    Parent.OutputHandler.WriteMsg("the gravity generator.", ref time, Color.White, float.PositiveInfinity, new Vector2(400, 280), true);
                                    Parent.OutputHandler.WriteMsg("The explosion could take out", ref time, Color.White, float.PositiveInfinity, new Vector2(400, 310), true);
                                    Parent.OutputHandler.WriteMsg("the entire city!", ref time, Color.White, float.PositiveInfinity, new Vector2(400, 340), true);

                                    timer = 0;
                                }
                                if (!CinamaticTriggers[109] && timer > 1000 && currentcinimatic > 79)
                                {
                                    CinamaticTriggers[109] = true;
                                    Parent.OutputHandler.Clear();
                                    Parent.OutputHandler.WriteMsg("Ok. So, where is the switch?", ref time, Color.LightBlue, float.PositiveInfinity, new Vector2(400, 250), true);

                                    timer = 0;
                                }
                                // Block 110 is the longest entry, six lines from 280 to 430. It
                                // does not clear, so it sits below the question that block 109
                                // wrote at 250.
                                if (!CinamaticTriggers[110] && timer > 1000 && currentcinimatic > 80)
                                {
                                    CinamaticTriggers[110] = true;
                                    Parent.OutputHandler.WriteMsg("The master switch is located at the base", ref time, Color.White, float.PositiveInfinity, new Vector2(400, 280), true);
                                    Parent.OutputHandler.WriteMsg("of this facilty. However, it is heavily", ref time, Color.White, float.PositiveInfinity, new Vector2(400, 310), true);
                                    Parent.OutputHandler.WriteMsg("guarded. The soldiers will shoot you", ref time, Color.White, float.PositiveInfinity, new Vector2(400, 340), true);
                                    Parent.OutputHandler.WriteMsg("with stun guns if they catch you.", ref time, Color.White, float.PositiveInfinity, new Vector2(400, 370), true);
                                    Parent.OutputHandler.WriteMsg("You may be able to disorientate the soldiers", ref time, Color.White, float.PositiveInfinity, new Vector2(400, 400), true);
                                    Parent.OutputHandler.WriteMsg("briefly by changing the gravity around them.", ref time, Color.White, float.PositiveInfinity, new Vector2(400, 430), true);
                                    timer = 0;

                                }

                                if (!CinamaticTriggers[111] && timer > 1000 && currentcinimatic > 81)
                                {
                                    CinamaticTriggers[111] = true;
                                    Parent.OutputHandler.Clear();
                                    Parent.OutputHandler.WriteMsg("I'll see what I can do.", ref time, Color.LightBlue, float.PositiveInfinity, new Vector2(400, 250), true);
                                    timer = 0;

                                }

                                // Block 112 clears the screen before writing at 280, which leaves
                                // the space at 250 empty. Block 113 then adds its line at 340.
                                if (!CinamaticTriggers[112] && timer > 1000 && currentcinimatic > 82)
                                {
                                    CinamaticTriggers[112] = true;
                                    Parent.OutputHandler.Clear();
                                    Parent.OutputHandler.WriteMsg("Good. ...Cough...Cough...urggghhh..", ref time, Color.White, float.PositiveInfinity, new Vector2(400, 280), true);
                                    Parent.OutputHandler.WriteMsg("...............", ref time, Color.White, float.PositiveInfinity, new Vector2(400, 310), true);


                                    timer = 0;
                                }
                                if (!CinamaticTriggers[113] && timer > 1000 && currentcinimatic > 83)
                                {
                                    CinamaticTriggers[113] = true;
                                    Parent.OutputHandler.WriteMsg("He's gone. Now it's down to me.", ref time, Color.LightBlue, float.PositiveInfinity, new Vector2(400, 340), true);

                                    timer = 0;
                                }

                                if (!CinamaticTriggers[114] && timer > 1000 && currentcinimatic > 84)
                                {
                                    CinamaticTriggers[114] = true;
                                    // Movement is restored here, but the lock stays set.
                                    Parent.Player1.CanMove = true;
                                    //pass back to game
                                    ShowTextBackground = false;
                                    // The lock stays set after this, so presses keep raising the
                                    // counter, but no block in this branch reads a value above 84.
                                    Parent.OutputHandler.Clear();
                                }


                            }

                        }//MainPath
                    }
                    else//Handlre hit reset
                    {
                        // This branch runs after the reset switch is hit. Its first frame resets
                        // the timer and sets the step to 85.
                        if (!CinamaticTriggers[115])
                        {
                            // Block 115 writes the first alarm line without clearing the screen,
                            // and blocks movement for the whole alarm.
                            CinamaticTriggers[115] = true;
                            Parent.Player1.CanMove = false;
                            ShowTextBackground = true;
                            Parent.OutputHandler.WriteMsg("Power Generator 1 Powering Down...", ref time, Color.Yellow, float.PositiveInfinity, new Vector2(400, 250), true);
                            // Setting 85 discards any counter value left from earlier chapters, so
                            // the next press gives 86 for block 116.
                            currentcinimatic = 85;
                            timer = 0;
                        }
                        // Blocks 116 to 121 each need one press and the delay, at steps 86 to 91.
                        // Blocks 116 and 117 clear CanMove again. Every alarm line except block
                        // 118's is added to the stack without clearing.
                        if (!CinamaticTriggers[116] && timer > 1000&&currentcinimatic==86)
                        {
                            CinamaticTriggers[116] = true;
                            Parent.Player1.CanMove = false;
                            ShowTextBackground = true;
                            Parent.OutputHandler.WriteMsg("Gravity Field GFG 001 Failure!", ref time, Color.Yellow, float.PositiveInfinity, new Vector2(400, 280), true);
                            timer = 0;
                        }
                        if (!CinamaticTriggers[117] && timer > 1000&&currentcinimatic==87)
                        {
                            CinamaticTriggers[117] = true;
                            Parent.Player1.CanMove = false;
                            ShowTextBackground = true;
                            Parent.OutputHandler.WriteMsg("Unauthorised Access.", ref time, Color.Yellow, float.PositiveInfinity, new Vector2(400, 310), true);
                            timer = 0;
                        }
                        if (!CinamaticTriggers[118] && timer > 1000 && currentcinimatic == 88)
                        {
                            CinamaticTriggers[118] = true;
                            ShowTextBackground = true;
                            Parent.OutputHandler.Clear();
                            // Block 118 clears the screen and restarts the stack at 250 for the
                            // intruder alerts.
                            Parent.OutputHandler.WriteMsg("Intruder Alert In Generator Room.", ref time, Color.Yellow, float.PositiveInfinity, new Vector2(400, 250), true);
                            timer = 0;
                        }
                        if (!CinamaticTriggers[119] && timer > 1000 && currentcinimatic == 89)
                        {
                            CinamaticTriggers[119] = true;
                            ShowTextBackground = true;
                            Parent.OutputHandler.WriteMsg("Intruder Alert.", ref time, Color.Yellow, float.PositiveInfinity, new Vector2(400, 280), true);
                            timer = 0;
                        }
                        if (!CinamaticTriggers[120] && timer > 1000 && currentcinimatic == 90)
                        {
                            CinamaticTriggers[120] = true;
                            ShowTextBackground = true;
                            // The player's own line follows in LightBlue after the Yellow system
                            // alerts, and the next press ends the alarm.
                            Parent.OutputHandler.WriteMsg("I must get back to the surface.", ref time, Color.LightBlue, float.PositiveInfinity, new Vector2(400, 310), true);
                            timer = 0;

                        }
                    
                         if (!CinamaticTriggers[121] && timer > 1000 && currentcinimatic == 91)
                         {
                             CinamaticTriggers[121] = true;
                             ShowTextBackground = false;
                             // Clearing the lock returns the player to play for the escape to the
                             // surface.
                             CimimaticLockOut = false;
                             // The screen is cleared and the timer restarted as the lock is
                             // released, so no alarm text is left on screen during the escape.
                             Parent.OutputHandler.Clear();
                             timer = 0;
                         }
                    }


                }
                else//Conclusion
                {
                    // This is the ending. Its first frame sets the step to 92 and restarts the
                    // timer.
                    if (!CinamaticTriggers[122])
                    {
                        CinamaticTriggers[122] = true;
                        ShowTextBackground = true;
                        Parent.OutputHandler.Clear();
                        timer = 0;
                        currentcinimatic = 92;
                        Parent.OutputHandler.WriteMsg("[Dr Rove] Hello " + GamerServices.Gamer.SignedInGamers[Parent.ProfileOne.Controler].Gamertag, ref time, Color.White, float.PositiveInfinity, new Vector2(400, 250), true);
                    }
                    // Steps 93 to 100 each need one press after the delay. Every block in the
                    // ending sets ShowTextBackground and restarts the timer, so presses take
                    // effect at most once per delay.
                    if (!CinamaticTriggers[123] && timer > 1000 && currentcinimatic == 93)
                    {
                        CinamaticTriggers[123] = true;
                        ShowTextBackground = true;
                        timer = 0;
                        Parent.OutputHandler.WriteMsg("Dr Rove? But how? But? I saw you die.", ref time, Color.LightBlue, float.PositiveInfinity, new Vector2(400, 280), true);
                    }
                    // Block 124 clears the screen before writing its three-line stack from 250 to
                    // 310. Block 123's reply had been added below the greeting at 280 without a
                    // clear.
                    if (!CinamaticTriggers[124] && timer > 1000 && currentcinimatic == 94)
                    {
                        CinamaticTriggers[124] = true;
                        ShowTextBackground = true;
                        Parent.OutputHandler.Clear();
                        timer = 0;
                        Parent.OutputHandler.WriteMsg("No you thought I died. It was necessary", ref time, Color.White, float.PositiveInfinity, new Vector2(400, 250), true);
                        Parent.OutputHandler.WriteMsg("for you to think this, so that we could", ref time, Color.White, float.PositiveInfinity, new Vector2(400, 280), true);
                        Parent.OutputHandler.WriteMsg("see how you handled yourself under pressure.", ref time, Color.White, float.PositiveInfinity, new Vector2(400, 310), true);
                    }
                    if (!CinamaticTriggers[125] && timer > 1000 && currentcinimatic == 95)
                    {
                        CinamaticTriggers[125] = true;
                        ShowTextBackground = true;
                        Parent.OutputHandler.Clear();
                        timer = 0;
                        Parent.OutputHandler.Clear();
                        Parent.OutputHandler.WriteMsg("So I did not just save the lab?", ref time, Color.LightBlue, float.PositiveInfinity, new Vector2(400, 250), true);
                    }
                    if (!CinamaticTriggers[126] && timer > 1000 && currentcinimatic == 96)
                    {
                        CinamaticTriggers[126] = true;
                        ShowTextBackground = true;
                        Parent.OutputHandler.Clear();
                        timer = 0;
                        Parent.OutputHandler.WriteMsg("Afraid not.", ref time, Color.White, float.PositiveInfinity, new Vector2(400, 280), true);
                        Parent.OutputHandler.WriteMsg("But you passed the test.", ref time, Color.White, float.PositiveInfinity, new Vector2(400, 310), true);
                        Parent.OutputHandler.WriteMsg("Next step the real missions.", ref time, Color.White, float.PositiveInfinity, new Vector2(400, 340), true);

                    }
                    if (!CinamaticTriggers[127] && timer > 1000 && currentcinimatic == 97)
                    {
                        CinamaticTriggers[127] = true;
                        ShowTextBackground = true;
                        Parent.OutputHandler.Clear();
                        timer = 0;
                        Parent.OutputHandler.WriteMsg("I can't wait!", ref time, Color.LightBlue, float.PositiveInfinity, new Vector2(400, 250), true);
                        // The fade to black starts under the last line of dialogue, before "The
                        // End" appears.
                        RsLib.FadeToColor(Color.Black);
                    }
                    // Block 128 grants the reward, one press after the fade began in block 127.
                    if (!CinamaticTriggers[128] && timer > 1000 && currentcinimatic == 98)
                    {
                        CinamaticTriggers[128] = true;
                        ShowTextBackground = true;
                        Parent.OutputHandler.Clear();
                        timer = 0;
                        Parent.OutputHandler.WriteMsg("The End", ref time, Color.Yellow, float.PositiveInfinity, new Vector2(400, 280), true);
                        // The experience reward is Difficulty × 2000 + 100. For example,
                        // Difficulty 1 gives 2100, added to each of the three stats.
                        Parent.OutputHandler.WriteMsg("Exp Gained + "+((Parent.Difficulty*2000f)+100).ToString(), ref time, Color.Yellow, float.PositiveInfinity, new Vector2(400, 350), true);
                       // The amount is computed four times with the same formula: once for the
                       // displayed text and once for each GainExp call. The message and the three
                       // rewards must be changed together to stay in agreement.
                       Parent.Player1.Stats.GravityProject.GainExp((2000f * Parent.Difficulty) + 100);
                       Parent.Player1.Stats.GravitySelf.GainExp((2000f * Parent.Difficulty) + 100);
                       Parent.Player1.Stats.Staminer.GainExp((2000f * Parent.Difficulty) + 100);

                    }

                    if (!CinamaticTriggers[129] && timer > 1000 && currentcinimatic == 99)
                    {
                        CinamaticTriggers[129] = true;
                        ShowTextBackground = true;
                        Parent.OutputHandler.Clear();
                        timer = 0;
                        // This screen uses its own layout, starting at 200, 150 rather than the
                        // 400, 250 used by the rest of the script.
                        Parent.OutputHandler.WriteMsg("Thank you for playing", ref time, Color.Yellow, float.PositiveInfinity, new Vector2(200, 150), true);
                        Parent.OutputHandler.WriteMsg("For hits and tips please visit", ref time, Color.Yellow, float.PositiveInfinity, new Vector2(200, 200), true);
                        Parent.OutputHandler.WriteMsg("www.studio.example/gravity", ref time, Color.Yellow, float.PositiveInfinity, new Vector2(200, 230), true);

                    }
                    // Block 130 runs the reset one press after the thank-you screen.
                    if (!CinamaticTriggers[130] && timer > 1000 && currentcinimatic == 100)
                    {
                        CinamaticTriggers[130] = true;
                        ShowTextBackground = true;
                        Parent.OutputHandler.Clear();
                        timer = 0;
                        // GameMode is set false again unconditionally before the menu change.
                        if (!Parent.LevelEditorMode)
                        {
                            Parent.GameMode = false;
                        }
                        // currentLevel goes back to 1, undoing the increment made at the second
                        // level load.
                        currentLevel = 1;
                        // Only the flags from 30 up to 199 are cleared, and
                        // lower indices keep their values. The array must hold at least 200
                        // entries.
                        for (int i = 30; i < 200; i++)
                        {
                            CinamaticTriggers[i] = false;
                        }
                        // Every story flag goes back to its starting value, so a new playthrough
                        // begins from the opening step.
                        currentcinimatic = 0;
                        // With the counter at 0, the first accepted press of a new opening gives
                        // 1, the step that block 1 waits on.
                        HaveMovedLeft = false;
                        HaveMovedRight = false;
                        HaveLookedUp = false;
                        HaveLookedDown = false;
                        AtGravitySelfPoint = false;
                        CompleateGravitySelfPoint = false;
                        HaveSuvivedDrop = false;
                        SkipGravityBending = false;
                        Stage2 = false;
                        Stage3 = false;
                        CimimaticLockOut = false;

                        DrRoveNeedHelp = false;
                        DrRoveDieing = false;
                        DrRoveDead = false;
                        tryingtokillme = false;
                        FoundDrRove = false;
                        HitResetSwitch = false;
                        CompleatedGame = false;
                        ShowTextBackground = false;
                        // Any fade left over from the ending is cleared so the menu is drawn
                        // normally.
                        RsLib.ClearFade();
                        Parent.GameMode = false;
                        // CurrentMenu is switched last, after all story state has been reset and
                        // GameMode is off.
                        CurrentMenu = "singleplayer";

                    }

                }




                // This side script runs alongside whichever story branch is active. It is driven
                // by GravityFlip, which is set outside this method.
                if (GravityFlip)
                {
                    // Its first flag is 135, since the ending's last step uses 130.
                    if (!CinamaticTriggers[135])
                    {
                        // Block 135 needs neither a press nor a delay, so the line appears on the
                        // first frame GravityFlip is true. Its timer reset makes the first
                        // side-script press wait a full delay.
                        ShowTextBackground = true;
                        Parent.OutputHandler.Clear();
                        Parent.OutputHandler.WriteMsg("[" + GamerServices.Gamer.SignedInGamers[Parent.ProfileOne.Controler].Gamertag + "] What on earth was that?", ref time, Color.LightBlue, float.PositiveInfinity, new Vector2(400, 250), true);
                        CinamaticTriggers[135] = true;
                        timer = 0;
                    }

                    // The four press checks all read the same press. Each one resets the timer,
                    // and the next one needs the timer above 1000, so one press advances only one
                    // line.
                    if ((Parent.kb.IsKeyDown(Keys.Enter) && Parent.lastkb.IsKeyUp(Keys.Enter))
                    || (Parent.Pad1.Buttons.A == ButtonState.Pressed && Parent.LastPad1.Buttons.A == ButtonState.Released))
                    {
                        // The check at the top of the method reads the same press, so a press
                        // accepted here has also raised currentcinimatic by one. If a main-branch
                        // block at the new step fires first and resets the timer, these side
                        // checks see the timer at zero on that frame and wait for another press. A
                        // press that no main block answers advances both scripts.
                        if (!CinamaticTriggers[131] && timer > 1000)
                        {
                            Parent.OutputHandler.WriteMsg("[Dr Rove] You have just passed through your", ref time, Color.White, float.PositiveInfinity, new Vector2(400, 280), true);
                            Parent.OutputHandler.WriteMsg("first gravity field.", ref time, Color.White, float.PositiveInfinity, new Vector2(400, 310), true);
                            CinamaticTriggers[131] = true;
                            // The timer is shared with the main branch, so this reset also delays
                            // the main script's next timed block by a full delay.
                            timer = 0;
                        }
                    }
                    if ((Parent.kb.IsKeyDown(Keys.Enter) && Parent.lastkb.IsKeyUp(Keys.Enter))
                    || (Parent.Pad1.Buttons.A == ButtonState.Pressed && Parent.LastPad1.Buttons.A == ButtonState.Released))
                    {
                        if (!CinamaticTriggers[132] && timer > 1000)
                        {
                            Parent.OutputHandler.Clear();
                            Parent.OutputHandler.WriteMsg("[Dr Rove] You can see gravity particles", ref time, Color.White, float.PositiveInfinity, new Vector2(400, 280), true);
                            Parent.OutputHandler.WriteMsg("all the time.", ref time, Color.White, float.PositiveInfinity, new Vector2(400, 310), true);
                            CinamaticTriggers[132] = true;
                            timer = 0;
                        }

                    }
                    if ((Parent.kb.IsKeyDown(Keys.Enter) && Parent.lastkb.IsKeyUp(Keys.Enter))
                    || (Parent.Pad1.Buttons.A == ButtonState.Pressed && Parent.LastPad1.Buttons.A == ButtonState.Released))
                    {
                        if (!CinamaticTriggers[133] && timer > 1000)
                        {
                            Parent.OutputHandler.Clear();
                            Parent.OutputHandler.WriteMsg("You can see them clearer by pressing 'B'.", ref time, Color.Yellow, float.PositiveInfinity, new Vector2(400, 280), true);
                            Parent.OutputHandler.WriteMsg("You will then see more graviton particles.", ref time, Color.Yellow, float.PositiveInfinity, new Vector2(400, 310), true);
                            Parent.OutputHandler.WriteMsg("The direction the particles flow in is the", ref time, Color.Yellow, float.PositiveInfinity, new Vector2(400, 340), true);
                            Parent.OutputHandler.WriteMsg("direction of gravity in that field.", ref time, Color.Yellow, float.PositiveInfinity, new Vector2(400, 370), true);
                            CinamaticTriggers[133] = true;
                            timer = 0;
                        }
                    }
                    if ((Parent.kb.IsKeyDown(Keys.Enter) && Parent.lastkb.IsKeyUp(Keys.Enter))
                    || (Parent.Pad1.Buttons.A == ButtonState.Pressed && Parent.LastPad1.Buttons.A == ButtonState.Released))
                    {
                        if (!CinamaticTriggers[134] && timer > 1000)
                        {
                            Parent.OutputHandler.Clear();
                            timer = 0;
                            ShowTextBackground = false;
                            // Clearing GravityFlip ends the side script, so its blocks stop being
                            // checked.
                            GravityFlip = false;
                            // Flags 131 to 135 stay set after GravityFlip is cleared. If
                            // GravityFlip is set again before the ending's reset, none of these
                            // lines run; the reset loop clears them along with every flag from 30
                            // up.
                            CinamaticTriggers[134] = true;
                        }
                    }
                }

            }

        }
    }
}
