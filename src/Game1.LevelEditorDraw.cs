/*
 * Draws one frame of the level editor scene in layers. Backdrops with Layer at most 1 come first,
 * then physics objects, switches, turrets and their bullets, soldiers, teleporters and rolling
 * stones. Gravity fields and regions follow, then start markers, then backdrops above Layer 1, and
 * last the editor interface. World positions become screen positions by subtracting
 * Player1Camera.pos, scaled per axis for backdrops. A selected item is tinted red and gets a 410
 * by 100 TaskBar panel of its settings drawn above it. PrintScreenMode hides the editor-only
 * overlays, and the method also changes state: it resets the emitter counters, triggers the turret
 * ring, and clamps and scrolls the file list.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Media;
using ProjectMercury.Emitters;



namespace The_Gravity_Effect_2_The_Rise_Of_The
{
    public partial class Game1: Game
    {
        /// <summary>
        /// time is used for the turret gun sprite and the turret particle ring; the method never
        /// assigns it. Every Draw and DrawString call goes to gameBatch or guiBatch, and neither
        /// batch is begun or ended here, so both must already be between Begin and End.
        /// </summary>
        public void LevelEditorDraw(ref GameTime time)
        {
            // Holds the per-axis factor applied to the camera position for a backdrop. The
            // backdrop loop later in this method reuses it. Example: Layer 0.5, camera at
            // (200,100) and Pos at (0,0) give a draw position of (-100,-50), so the backdrop
            // scrolls at half the camera's speed.
            Vector2 ParalaxMod = Vector2.Zero;
            // Slots up to BackdropPointer may be null and are skipped. This first pass draws only
            // Layer values up to 1; the later pass draws the rest, so they land after everything
            // else.
            for (int i = 0; i < BackdropPointer; i++)
            {
                if (GameBackDrops[i] != null)
                {
                    if (GameBackDrops[i].Layer <= 1f)
                    {
                        ParalaxMod.X = GameBackDrops[i].Layer;
                        ParalaxMod.Y = GameBackDrops[i].Layer;
                        // LockYAxis forces the X factor to 1, and LockXAxis forces the Y factor to
                        // 1. A locked axis follows the camera one to one, like world geometry.
                        if (GameBackDrops[i].LockYAxis)
                        {
                            ParalaxMod.X = 1f;
                        }
                        if (GameBackDrops[i].LockXAxis)
                        {
                            ParalaxMod.Y = 1f;
                        }
                        if (GameBackDrops[i].Selected)
                        {
                            // A selected backdrop is tinted red. The image comes from
                            // BackDropTextures indexed by imgid, so imgid must be a valid index.
                            gameBatch.Draw(TexturePack.BackDropTextures[GameBackDrops[i].imgid], GameBackDrops[i].Pos - Player1Camera.pos * ParalaxMod, Color.Red);
                        }
                        else
                        {
                            gameBatch.Draw(TexturePack.BackDropTextures[GameBackDrops[i].imgid], GameBackDrops[i].Pos - Player1Camera.pos * ParalaxMod, Color.White);
                        }
                    }
                }
            }
            int j, k;
            // For a selected object, only the red sprite is drawn in this loop. An unselected
            // object draws its sprite only when its body is enabled. Its collision vertex dots are
            // drawn either way, and PrintScreenMode does not hide them.
            for (j = 0; j < ObjectPointer; j++)
            {
                if (GameObjects[j] != null)
                {
                    if (GameObjects[j].Selected)
                    {
                        // The destination rectangle puts the body position, minus the camera and
                        // truncated to int, at the sprite's origin. The rectangle's size stretches
                        // the texture to size. The origin center is in texture pixels, and the
                        // sprite rotates around it by body.Rotation.
                        gameBatch.Draw(TexturePack.Textures[GameObjects[j].imgid], new Microsoft.Xna.Framework.Rectangle((int)(GameObjects[j].body.Position.X - Player1Camera.pos.X), (int)(GameObjects[j].body.Position.Y - Player1Camera.pos.Y), (int)GameObjects[j].size.X, (int)GameObjects[j].size.Y), null, Color.Red, GameObjects[j].body.Rotation, GameObjects[j].center, SpriteEffects.None, 0f);
                    }
                    else
                    {
                        if (GameObjects[j].body.Enabled)
                        {
                            gameBatch.Draw(TexturePack.Textures[GameObjects[j].imgid], new Microsoft.Xna.Framework.Rectangle((int)(GameObjects[j].body.Position.X - Player1Camera.pos.X), (int)(GameObjects[j].body.Position.Y - Player1Camera.pos.Y), (int)GameObjects[j].size.X, (int)GameObjects[j].size.Y), null, Color.White, GameObjects[j].body.Rotation, GameObjects[j].center, SpriteEffects.None, 0f);
                        }
                        // Each local collision vertex is rotated by the body's rotation and moved
                        // to the body position and then into screen space. The dot texture's
                        // origin of (2,2) shifts it so the dot sits around that point rather than
                        // hanging below it.
                        for (k = 0; k < GameObjects[j].Col.LocalVertices.Count; k++)
                        {
                            gameBatch.Draw(dottexture, Vector2.Transform(new Vector2(GameObjects[j].Col.LocalVertices[k].X, GameObjects[j].Col.LocalVertices[k].Y), Matrix.CreateRotationZ(GameObjects[j].body.Rotation)) + GameObjects[j].body.Position - Player1Camera.pos, null, Color.White, 0f, new Vector2(2f, 2f), 1f, SpriteEffects.None, 0f);
                        }
                    }
                }
            }
            int l, m;
            // A second pass over the same objects draws the property panels. Every object sprite
            // is issued before any panel, so a panel comes later in the batch than the objects
            // around it.
            for (l = 0; l < ObjectPointer; l++)
            {
                if (GameObjects[l] != null)
                {
                    if (GameObjects[l].Selected)
                    {
                        // The panel's top-left is the body position minus center, 100 pixels up,
                        // in screen space. Example: body at (500,300), center (32,32) and camera
                        // at (100,0) give a panel at (368,168). The three text rows sit 10 pixels
                        // in, at 100, 70 and 40 above the body.
                        gameBatch.Draw(ButtonHandler.TaskBar, new Microsoft.Xna.Framework.Rectangle((int)(GameObjects[l].body.Position.X - Player1Camera.pos.X - GameObjects[l].center.X), (int)(GameObjects[l].body.Position.Y - 100f - Player1Camera.pos.Y - GameObjects[l].center.Y), 410, 100), Color.White);
                        // A non-static body shows its mass as "Weight". A static body shows its
                        // rotation converted from radians to degrees instead. Friction and Bounce
                        // appear in both cases.
                        if (!GameObjects[l].body.IsStatic)
                        {
                            gameBatch.DrawString(FontPack.DebugFont, "Friction: " + GameObjects[l].Col.FrictionCoefficient.ToString(), new Vector2(GameObjects[l].body.Position.X + 10f, GameObjects[l].body.Position.Y - 100f) - Player1Camera.pos - GameObjects[l].center, Color.White);
                            gameBatch.DrawString(FontPack.DebugFont, "Weight: " + GameObjects[l].body.Mass.ToString(), new Vector2(GameObjects[l].body.Position.X + 10f, GameObjects[l].body.Position.Y - 70f) - Player1Camera.pos - GameObjects[l].center, Color.White);
                            gameBatch.DrawString(FontPack.DebugFont, "Bounce: " + GameObjects[l].Col.RestitutionCoefficient.ToString(), new Vector2(GameObjects[l].body.Position.X + 10f, GameObjects[l].body.Position.Y - 40f) - Player1Camera.pos - GameObjects[l].center, Color.White);
                        }
                        else
                        {
                            gameBatch.DrawString(FontPack.DebugFont, "Friction: " + GameObjects[l].Col.FrictionCoefficient.ToString(), new Vector2(GameObjects[l].body.Position.X + 10f, GameObjects[l].body.Position.Y - 100f) - Player1Camera.pos - GameObjects[l].center, Color.White);
                            gameBatch.DrawString(FontPack.DebugFont, "Rotation: " + MathHelper.ToDegrees(GameObjects[l].body.Rotation).ToString(), new Vector2(GameObjects[l].body.Position.X + 10f, GameObjects[l].body.Position.Y - 70f) - Player1Camera.pos - GameObjects[l].center, Color.White);
                            gameBatch.DrawString(FontPack.DebugFont, "Bounce: " + GameObjects[l].Col.RestitutionCoefficient.ToString(), new Vector2(GameObjects[l].body.Position.X + 10f, GameObjects[l].body.Position.Y - 40f) - Player1Camera.pos - GameObjects[l].center, Color.White);
                        }
                        // The selected object's vertex dots are drawn only outside
                        // PrintScreenMode. The unselected dots in the first object loop ignore
                        // this flag.
                        if (!PrintScreenMode)
                        {
                            for (m = 0; m < GameObjects[l].Col.LocalVertices.Count; m++)
                            {
                                gameBatch.Draw(dottexture, Vector2.Transform(new Vector2(GameObjects[l].Col.LocalVertices[m].X, GameObjects[l].Col.LocalVertices[m].Y), Matrix.CreateRotationZ(GameObjects[l].body.Rotation)) + GameObjects[l].body.Position - Player1Camera.pos, null, Color.White, 0f, new Vector2(2f, 2f), 1f, SpriteEffects.None, 0f);
                            }
                        }
                    }
                }
            }
            for (int n = 0; n < SwitchPointer; n++)
            {
                if (GameSwitchs[n] != null)
                {
                    // A selected switch always uses SwitchTexture in red, whatever its Activated
                    // state. Its sprite is drawn at scale 1 around center, with layer depth 1.
                    if (GameSwitchs[n].Selected)
                    {
                        gameBatch.Draw(SwitchTexture, GameSwitchs[n].body.Position - Player1Camera.pos, null, Color.Red, GameSwitchs[n].body.Rotation, GameSwitchs[n].center, 1f, SpriteEffects.None, 1f);
                        // The panel is placed the same way as an object panel. Its rows are Stick
                        // at 100 above, the deactivate timer at 70 above, and Pan at 50 above.
                        gameBatch.Draw(ButtonHandler.TaskBar, new Microsoft.Xna.Framework.Rectangle((int)(GameSwitchs[n].body.Position.X - Player1Camera.pos.X - GameSwitchs[n].center.X), (int)(GameSwitchs[n].body.Position.Y - 100f - Player1Camera.pos.Y - GameSwitchs[n].center.Y), 410, 100), Color.White);
                        if (GameSwitchs[n].StayOn)
                        {
                            gameBatch.DrawString(FontPack.DebugFont, "Stick: On", new Vector2(GameSwitchs[n].body.Position.X + 10f, GameSwitchs[n].body.Position.Y - 100f) - Player1Camera.pos - GameSwitchs[n].center, Color.White);
                        }
                        else
                        {
                            gameBatch.DrawString(FontPack.DebugFont, "Stick: Off", new Vector2(GameSwitchs[n].body.Position.X + 10f, GameSwitchs[n].body.Position.Y - 100f) - Player1Camera.pos - GameSwitchs[n].center, Color.White);
                        }
                        if (GameSwitchs[n].Pan)
                        {
                            gameBatch.DrawString(FontPack.DebugFont, "Pan: On", new Vector2(GameSwitchs[n].body.Position.X + 10f, GameSwitchs[n].body.Position.Y - 50f) - Player1Camera.pos - GameSwitchs[n].center, Color.White);
                        }
                        else
                        {
                            gameBatch.DrawString(FontPack.DebugFont, "Pan: Off", new Vector2(GameSwitchs[n].body.Position.X + 10f, GameSwitchs[n].body.Position.Y - 50f) - Player1Camera.pos - GameSwitchs[n].center, Color.White);
                        }
                        gameBatch.DrawString(FontPack.DebugFont, "Time before Deactiveate: " + GameSwitchs[n].timer.ToString(), new Vector2(GameSwitchs[n].body.Position.X + 10f, GameSwitchs[n].body.Position.Y - 70f) - Player1Camera.pos - GameSwitchs[n].center, Color.White);
                        // point1 and point2 are drawn at their stored coordinates as they are,
                        // without subtracting the camera position. The other switch drawing does
                        // subtract it.
                        gameBatch.Draw(dottexture, GameSwitchs[n].point1, Color.White);
                        gameBatch.Draw(dottexture, GameSwitchs[n].point2, Color.White);
                    }
                    else
                    {
                        // An unselected switch picks its texture from Activated: SwitchTextureOn
                        // when it is activated, SwitchTexture otherwise.
                        if (GameSwitchs[n].Activated)
                        {
                            gameBatch.Draw(SwitchTextureOn, GameSwitchs[n].body.Position - Player1Camera.pos, null, Color.White, GameSwitchs[n].body.Rotation, GameSwitchs[n].center, 1f, SpriteEffects.None, 1f);
                        }
                        else
                        {
                            gameBatch.Draw(SwitchTexture, GameSwitchs[n].body.Position - Player1Camera.pos, null, Color.White, GameSwitchs[n].body.Rotation, GameSwitchs[n].center, 1f, SpriteEffects.None, 1f);
                        }
                    }
                }
            }
            int o, p;
            for (o = 0; o < TurretPointer; o++)
            {
                if (GameTurrets[o] != null)
                {
                    if (GameTurrets[o].Selected)
                    {
                        // The ring emitter is shared by all turrets. Each selected turret sets its
                        // radius to TargetArea and triggers it at the gun body's world position,
                        // with no camera offset. The emitter is then updated with the total game
                        // time in seconds, with 0 as the second argument. The ring's particles are
                        // not rendered in this method.
                        TurretParticalRing.Radius = (float)GameTurrets[o].TargetArea;
                        TurretParticalRing.Trigger(GameTurrets[o].TurretGunBody.Position);
                        TurretParticalRing.Update((float)time.TotalGameTime.TotalSeconds, 0f);
                        // A selected turret's gun is tinted red. The gun body's world position is
                        // moved into screen space and its rotation is applied.
                        TexturePack.TurretGun.Draw(time, gameBatch, GameTurrets[o].TurretGunBody.Position - Player1Camera.pos, Color.Red, 1f, GameTurrets[o].TurretGunBody.Rotation, SpriteEffects.None);
                    }
                    else
                    {
                        TexturePack.TurretGun.Draw(time, gameBatch, GameTurrets[o].TurretGunBody.Position - Player1Camera.pos, Color.White, 1f, GameTurrets[o].TurretGunBody.Rotation, SpriteEffects.None);
                    }
                    // Bullets are read through a fixed 10 slots, so Bullets must hold at least 10
                    // entries. Empty slots are null and skipped.
                    for (p = 0; p < 10; p++)
                    {
                        if (GameTurrets[o].Bullets[p] != null)
                        {
                            // After a Lifetime of 550, a bullet fades: its alpha is 800 minus
                            // Lifetime. Example: a Lifetime of 600 gives alpha 200, and 750 gives
                            // 50. Below that the bullet is drawn fully white.
                            if (GameTurrets[o].Bullets[p].Lifetime > (float)550)
                            {
                                gameBatch.Draw(TexturePack.BulletTexture, GameTurrets[o].Bullets[p].body.Position - Player1Camera.pos, null, new Color((byte)255, (byte)255, (byte)255, (byte)(800f - GameTurrets[o].Bullets[p].Lifetime)), 0f, new Vector2(1f, 1f), 1f, SpriteEffects.None, 0f);
                            }
                            else
                            {
                                gameBatch.Draw(TexturePack.BulletTexture, GameTurrets[o].Bullets[p].body.Position - Player1Camera.pos, null, Color.White, 0f, new Vector2(1f, 1f), 1f, SpriteEffects.None, 0f);
                            }
                        }
                    }
                }
            }
            // Soldiers draw themselves through their own Draw, using the shared gameBatch. This
            // method applies no selection tint or panel to them.
            for (int q = 0; q < SolderPointer; q++)
            {
                if (GameSolders[q] != null)
                {
                    GameSolders[q].Draw(ref gameBatch);
                }
            }
            // Rect is in integer world coordinates. The camera position is truncated to int on
            // each axis before it is subtracted.
            for (int r = 0; r < TeleporterPointer; r++)
            {
                if (GameTeleporters[r] != null)
                {
                    if (GameTeleporters[r].Selected)
                    {
                        gameBatch.Draw(TeleporterTexture, new Microsoft.Xna.Framework.Rectangle(GameTeleporters[r].Rect.X - (int)Player1Camera.pos.X, GameTeleporters[r].Rect.Y - (int)Player1Camera.pos.Y, GameTeleporters[r].Rect.Width, GameTeleporters[r].Rect.Height), Color.Red);
                        // The teleporter panel sits directly above Rect's top-left corner, with no
                        // center adjustment. It shows the array index r as the teleporter's id,
                        // along with the value of LinkToTeliporter.
                        gameBatch.Draw(ButtonHandler.TaskBar, new Microsoft.Xna.Framework.Rectangle((int)((float)GameTeleporters[r].Rect.X - Player1Camera.pos.X), (int)((float)(GameTeleporters[r].Rect.Y - 100) - Player1Camera.pos.Y), 410, 100), Color.White);
                        gameBatch.DrawString(FontPack.DebugFont, "Teleporter Id Number " + r.ToString(), new Vector2((float)(GameTeleporters[r].Rect.X + 10), (float)(GameTeleporters[r].Rect.Y - 100)) - Player1Camera.pos, Color.White);
                        gameBatch.DrawString(FontPack.DebugFont, "Teleport To " + GameTeleporters[r].LinkToTeliporter.ToString(), new Vector2((float)(GameTeleporters[r].Rect.X + 10), (float)(GameTeleporters[r].Rect.Y - 70)) - Player1Camera.pos, Color.White);
                    }
                    else
                    {
                        gameBatch.Draw(TeleporterTexture, new Microsoft.Xna.Framework.Rectangle(GameTeleporters[r].Rect.X - (int)Player1Camera.pos.X, GameTeleporters[r].Rect.Y - (int)Player1Camera.pos.Y, GameTeleporters[r].Rect.Width, GameTeleporters[r].Rect.Height), Color.White);
                    }
                }
            }
            int s;
            // Rolling stones use a single shared texture, drawn around center with the body's
            // rotation. Only the tint depends on Selected.
            for (s = 0; s < rollingstonepointer; s++)
            {
                if (GameRollingStones[s] != null)
                {
                    if (GameRollingStones[s].Selected)
                    {
                        gameBatch.Draw(TexturePack.RollingStonesTexture, GameRollingStones[s].body.Position - Player1Camera.pos, null, Color.Red, GameRollingStones[s].body.Rotation, GameRollingStones[s].center, 1f, SpriteEffects.None, 0f);
                    }
                    else
                    {
                        gameBatch.Draw(TexturePack.RollingStonesTexture, GameRollingStones[s].body.Position - Player1Camera.pos, null, Color.White, GameRollingStones[s].body.Rotation, GameRollingStones[s].center, 1f, SpriteEffects.None, 0f);
                    }
                }
            }
            // NewRect holds a selected rectangular field's bounds in screen space, so they can be
            // tested against ViewPort.
            Microsoft.Xna.Framework.Rectangle NewRect;
            int t, u;
            // Gravity fields and regions are editor overlays, so PrintScreenMode skips them
            // entirely.
            if (!PrintScreenMode)
            {
                // Both emitter counters start at 0 every frame. This method only ever increments
                // the rectangular one, so the circular one stays 0 after this call.
                gravityfieldemitterpointer = 0;
                circulorGravityFieldEmitterPointer = 0;
                for (t = 0; t < gravityfieldpointer; t++)
                {
                    if (GameGravityFields[t] != null)
                    {
                        if (GameGravityFields[t].Selected)
                        {
                            // A selected rectangular field is filled solid red. A selected
                            // circular field keeps the same white texture it has when unselected.
                            if (GameGravityFields[t].RectField)
                            {
                                NewRect = new Microsoft.Xna.Framework.Rectangle(GameGravityFields[t].rect.X - (int)Player1Camera.pos.X, GameGravityFields[t].rect.Y - (int)Player1Camera.pos.Y, GameGravityFields[t].rect.Width, GameGravityFields[t].rect.Height);
                                // A selected rectangular field that overlaps the viewport claims
                                // one emitter slot, up to the 10 there are; later fields are still
                                // drawn.
                                if (ViewPort.Intersects(NewRect) && gravityfieldemitterpointer < MaxGravityFieldEmitters)
                                {
                                    gravityfieldemitterpointer++;
                                }
                                gameBatch.Draw(ButtonHandler.TaskBar, NewRect, Color.Red);
                            }
                            else
                            {
                                // A circular field is a square of side rect.Width centered on
                                // CirPos; rect.Height is ignored. Example: CirPos (400,400), width
                                // 200 and the camera at the origin give the square
                                // (300,300,200,200).
                                gameBatch.Draw(GravityFieldCirclueTexture, new Microsoft.Xna.Framework.Rectangle((int)(GameGravityFields[t].CirPos.X - Player1Camera.pos.X) - GameGravityFields[t].rect.Width / 2, (int)(GameGravityFields[t].CirPos.Y - Player1Camera.pos.Y) - GameGravityFields[t].rect.Width / 2, GameGravityFields[t].rect.Width, GameGravityFields[t].rect.Width), Color.White);
                            }
                            // The panel is placed above rect's top-left corner even for a circular
                            // field, whose drawn circle is centered on CirPos.
                            gameBatch.Draw(ButtonHandler.TaskBar, new Microsoft.Xna.Framework.Rectangle(GameGravityFields[t].rect.X - (int)Player1Camera.pos.X, GameGravityFields[t].rect.Y - 100 - (int)Player1Camera.pos.Y, 410, 100), Color.White);
                            gameBatch.DrawString(FontPack.DebugFont, "Gravity Field Strenth: ", new Vector2((float)(GameGravityFields[t].rect.X + 10), (float)(GameGravityFields[t].rect.Y - 100)) - Player1Camera.pos, Color.White);
                            // The value sits on its own row 100 pixels in, at 80 above. A
                            // rectangular field shows gravity and a circular field shows Strength.
                            // The on/off and camera-rotation rows follow at 55 and 30 above.
                            if (GameGravityFields[t].RectField)
                            {
                                gameBatch.DrawString(FontPack.DebugFont, GameGravityFields[t].gravity.ToString(), new Vector2((float)(GameGravityFields[t].rect.X + 100), (float)(GameGravityFields[t].rect.Y - 80)) - Player1Camera.pos, Color.White);
                            }
                            else
                            {
                                gameBatch.DrawString(FontPack.DebugFont, GameGravityFields[t].Strength.ToString(), new Vector2((float)(GameGravityFields[t].rect.X + 100), (float)(GameGravityFields[t].rect.Y - 80)) - Player1Camera.pos, Color.White);
                            }
                            if (GameGravityFields[t].on)
                            {
                                gameBatch.DrawString(FontPack.DebugFont, "Gravity Field On", new Vector2((float)(GameGravityFields[t].rect.X + 10), (float)(GameGravityFields[t].rect.Y - 55)) - Player1Camera.pos, Color.White);
                            }
                            else
                            {
                                gameBatch.DrawString(FontPack.DebugFont, "Gravity Field Off", new Vector2((float)(GameGravityFields[t].rect.X + 10), (float)(GameGravityFields[t].rect.Y - 55)) - Player1Camera.pos, Color.White);
                            }
                            if (GameGravityFields[t].RotateCam)
                            {
                                gameBatch.DrawString(FontPack.DebugFont, "Rotate Camara", new Vector2((float)(GameGravityFields[t].rect.X + 10), (float)(GameGravityFields[t].rect.Y - 30)) - Player1Camera.pos, Color.White);
                            }
                            else
                            {
                                gameBatch.DrawString(FontPack.DebugFont, "Don't Rotate Camara", new Vector2((float)(GameGravityFields[t].rect.X + 10), (float)(GameGravityFields[t].rect.Y - 30)) - Player1Camera.pos, Color.White);
                            }
                        }
                        else if (GameGravityFields[t].RectField)
                        {
                            // An unselected rectangular field is a translucent fill.
                            gameBatch.Draw(ButtonHandler.TaskBar, new Microsoft.Xna.Framework.Rectangle(GameGravityFields[t].rect.X - (int)Player1Camera.pos.X, GameGravityFields[t].rect.Y - (int)Player1Camera.pos.Y, GameGravityFields[t].rect.Width, GameGravityFields[t].rect.Height), new Color((byte)127, (byte)100, (byte)100, (byte)150));
                        }
                        else
                        {
                            gameBatch.Draw(GravityFieldCirclueTexture, new Microsoft.Xna.Framework.Rectangle((int)(GameGravityFields[t].CirPos.X - Player1Camera.pos.X) - GameGravityFields[t].rect.Width / 2, (int)(GameGravityFields[t].CirPos.Y - Player1Camera.pos.Y) - GameGravityFields[t].rect.Width / 2, GameGravityFields[t].rect.Width, GameGravityFields[t].rect.Width), Color.White);
                        }
                    }
                }
                // Each selected region draws a red fill plus a panel naming its Type. Type values
                // 0 to 3 have labels; any other value gets a panel with no text. Unselected
                // regions are filled blue.
                for (u = 0; u < RegionPointer; u++)
                {
                    if (GameRegions[u] != null)
                    {
                        if (GameRegions[u].Selected)
                        {
                            gameBatch.Draw(ButtonHandler.TaskBar, new Microsoft.Xna.Framework.Rectangle(GameRegions[u].Rect.X - (int)Player1Camera.pos.X, GameRegions[u].Rect.Y - (int)Player1Camera.pos.Y, GameRegions[u].Rect.Width, GameRegions[u].Rect.Height), Color.Red);
                            gameBatch.Draw(ButtonHandler.TaskBar, new Microsoft.Xna.Framework.Rectangle(GameRegions[u].Rect.X - (int)Player1Camera.pos.X, GameRegions[u].Rect.Y - 100 - (int)Player1Camera.pos.Y, 410, 100), Color.White);
                            if (GameRegions[u].Type == 0)
                            {
                                gameBatch.DrawString(FontPack.DebugFont, "Region Type: Check Point", new Vector2((float)(GameRegions[u].Rect.X + 10), (float)(GameRegions[u].Rect.Y - 100)) - Player1Camera.pos, Color.White);
                            }
                            else if (GameRegions[u].Type == 1)
                            {
                                gameBatch.DrawString(FontPack.DebugFont, "Region Type: Text", new Vector2((float)(GameRegions[u].Rect.X + 10), (float)(GameRegions[u].Rect.Y - 100)) - Player1Camera.pos, Color.White);
                            }
                            else if (GameRegions[u].Type == 2)
                            {
                                gameBatch.DrawString(FontPack.DebugFont, "Region Type: Script", new Vector2((float)(GameRegions[u].Rect.X + 10), (float)(GameRegions[u].Rect.Y - 100)) - Player1Camera.pos, Color.White);
                            }
                            else if (GameRegions[u].Type == 3)
                            {
                                gameBatch.DrawString(FontPack.DebugFont, "Region Type: Trigger", new Vector2((float)(GameRegions[u].Rect.X + 10), (float)(GameRegions[u].Rect.Y - 100)) - Player1Camera.pos, Color.White);
                            }
                        }
                        else
                        {
                            gameBatch.Draw(ButtonHandler.TaskBar, new Microsoft.Xna.Framework.Rectangle(GameRegions[u].Rect.X - (int)Player1Camera.pos.X, GameRegions[u].Rect.Y - (int)Player1Camera.pos.Y, GameRegions[u].Rect.Width, GameRegions[u].Rect.Height), Color.Blue);
                        }
                    }
                }
            }
            if (!PrintScreenMode)
            {
                // Start markers are drawn from their top-left, at the stored location minus the
                // camera.
                if (HaveStartLocPlayer1)
                {
                    gameBatch.Draw(Player1StartLocTexture, Player1StartLoc - Player1Camera.pos, Color.White);
                }
                if (HaveStartLocPlayer2)
                {
                    gameBatch.Draw(Player2StartLocTexture, Player2StartLoc - Player1Camera.pos, Color.White);
                }
            }
            // This second backdrop pass recomputes ParalaxMod for every backdrop, including those
            // at Layer 1 or below. The panel below needs the factor for any selected backdrop,
            // whatever its layer.
            for (int v = 0; v < BackdropPointer; v++)
            {
                if (GameBackDrops[v] != null)
                {
                    ParalaxMod.X = GameBackDrops[v].Layer;
                    ParalaxMod.Y = GameBackDrops[v].Layer;
                    if (GameBackDrops[v].LockYAxis)
                    {
                        ParalaxMod.X = 1f;
                    }
                    if (GameBackDrops[v].LockXAxis)
                    {
                        ParalaxMod.Y = 1f;
                    }
                    // Only backdrops above Layer 1 are drawn here. Being issued after the scene,
                    // they can cover it, and with a factor above 1 they move faster than the
                    // camera.
                    if (GameBackDrops[v].Layer > 1f)
                    {
                        if (GameBackDrops[v].Selected)
                        {
                            gameBatch.Draw(TexturePack.BackDropTextures[GameBackDrops[v].imgid], GameBackDrops[v].Pos - Player1Camera.pos * ParalaxMod, Color.Red);
                        }
                        else
                        {
                            gameBatch.Draw(TexturePack.BackDropTextures[GameBackDrops[v].imgid], GameBackDrops[v].Pos - Player1Camera.pos * ParalaxMod, Color.White);
                        }
                    }
                    if (GameBackDrops[v].Selected)
                    {
                        // A selected backdrop's panel sits 100 pixels above the backdrop's
                        // parallax-shifted screen position. The Layer text is 10 pixels in and 90
                        // pixels up from that same position.
                        gameBatch.Draw(ButtonHandler.TaskBar, new Microsoft.Xna.Framework.Rectangle((int)(GameBackDrops[v].Pos.X - Player1Camera.pos.X * ParalaxMod.X), (int)(GameBackDrops[v].Pos.Y - Player1Camera.pos.Y * ParalaxMod.Y) - 100, 410, 100), Color.White);
                        gameBatch.DrawString(FontPack.DebugFont, "Layer: " + GameBackDrops[v].Layer.ToString(), GameBackDrops[v].Pos - Player1Camera.pos * ParalaxMod + new Vector2(10f, -90f), Color.White);
                    }
                }
            }
            int w;
            if (!PrintScreenMode)
            {
                // The editor buttons are hidden while the menu or the file list is open.
                if (!InGameMenu && !LoadFromFile)
                {
                    ButtonHandler.Draw(ref gameBatch, ref time);
                }
                // An empty dragarea means no drag is in progress. A non-empty one is in world
                // coordinates and is drawn shifted by the camera, as a white fill with alpha 50.
                if (dragarea != Microsoft.Xna.Framework.Rectangle.Empty)
                {
                    gameBatch.Draw(ButtonHandler.TaskBar, new Microsoft.Xna.Framework.Rectangle((int)((float)dragarea.X - Player1Camera.pos.X), (int)((float)dragarea.Y - Player1Camera.pos.Y), dragarea.Width, dragarea.Height), new Color((byte)255, (byte)255, (byte)255, (byte)50));
                }
                // The file list is drawn with guiBatch in fixed screen coordinates.
                if (LoadFromFile)
                {
                    // The file list panel is fixed at (200,150) with a size of 880 by 500 on
                    // screen.
                    guiBatch.Draw(ButtonHandler.TaskBar, new Microsoft.Xna.Framework.Rectangle(200, 150, 880, 500), Color.White);
                    // This keeps the selection inside the list. With no file names, the selection
                    // becomes -1.
                    if (filenumberselected >= filenames.Length)
                    {
                        filenumberselected = filenames.Length - 1;
                    }
                    // Rows start at filenameoffset and are spaced 30 pixels
                    // apart. The selected row gets a white face over a black shadow offset by 1,
                    // and every other row is black on black.
                    for (w = filenameoffset; w < filenames.Length; w++)
                    {
                        if (w == filenumberselected)
                        {
                            guiBatch.DrawString(FontPack.DebugFontLarge, filenames[w], new Vector2(301f, (float)(201 + (w - filenameoffset) * 30)), Color.Black);
                            guiBatch.DrawString(FontPack.DebugFontLarge, filenames[w], new Vector2(300f, (float)(200 + (w - filenameoffset) * 30)), Color.White);
                        }
                        else
                        {
                            guiBatch.DrawString(FontPack.DebugFontLarge, filenames[w], new Vector2(301f, (float)(201 + (w - filenameoffset) * 30)), Color.Black);
                            guiBatch.DrawString(FontPack.DebugFontLarge, filenames[w], new Vector2(300f, (float)(200 + (w - filenameoffset) * 30)), Color.Black);
                        }
                        // These scroll checks run once for every row drawn, so the offset can move
                        // several steps in one frame. Example: offset 0 with selection 10 becomes
                        // 1 after row 0 and 2 after row 1, and then the check fails.
                        if (filenumberselected < filenameoffset + 2 && filenameoffset > 0)
                        {
                            filenameoffset--;
                        }
                        if (filenumberselected > filenameoffset + 8)
                        {
                            filenameoffset++;
                        }
                        // The loop stops after drawing the row at offset plus 11. That gives at
                        // most 12 rows, from y 200 to 530 when the offset does not change.
                        if (w > filenameoffset + 10)
                        {
                            break;
                        }
                    }
                    // Each label is drawn twice, black 2 pixels lower and to the right, then
                    // white. Load is paired with the A button icon and Delete with the Y button
                    // icon.
                    guiBatch.DrawString(FontPack.DebugFontExtraLarge, "Load", new Vector2(302f, 582f), Color.Black);
                    guiBatch.DrawString(FontPack.DebugFontExtraLarge, "Load", new Vector2(300f, 580f), Color.White);
                    guiBatch.Draw(buttonA, new Vector2(420f, 580f), Color.White);
                    guiBatch.DrawString(FontPack.DebugFontExtraLarge, "Delete", new Vector2(702f, 582f), Color.Black);
                    guiBatch.DrawString(FontPack.DebugFontExtraLarge, "Delete", new Vector2(700f, 580f), Color.White);
                    guiBatch.Draw(buttonY, new Vector2(850f, 580f), Color.White);
                    guiBatch.DrawString(FontPack.DebugFontExtraLarge, "Load Level", new Vector2(522f, 152f), Color.Black);
                    guiBatch.DrawString(FontPack.DebugFontExtraLarge, "Load Level", new Vector2(520f, 150f), Color.White);
                }
                // The mouse cursor draws on gameBatch except while the in-game menu is open.
                if (!InGameMenu)
                {
                    gameMouse.Draw(ref gameBatch);
                }
                if (deleteobj)
                {
                    // The delete prompt draws on gameBatch in fixed coordinates with no camera
                    // offset.
                    gameBatch.Draw(ButtonHandler.TaskBar, new Microsoft.Xna.Framework.Rectangle(365, 300, 550, 200), new Color((byte)0, (byte)0, (byte)0, (byte)250));
                    gameBatch.DrawString(FontPack.DebugFontLarge, "Do You Wish To Delete?", new Vector2(455f, 340f), Color.White);
                    // Yes is shown beside the A button icon and No beside the B button icon.
                    gameBatch.DrawString(FontPack.DebugFontLarge, "Yes!", new Vector2(465f, 400f), Color.Green);
                    gameBatch.Draw(buttonA, new Vector2(545f, 395f), Color.White);
                    gameBatch.DrawString(FontPack.DebugFontLarge, "No!", new Vector2(665f, 400f), Color.Red);
                    gameBatch.Draw(buttonB, new Vector2(745f, 395f), Color.White);
                }
                // The editor menu is drawn last, so it is issued after all the other editor
                // interface drawing.
                if (InGameMenu)
                {
                    LevelEditorMenuDraw();
                }
            }
        }
    }
}
