/*
 * Handles mouse selection and dragging of placed items across nine item arrays on each call. A
 * fresh click in the top button strip clears every selection. Elsewhere, while no toolbar button
 * is chosen, a fresh click picks at most one item under the cursor in a fixed type order. Holding
 * the button then moves every selected item by the cursor's travel, and a non-empty drag box adds
 * fully enclosed objects. The press stores clickLoc, which the held calls consume and reset, and
 * choosing a toolbar button drops the selection of objects and gravity fields.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Input;
using ProjectMercury;
using ProjectMercury.Emitters;
using ProjectMercury.Modifiers;
using ProjectMercury.Renderers;

using The_Gravity_Effect_2_The_Rise_Of_The;
namespace The_Gravity_Effect_2_The_Rise_Of_The
{
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// A press is the one call where Lbutton is Pressed and lastLbutton is Released, and a hold
        /// is both Pressed; every item array is scanned only below its pointer field, and null
        /// slots are skipped throughout.
        /// </summary>
        public void SelectionHandler()
        {
            #region ButtonDeselectionAndDragbox

            // This branch needs the cursor above StripHeight and the button released on the last
            // call; the else takes over whenever either fails, so a drag that began in the play
            // area keeps running when the cursor passes over the strip.
            if (gameMouse.pos.Y < ButtonHandlerClass.StripHeight && gameMouse.lastLbutton == ButtonState.Released)
            {
                // Only a fresh press in the strip clears selection, and it clears all nine kinds,
                // unlike the toolbar branch at the end, which clears two.
                if (gameMouse.Lbutton == ButtonState.Pressed && gameMouse.lastLbutton == ButtonState.Released)
                {
                    for (int i = 0; i < ObjectPointer; i++)
                    {
                        if (GameObjects[i] != null)
                        {
                            GameObjects[i].Selected = false;
                        }
                    }
                    for (int i = 0; i < SwitchPointer; i++)
                    {
                        if (GameSwitchs[i] != null)
                        {
                            GameSwitchs[i].Selected = false;
                        }
                    }
                    for (int i = 0; i < BackdropPointer; i++)
                    {
                        if (GameBackDrops[i] != null)
                        {
                            GameBackDrops[i].Selected = false;
                        }
                    }
                    for (int i = 0; i < TeleporterPointer; i++)
                    {
                        if (GameTeleporters[i] != null)
                        {
                            GameTeleporters[i].Selected = false;
                        }
                    }
                    for (int i = 0; i < TurretPointer; i++)
                    {
                        if (GameTurrets[i] != null)
                        {
                            GameTurrets[i].Selected = false;
                        }
                    }
                    for (int i = 0; i < RegionPointer; i++)
                    {
                        if (GameRegions[i] != null)
                        {
                            GameRegions[i].Selected = false;
                        }
                    }
                    for (int i = 0; i < rollingstonepointer; i++)
                    {
                        if (GameRollingStones[i] != null)
                        {
                            GameRollingStones[i].Selected = false;
                        }
                    }
                    for (int i = 0; i < gravityfieldpointer; i++)
                    {
                        if (GameGravityFields[i] != null)
                        {
                            GameGravityFields[i].Selected = false;
                        }
                    }
                    for (int i = 0; i < SolderPointer; i++)
                    {
                        if (GameSolders[i] != null)
                        {
                            GameSolders[i].Selected = false;
                        }
                    }
                }
            }
            else if (ButtonHandler.buttonSelect == -1)
            {
                // Clicking and moving are skipped while a drag box is active, so a held button
                // then grows the box selection instead of moving items.
                if (dragarea == Rectangle.Empty)//Bit of RTS logic
                {
                    if (gameMouse.Lbutton == ButtonState.Pressed && gameMouse.lastLbutton == ButtonState.Released)
                    {
                        // anySelected caps a click at one newly selected item, and the first hit
                        // in this loop order wins: switches, turrets, teleporters, objects,
                        // gravity fields, rolling stones, regions, backdrops, soldiers. Most loops
                        // run from the highest index down, so the latest slot wins within a kind;
                        // turrets and regions run upward, so their lowest slot wins.
                        bool anySelected = false;
                        for (int i = SwitchPointer - 1; i >= 0; i--)
                        {
                            if (GameSwitchs[i] != null)
                            {
                                // Clearing happens only when neither LeftShift nor the pad's
                                // LeftShoulder is held, so holding either makes the click add to
                                // the current selection. Without them, clearing still runs for
                                // items scanned after the hit, so every other item ends up
                                // deselected.
                                if (kb.IsKeyUp(Keys.LeftShift))
                                    if (Pad1.Buttons.LeftShoulder == ButtonState.Released)
                                        GameSwitchs[i].Selected = false;

                                if (!anySelected && GameSwitchs[i].Col.Collide(gameMouse.RealGamePos))
                                {
                                    GameSwitchs[i].Selected = true;
                                    anySelected = true;
                                }
                            }
                        }
                        for (int i = 0; i < TurretPointer; i++)
                        {
                            if (GameTurrets[i] != null)
                            {
                                if (kb.IsKeyUp(Keys.LeftShift))
                                    if (Pad1.Buttons.LeftShoulder == ButtonState.Released)
                                        GameTurrets[i].Selected = false;
                                // Turrets are hit-tested on the gun collider only.
                                if (!anySelected && GameTurrets[i].TurretGunCol.Collide(gameMouse.RealGamePos))
                                {
                                    GameTurrets[i].Selected = true;
                                    anySelected = true;
                                }
                            }
                        }
                        for (int i = TeleporterPointer - 1; i >= 0; i--)
                        {

                            if (GameTeleporters[i] != null)
                            {
                                if (kb.IsKeyUp(Keys.LeftShift))
                                    if (Pad1.Buttons.LeftShoulder == ButtonState.Released)
                                        GameTeleporters[i].Selected = false;
                                // Teleporters, gravity fields and regions test their rectangle
                                // against the cursor truncated to whole units, so 12.9 counts as
                                // 12.
                                if (!anySelected && GameTeleporters[i].Rect.Contains(new Point((int)gameMouse.RealGamePos.X, (int)gameMouse.RealGamePos.Y)))
                                {
                                    GameTeleporters[i].Selected = true;
                                    anySelected = true;

                                }
                            }
                        }
                        for (int i = ObjectPointer - 1; i >= 0; i--)
                        {
                            if (GameObjects[i] != null)
                            {
                                if (kb.IsKeyUp(Keys.LeftShift))
                                    if (Pad1.Buttons.LeftShoulder == ButtonState.Released)
                                        GameObjects[i].Selected = false;

                                GetRect((GameObjects[i].body.Position - GameObjects[i].center) - Player1Camera.pos, TexturePack.Textures[GameObjects[i].imgid]);
                                if (!anySelected && GameObjects[i].Col.Collide(gameMouse.RealGamePos))
                                {
                                    GameObjects[i].Selected = true;
                                    anySelected = true;
                                }

                            }
                        }
                        for (int i = gravityfieldpointer - 1; i >= 0; i--)
                        {
                            if (GameGravityFields[i] != null)
                            {
                                if (kb.IsKeyUp(Keys.LeftShift))
                                    if (Pad1.Buttons.LeftShoulder == ButtonState.Released)
                                        GameGravityFields[i].Selected = false;

                                if (!anySelected && GameGravityFields[i].rect.Contains((int)gameMouse.RealGamePos.X, (int)gameMouse.RealGamePos.Y))
                                {
                                    anySelected = true;
                                    GameGravityFields[i].Selected = true;
                                }
                            }
                        }
                        for (int i = rollingstonepointer - 1; i >= 0; i--)
                        {
                            if (GameRollingStones[i] != null)
                            {
                                if (kb.IsKeyUp(Keys.LeftShift))
                                    if (Pad1.Buttons.LeftShoulder == ButtonState.Released)
                                        GameRollingStones[i].Selected = false;
                                if (!anySelected && GameRollingStones[i].Col.Collide(gameMouse.RealGamePos))
                                {

                                    GameRollingStones[i].Selected = true;
                                    anySelected = true;
                                }
                            }
                        }
                        for (int i = 0; i < RegionPointer; i++)
                        {
                            if (GameRegions[i] != null)
                            {
                                if (kb.IsKeyUp(Keys.LeftShift))
                                    if (Pad1.Buttons.LeftShoulder == ButtonState.Released)
                                        GameRegions[i].Selected = false;

                                if (!anySelected && GameRegions[i].Rect.Contains((int)gameMouse.RealGamePos.X, (int)gameMouse.RealGamePos.Y))
                                {
                                    anySelected = true;
                                    GameRegions[i].Selected = true;
                                }
                            }
                        }

                        // Each backdrop is tested in screen space, with the camera position scaled
                        // by its Layer as a parallax factor. Both components are set before each
                        // use, so nothing carries over from one backdrop to the next.
                        Vector2 ParalaxMod = Vector2.Zero;
                        for (int i = BackdropPointer - 1; i >= 0; i--)
                        {
                            if (GameBackDrops[i] != null)
                            {
                                if (kb.IsKeyUp(Keys.LeftShift))
                                    if (Pad1.Buttons.LeftShoulder == ButtonState.Released)
                                        GameBackDrops[i].Selected = false;
                                if (!anySelected)
                                {
                                    Rectangle backdrop = new Rectangle((int)GameBackDrops[i].Pos.X, (int)GameBackDrops[i].Pos.Y, TexturePack.BackDropTextures[GameBackDrops[i].imgid].Width, TexturePack.BackDropTextures[GameBackDrops[i].imgid].Height);


                                    ParalaxMod.X = GameBackDrops[i].Layer;
                                    ParalaxMod.Y = GameBackDrops[i].Layer;

                                    // LockYAxis forces the X factor to 1 and LockXAxis forces the
                                    // Y factor to 1, so that axis takes the full camera offset.
                                    if (GameBackDrops[i].LockYAxis)
                                        ParalaxMod.X = 1;
                                    if (GameBackDrops[i].LockXAxis)
                                        ParalaxMod.Y = 1;

                                    // Example: with Layer 0.5, camera at (200, 100) and the cursor
                                    // on screen at (50, 40), the test point is (50 + 100, 40 + 50)
                                    // = (150, 90). It is checked against a rectangle at Pos, sized
                                    // like the backdrop texture.
                                    if (backdrop.Contains((int)(gameMouse.pos.X) + (int)(Player1Camera.pos.X * ParalaxMod.X), (int)gameMouse.pos.Y + (int)(Player1Camera.pos.Y * ParalaxMod.Y)))
                                    {
                                        GameBackDrops[i].Selected = true;
                                        anySelected = true;
                                        
                                    }
                                }


                            }
                        }



                        for (int i = SolderPointer - 1; i >= 0; i--)
                        {
                            if (GameSolders[i] != null)
                            {
                                if (kb.IsKeyUp(Keys.LeftShift))
                                    if (Pad1.Buttons.LeftShoulder == ButtonState.Released)
                                        GameSolders[i].Selected = false;

                                if (!anySelected)
                                {
                                    // The cursor is shifted by center instead of the rectangle,
                                    // which equals a sprite-sized box at Pos minus center.
                                    // Example: Pos (100, 100), a 32x32 sprite and center (16, 16);
                                    // cursor (90, 90) tests (106, 106), which is inside, while
                                    // (120, 120) tests (136, 136), which is outside.
                                    if (new Rectangle((int)GameSolders[i].Pos.X, (int)GameSolders[i].Pos.Y, GameSolders[i].Sprite.Width, GameSolders[i].Sprite.Height).Contains((int)(gameMouse.RealGamePos.X + GameSolders[i].center.X), (int)(gameMouse.RealGamePos.Y + GameSolders[i].center.Y)))
                                    {
                                        GameSolders[i].Selected = true;
                                        anySelected = true;
                                    }
                                }
                            }
                        }
                        // clickLoc is stored even when nothing was hit, because it is the start
                        // point for the hold branch below.
                        clickLoc = gameMouse.RealGamePos;
                    }
                    // While held, every selected item moves by the cursor's travel since clickLoc,
                    // and clickLoc is then reset, so each call applies only its own step. Example:
                    // a press at (10, 10) followed by a call at (14, 12) moves items by (4, 2),
                    // and clickLoc becomes (14, 12).
                    if (gameMouse.lastLbutton == ButtonState.Pressed && gameMouse.Lbutton == ButtonState.Pressed)//Moving of items depends on click loc so click loc cant be readjusted 
                    {
                        for (int i = 0; i < ObjectPointer; i++)
                        {
                            if (GameObjects[i] != null && GameObjects[i].Selected)
                            {
                                GameObjects[i].body.Position += (gameMouse.RealGamePos - clickLoc);
                                // Clearing the velocity stops the body from drifting on speed it
                                // had before or during the move.
                                GameObjects[i].body.LinearVelocity = Vector2.Zero;
                            }
                        }
                        for (int i = 0; i < gravityfieldpointer; i++)
                        {
                            if (GameGravityFields[i] != null && GameGravityFields[i].Selected)
                            {
                                // The delta is taken between the whole-unit positions, so the
                                // fraction left over from one frame counts in the next and these
                                // rectangles keep up with body-based items.
                                GameGravityFields[i].rect.X += (int)gameMouse.RealGamePos.X - (int)clickLoc.X;
                                GameGravityFields[i].rect.Y += (int)gameMouse.RealGamePos.Y - (int)clickLoc.Y;
                            }
                        }
                        for (int i = 0; i < SwitchPointer; i++)
                        {
                            if (GameSwitchs[i] != null && GameSwitchs[i].Selected)
                            {
                                GameSwitchs[i].body.Position += (gameMouse.RealGamePos - clickLoc);
                                // The three switch points get the same offset as the body, so they
                                // keep their place relative to it.
                                GameSwitchs[i].point1 += (gameMouse.RealGamePos - clickLoc);
                                GameSwitchs[i].point2 += (gameMouse.RealGamePos - clickLoc);
                                GameSwitchs[i].point3 += (gameMouse.RealGamePos - clickLoc);
                            }
                        }
                        for (int i = 0; i < TurretPointer; i++)
                        {
                            if (GameTurrets[i] != null && GameTurrets[i].Selected)
                            {
                                // Only the turret's gun body is moved.
                                GameTurrets[i].TurretGunBody.Position += (gameMouse.RealGamePos - clickLoc);
                            }
                        }
                        for (int i = 0; i < TeleporterPointer; i++)
                        {
                            if (GameTeleporters[i] != null && GameTeleporters[i].Selected)
                            {
                                // These rectangles take the difference of the truncated positions:
                                // a cursor going from 10.7 to 11.2 moves them by 11 - 10 = 1.
                                GameTeleporters[i].Rect.X += (int)gameMouse.RealGamePos.X - (int)clickLoc.X;
                                GameTeleporters[i].Rect.Y += (int)gameMouse.RealGamePos.Y - (int)clickLoc.Y;
                            }
                        }
                        for (int i = 0; i < BackdropPointer; i++)
                        {
                            if (GameBackDrops[i] != null && GameBackDrops[i].Selected)
                            {
                                // Backdrop and soldier positions are plain vectors, so they move
                                // by the full fractional delta.
                                GameBackDrops[i].Pos += (gameMouse.RealGamePos - clickLoc);
                            }
                        }
                        for (int i = 0; i < RegionPointer; i++)
                        {
                            if (GameRegions[i] != null && GameRegions[i].Selected)
                            {
                                GameRegions[i].Rect.X += (int)gameMouse.RealGamePos.X - (int)clickLoc.X;
                                GameRegions[i].Rect.Y += (int)gameMouse.RealGamePos.Y - (int)clickLoc.Y;
                            }
                        }
                        for (int i = 0; i < rollingstonepointer; i++)
                        {
                            if (GameRollingStones[i] != null && GameRollingStones[i].Selected)
                            {
                                // The velocity is cleared before the move here, with the same
                                // effect as for objects.
                                GameRollingStones[i].body.LinearVelocity = Vector2.Zero;
                                GameRollingStones[i].body.Position += (gameMouse.RealGamePos - clickLoc);
                            }
                        }
                        for (int i = 0; i < SolderPointer; i++)
                        {
                            if (GameSolders[i] != null && GameSolders[i].Selected)
                            {
                                GameSolders[i].Pos += (gameMouse.RealGamePos - clickLoc);
                            }
                        }
                        if (dragarea == Rectangle.Empty)//Bit of RTS logic
                        {
                            clickLoc = gameMouse.RealGamePos;//Only reset clcik loc if the drag area is empty.
                        }
                    }
                }


                // Box selection only adds. Each GameObject whose rectangle lies fully inside
                // dragarea becomes selected; the rectangle comes from GetRect, using body position
                // minus center minus camera, with the texture's size. Nothing is cleared here, and
                // no other kind is box-selected.
                if (gameMouse.Lbutton == ButtonState.Pressed && gameMouse.lastLbutton == ButtonState.Pressed && dragarea != Rectangle.Empty)
                {

                    for (int i = 0; i < ObjectPointer; i++)
                    {
                        if (GameObjects[i] != null)
                        {

                            Rectangle rec = GetRect((GameObjects[i].body.Position - GameObjects[i].center) - Player1Camera.pos, TexturePack.Textures[GameObjects[i].imgid]);
                            if (dragarea.Contains(rec))
                            {
                                GameObjects[i].Selected = true;
                            }

                        }
                    }


                }
                // Releasing the button ends any drag box, so the next press goes back to click
                // picking.
                if (gameMouse.Lbutton == ButtonState.Released)
                {
                    dragarea = Rectangle.Empty;
                }

            }

            // With a toolbar button chosen, selection is dropped on each call for objects and
            // gravity fields only; the other kinds keep their Selected flag.
            if (ButtonHandler.buttonSelect != -1)
            {
                for (int i = 0; i < ObjectPointer; i++)
                {
                    if (GameObjects[i] != null)
                    {
                        GameObjects[i].Selected = false;
                    }
                }
                for (int i = 0; i < gravityfieldpointer; i++)
                {
                    if (GameGravityFields[i] != null)
                    {
                        GameGravityFields[i].Selected = false;
                    }
                }
            }
            #endregion
        }




    }
}
