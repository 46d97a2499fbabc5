/*
 * Renders one frame of gameplay. It walks each fixed-size world array up to its pointer count,
 * skips null slots, and subtracts the camera position by hand for every entry, so gameBatch and
 * guiBatch must already be open when it runs. Back parallax layers go first, then objects,
 * switches, turret bullets and guns, rolling stones, checkpoint particles, gravity-field
 * particles, the player, teleporters, soldiers and the front parallax layers, so later groups
 * cover earlier ones. Drawing also writes state each frame: the bending timer, the emitter slot
 * counters, the player flip and draw offset, and the current length and distance values. HUD bars,
 * mode-specific readouts, stats and the in-game menu are drawn last on guiBatch.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using ProjectMercury;
using ProjectMercury.Emitters;
using ProjectMercury.Renderers;
using ProjectMercury.Modifiers;
using System.Xml.Serialization;

namespace The_Gravity_Effect_2_The_Rise_Of_The
{
	public partial class Game1 : Microsoft.Xna.Framework.Game
	{

        /// <summary>
        /// time is passed by reference and handed on to the animated sprite draws, and the bending
        /// timer reads its elapsed milliseconds.
        /// </summary>
        public void GameDraw(ref GameTime time)
        {
            Player1Camera.RotateTo(0f, Player1.RotateAngle);
            // cambox is the camera position shifted by (640, 400) and is the reference point for
            // the culling tests below. Each test compares X and Y separately, so the kept area is
            // a square, not a circle.
            Vector2 cambox = Player1Camera.pos + new Vector2(640, 400);
            // ParalaxMod is shared by both backdrop passes and is set again for each backdrop
            // before use.
            Vector2 ParalaxMod = Vector2.Zero;
            // First backdrop pass draws the layers at or below 1 behind everything else; the
            // layers above 1, and images 29 to 34 whatever their layer, are drawn in the second
            // pass near the end so they sit in front of the player and enemies.
            for (int i = 0; i < BackdropPointer; i++)
            {

                if (GameBackDrops[i] != null)
                {
                    // Image 40 is handled apart from the others: it is drawn spinning, with a
                    // fixed centre piece, instead of as a plain sprite.
                    if (GameBackDrops[i].imgid != 40)
                    {
                        if (GameBackDrops[i].Layer <= 1f && (GameBackDrops[i].imgid < 29 || GameBackDrops[i].imgid >= 35))
                        {
                            // The layer value scales how far the camera moves the image. With
                            // layer 0.5, camera (200, 100) and Pos (0, 0), the image lands at
                            // (-100, -50), drifting at half the camera's speed; layer 1 moves
                            // exactly with the world.
                            ParalaxMod.X = GameBackDrops[i].Layer;
                            ParalaxMod.Y = GameBackDrops[i].Layer;
                            // LockYAxis sets the X factor to 1 and LockXAxis sets the Y factor to
                            // 1; with both set, the layer scrolls exactly like the world.
                            if (GameBackDrops[i].LockYAxis)
                            {
                                ParalaxMod.X = 1f;
                            }
                            if (GameBackDrops[i].LockXAxis)
                            {
                                ParalaxMod.Y = 1f;
                            }
                            gameBatch.Draw(TexturePack.BackDropTextures[GameBackDrops[i].imgid], GameBackDrops[i].Pos - (Player1Camera.pos * ParalaxMod), Color.White);
                        }
                    }
                    else
                    {
                        if (GameBackDrops[i].Layer <= 1f)
                        {
                            ParalaxMod.X = GameBackDrops[i].Layer;
                            ParalaxMod.Y = GameBackDrops[i].Layer;
                            if (GameBackDrops[i].LockYAxis)
                            {
                                ParalaxMod.X = 1f;
                            }
                            if (GameBackDrops[i].LockXAxis)
                            {
                                ParalaxMod.Y = 1f;
                            }

                            // The image is placed at Pos plus half its size and rotated by
                            // Fan_Rotation about that same half-size origin, so it spins about its
                            // centre while its unrotated top-left still lines up with Pos. Half
                            // sizes use integer division, so odd sizes round down.
                            gameBatch.Draw(TexturePack.BackDropTextures[GameBackDrops[i].imgid], GameBackDrops[i].Pos - (Player1Camera.pos * ParalaxMod) + new Vector2(TexturePack.BackDropTextures[GameBackDrops[i].imgid].Width / 2, TexturePack.BackDropTextures[GameBackDrops[i].imgid].Height / 2), null, Color.White, Fan_Rotation, new Vector2(TexturePack.BackDropTextures[GameBackDrops[i].imgid].Width / 2, TexturePack.BackDropTextures[GameBackDrops[i].imgid].Height / 2), 1f, SpriteEffects.None, 0f);
                            // The centre piece is drawn after the spinning image and one pixel up,
                            // without rotation, so it sits on top.
                            gameBatch.Draw(TexturePack.Fan_Center_Texture, GameBackDrops[i].Pos - (Player1Camera.pos * ParalaxMod) + new Vector2(0f, -1f), Color.White);
                        }
                    }
                }
            }
            for (int count = 0; count < ObjectPointer; count++)
            {
                if (GameObjects[count] != null)
                {
                    // Objects more than 1000 units from cambox on either axis are skipped.
                    if (MathHelper.Distance(cambox.X, GameObjects[count].body.Position.X) < 1000f && MathHelper.Distance(cambox.Y,
                        GameObjects[count].body.Position.Y) < 1000f)
                    {
                        // The destination rectangle has the object's size, sits at body position
                        // minus camera, and is rotated about center. Positions and sizes are
                        // truncated to int, so sub-pixel movement is dropped.
                        gameBatch.Draw(TexturePack.Textures[GameObjects[count].imgid], new Rectangle((int)(GameObjects[count].body.Position.X
                            - Player1Camera.pos.X), (int)(GameObjects[count].body.Position.Y - Player1Camera.pos.Y), (int)GameObjects[count].size.X,
                            (int)GameObjects[count].size.Y), null, Color.White, GameObjects[count].body.Rotation, GameObjects[count].center, SpriteEffects.None, 0f);
                    }
                }
            }
            for (int i = 0; i < SwitchPointer; i++)
            {
                if (GameSwitchs[i] != null)
                {
                    // Switches use a tighter 700-unit box than objects.
                    if (MathHelper.Distance(cambox.X, GameSwitchs[i].body.Position.X) < 700 && MathHelper.Distance(cambox.Y, GameSwitchs[i].body.Position.Y) < 700)
                    {
                        // Activated selects between the on and off textures; both are drawn at
                        // layer depth 1.
                        if (GameSwitchs[i].Activated)
                        {
                            gameBatch.Draw(SwitchTextureOn, GameSwitchs[i].body.Position - Player1Camera.pos, null, Color.White, GameSwitchs[i].body.Rotation, GameSwitchs[i].center, 1f, SpriteEffects.None, 1f);
                        }
                        else
                        {
                            gameBatch.Draw(SwitchTexture, GameSwitchs[i].body.Position - Player1Camera.pos, null, Color.White, GameSwitchs[i].body.Rotation, GameSwitchs[i].center, 1f, SpriteEffects.None, 1f);
                        }
                    }
                }
            }

            for (int i = 0; i < TurretPointer; i++)
            {
                

                // Turrets are not culled by distance: their bullets and guns are drawn whenever
                // the slot is filled.
                if (GameTurrets[i] != null)
                {
                    // Each turret is read as having ten bullet slots, and empty ones are skipped.
                    for (int zz = 0; zz < 10; zz++)
                    {
                        if (GameTurrets[i].Bullets[zz] != null)
                        {
                            // Up to a lifetime of 160 a bullet is fully opaque; past that its
                            // alpha is 400 minus Lifetime, so at 300 it is drawn with alpha 100.
                            if (GameTurrets[i].Bullets[zz].Lifetime > 160f)
                            {
                                gameBatch.Draw(TexturePack.BulletTexture, GameTurrets[i].Bullets[zz].body.Position - Player1Camera.pos, null, new Color((byte)255, (byte)255, (byte)255, (byte)(400f - GameTurrets[i].Bullets[zz].Lifetime)), 0f, new Vector2(1, 1), 1f, SpriteEffects.None, 0f);
                            }
                            else
                            {
                                gameBatch.Draw(TexturePack.BulletTexture, GameTurrets[i].Bullets[zz].body.Position - Player1Camera.pos, null, Color.White, 0f, new Vector2(1, 1), 1f, SpriteEffects.None, 0f);
                            }
                        }
                    }
                    // At a rotation of pi/2 or more the gun sprite is flipped vertically; below
                    // that it is drawn as is.
                    if (GameTurrets[i].TurretGunBody.Rotation < 1.5707964f)
                    {
                        TexturePack.TurretGun.Draw(time, gameBatch, GameTurrets[i].TurretGunBody.Position - Player1Camera.pos, Color.White, 1f, GameTurrets[i].TurretGunBody.Rotation, SpriteEffects.None);
                    }
                    else
                    {
                        TexturePack.TurretGun.Draw(time, gameBatch, GameTurrets[i].TurretGunBody.Position - Player1Camera.pos, Color.White, 1f, GameTurrets[i].TurretGunBody.Rotation, SpriteEffects.FlipVertically);
                    }
                }
            }
            for (int i = 0; i < rollingstonepointer; i++)
            {
                if (GameRollingStones[i] != null)
                {
                    // Stones within 700 units of cambox on both axes are drawn. Inside 300 units
                    // the eye is animated and outside it a still eye image is used, both shifted
                    // up and left by 3 pixels from the body position.
                    if (MathHelper.Distance(cambox.X, GameRollingStones[i].body.Position.X) < 700f && MathHelper.Distance(cambox.Y,
                        GameRollingStones[i].body.Position.Y) < 700f)
                    {
                        gameBatch.Draw(TexturePack.RollingStonesTexture, GameRollingStones[i].body.Position - Player1Camera.pos, null, Color.White, GameRollingStones[i].body.Rotation, GameRollingStones[i].center, 1, SpriteEffects.None, 0f);
                        if (MathHelper.Distance(cambox.X, GameRollingStones[i].body.Position.X) < 300f && MathHelper.Distance(cambox.Y, GameRollingStones[i].body.Position.Y) < 300f)
                        {
                            TexturePack.RsEyeAnimated.Draw(time, gameBatch, GameRollingStones[i].body.Position - Player1Camera.pos - new Vector2(3, 3), Color.White);
                        }
                        else
                        {
                            gameBatch.Draw(TexturePack.RsEye, GameRollingStones[i].body.Position - Player1Camera.pos - new Vector2(3, 3), Color.White);
                        }
                    }
                }
            }
            for (int i = 0; i < RegionPointer; i++)
            {
                if (GameRegions[i] != null)
                {
                    // Type 0 regions that are not yet Activated emit checkpoint particles every
                    // frame, from 50 units right of and below the rectangle's top-left corner.
                    if (GameRegions[i].Type == 0)
                    {
                        if (!GameRegions[i].Activated)
                        {
                            CheckPointEmitter.Trigger(new Vector2(GameRegions[i].Rect.X, GameRegions[i].Rect.Y) + new Vector2(50, 50));
                        }
                    }
                }
            }
           // Both emitter slot counters restart at zero each frame, so emitters are handed out
           // again to whichever fields are on screen this frame.
           gravityfieldemitterpointer = 0;
            circulorGravityFieldEmitterPointer = 0;
            for (int aaa = 0; aaa < gravityfieldpointer; aaa++)
            {
                if (GameGravityFields[aaa] != null)
                {
                    if (GameGravityFields[aaa].on)
                    {
                        if (GameGravityFields[aaa].RectField)
                        {
                            // The field rectangle is moved into screen space by subtracting the
                            // truncated camera position and then tested against the viewport;
                            // off-screen fields get no emitter.
                            Rectangle screenRect = new Rectangle(GameGravityFields[aaa].rect.X - (int)Player1Camera.pos.X, GameGravityFields[aaa].rect.Y - (int)Player1Camera.pos.Y, GameGravityFields[aaa].rect.Width, GameGravityFields[aaa].rect.Height);
                            if (ViewPort.Intersects(screenRect))
                            {
                                // Once MaxGravityFieldEmitters rectangle fields have been given
                                // emitters, later on-screen rectangle fields are skipped, but the
                                // loop goes on for circular ones.
                                if (gravityfieldemitterpointer < MaxGravityFieldEmitters)
                                {
                                    // The GravMod entry for this slot is set and then installed as
                                    // modifier 0 of the emitter with the same index, so slot
                                    // numbers must match between the two arrays.
                                    GravMod[gravityfieldemitterpointer].Gravity = (GameGravityFields[aaa].gravity + NormalGravity) * 5f;
                                    BuildEmiters.GravityFieldEmiters[gravityfieldemitterpointer].Modifiers[0] = GravMod[gravityfieldemitterpointer];
                                    BuildEmiters.GravityFieldEmiters[gravityfieldemitterpointer].Width = screenRect.Width;
                                    BuildEmiters.GravityFieldEmiters[gravityfieldemitterpointer].Height = screenRect.Height;
                                    // While the player IsSenceing, the emitter releases 5
                                    // particles per trigger instead of 1.
                                    if (Player1.IsSenceing)
                                    ((RectEmitter)BuildEmiters.GravityFieldEmiters[gravityfieldemitterpointer]).ReleaseQuantity =5;
                                    else
                                        ((RectEmitter)BuildEmiters.GravityFieldEmiters[gravityfieldemitterpointer]).ReleaseQuantity = 1;

                                    // The trigger point is the field's world-space centre: the
                                    // rectangle's top-left plus half its width and height, since
                                    // screenRect has the field's own size.
                                    BuildEmiters.GravityFieldEmiters[gravityfieldemitterpointer].Trigger(new Vector2(GameGravityFields[aaa].rect.X, GameGravityFields[aaa].rect.Y) + new Vector2(screenRect.Width / 2, screenRect.Height / 2));
                                    gravityfieldemitterpointer++;
                                }


                            }
                        }
                        else
                        {
                            // Circular fields are tested with a square of side rect.Width centred
                            // on CirPos in screen space; rect.Width acts as the diameter, so
                            // Radius below is half of it.
                            Rectangle screenRect = new Rectangle((int)(GameGravityFields[aaa].CirPos.X - Player1Camera.pos.X) - GameGravityFields[aaa].rect.Width / 2, (int)(GameGravityFields[aaa].CirPos.Y - Player1Camera.pos.Y) - GameGravityFields[aaa].rect.Width / 2, GameGravityFields[aaa].rect.Width, GameGravityFields[aaa].rect.Width);
                            if (ViewPort.Intersects(screenRect))
                            {
                                BuildEmiters.CircleGravityFieldEmitters[circulorGravityFieldEmitterPointer].Radius = GameGravityFields[aaa].rect.Width / 2;
                                BuildEmiters.CircleGravityFieldEmitters[circulorGravityFieldEmitterPointer].Trigger(new Vector2(GameGravityFields[aaa].rect.X, GameGravityFields[aaa].rect.Y));
                                circulorGravityFieldEmitterPointer++;
                                // The counter is checked after each use, and reaching
                                // MaxGravityFieldEmitters ends the whole field loop, including any
                                // rectangle fields that come after this one.
                                if (circulorGravityFieldEmitterPointer >= MaxGravityFieldEmitters)
                                {
                                    break;
                                }

                            }
                        }
                    }
                }
            }
            // When the camera angle matches the body rotation, either directly or one full turn (2
            // pi) apart, facing follows dir: 2 draws unflipped and anything else flipped.
            if(Player1Camera.TheNewAngle==Player1.body.Rotation || Player1Camera.TheNewAngle + 6.2831855f==Player1.body.Rotation)
            {
                if (Player1.dir == 2)
                {
                    Playereffect = SpriteEffects.None;
                }
                else
                {
                    Playereffect = SpriteEffects.FlipHorizontally;
                }
                 // With uselastangle set and a changed direction, the previous direction decides
                 // instead, with the mapping reversed: lastdir 2 gives a flipped sprite.
                 if (Player1.uselastangle &&Player1.lastdir!=Player1.dir)
                {
                    if (Player1.lastdir == 2)
                    {
                        Playereffect = SpriteEffects.FlipHorizontally;
                    }
                    else
                    {
                        Playereffect = SpriteEffects.None;
                    }
                }
            }
            else if (Math.Abs(Player1.body.Rotation) > 1.5707964f && Math.Abs(Player1.body.Rotation) < 4.712389f)
            {
                // This branch runs when the camera angle does not match and the body's absolute
                // rotation lies between pi/2 and 3pi/2. The mapping is inverted here, so dir 1
                // draws unflipped.
                if (Player1.dir == 1)
                {
                    Playereffect = SpriteEffects.None;
                }
                else
                {
                    Playereffect = SpriteEffects.FlipHorizontally;
                }
            }
            else
            {
                // Otherwise dir 2 draws unflipped, as in the matching-angle case.
                if (Player1.dir == 2)
                {
                    Playereffect = SpriteEffects.None;
                }
                else
                {
                    Playereffect = SpriteEffects.FlipHorizontally;
                }
            }
           
                // drawoffset is 20 units along the player's local X: positive when flipped,
                // negative when not. It is zero while jumping, and in the unflipped case also
                // while taking damage. It is rotated by the body rotation, so at a rotation of
                // pi/2, (20, 0) becomes about (0, 20), and it is subtracted from most player draw
                // positions.
                if (Playereffect == SpriteEffects.FlipHorizontally)
                {
                    if (Player1.isjumping)
                    {
                        drawoffset.X = 0;
                        drawoffset.Y = 0;
                    }
                    else
                    {
                        drawoffset.X = 20;
                        drawoffset.Y = -0;
                    }
                    drawoffset = Vector2.Transform(drawoffset, Matrix.CreateRotationZ(Player1.body.Rotation));
                }
                else
                {
                    if (Player1.isjumping)
                    {
                        drawoffset.X = 0;
                        drawoffset.Y = -0;
                    }

                    else if (Player1.IsRecivingDamage)
                    {
                        drawoffset.X = 0;
                        drawoffset.Y = -0;
                    }
                    else
                    {
                        drawoffset.X = -20;
                        drawoffset.Y = -0;
                    }
                    drawoffset = Vector2.Transform(drawoffset, Matrix.CreateRotationZ(Player1.body.Rotation));
                }
            
            
            // The player is hidden once a teleport has been running for 1000 ms or more; before
            // that, or with no teleport, drawing goes on.
            if (!BeginTeleporting || TeleportingTimer < 1000f)
            {
                // Opening the in-game menu stops the walking sprite's animation, and this method
                // never sets it back to true.
                if (InGameMenu)
                    PlayerOneSprite.animate = false;
                // While a message box is showing, neither the player nor the force particles are
                // drawn.
                if (!MessageBoxHander.Is_Showing_Msg)
                {

                    if (!Player1.isjumping)
                    {
                        if (!Player1.IsRecivingDamage)
                        {
                            // PlayerOneBendingTime is a 0 to 200 ms ramp between the normal pose
                            // and the bending pose. It rises while bending and falls afterwards,
                            // and the Hands frame shown is time / 100, truncated.
                            if (PlayerOneBendingGravity)
                            {
                                if (PlayerOneBendingTime <= 200)
                                {
                                    // With the time at most 200 the index is 0, 1 or 2; at 150 it
                                    // is Hands[1]. The time is raised after drawing, so the first
                                    // frame of a bend shows Hands[0].
                                    gameBatch.Draw(Hands[(int)(PlayerOneBendingTime / 100f)], new Vector2(Player1.body.Position.X - Player1Camera.pos.X, Player1.body.Position.Y - Player1Camera.pos.Y) - drawoffset, null, Color.White, Player1.body.Rotation, new Vector2(40, 50), 1f, Playereffect, 0f);
                                    PlayerOneBendingTime += (float)time.ElapsedGameTime.TotalMilliseconds;
                                }
                                else
                                {
                                    // After 200 ms the bending animation replaces the hand frames
                                    // and the timer stops growing.
                                    PlayerOneGravityBendingSprite.Draw(time, gameBatch, new Vector2(Player1.body.Position.X - Player1Camera.pos.X, Player1.body.Position.Y - Player1Camera.pos.Y) - drawoffset, Color.White, 1f, new Vector2(40, 50), Player1.body.Rotation, Playereffect);
                                }
                            }
                            else
                            {
                                if (PlayerOneBendingTime <= 0)
                                {
                                    PlayerOneBendingTime = 0;
                                }
                                else
                                {
                                    // On release the timer runs back down and is clamped to
                                    // 0..199, so only Hands[0] and Hands[1] appear while
                                    // unwinding; a timer of 500 left from a long bend is cut to
                                    // 199 at once.
                                    PlayerOneBendingTime -= (float)time.ElapsedGameTime.TotalMilliseconds;
                                    if (PlayerOneBendingTime >= 200)
                                    {
                                        PlayerOneBendingTime = 199;
                                    }
                                    if (PlayerOneBendingTime < 0)
                                    {
                                        PlayerOneBendingTime = 0;
                                    }
                                    gameBatch.Draw(Hands[(int)(PlayerOneBendingTime / 100f)], new Vector2(Player1.body.Position.X - Player1Camera.pos.X, Player1.body.Position.Y - Player1Camera.pos.Y) - drawoffset, null, Color.White, Player1.body.Rotation, new Vector2(40, 50), 1f, Playereffect, 0f);
                                }
                            }
                            // The normal sprite is drawn only when the timer is exactly 0, so
                            // during a bend or its unwinding only the hand frames or the bending
                            // animation show. This draw uses no drawoffset and no explicit origin,
                            // unlike the others.
                            if (PlayerOneBendingTime == 0)
                            {
                                PlayerOneSprite.Draw(time, gameBatch, new Vector2(Player1.body.Position.X - Player1Camera.pos.X, Player1.body.Position.Y - Player1Camera.pos.Y), Color.White, 1f, Player1.body.Rotation, Playereffect);
                            }
                        }
                        else
                        {

                            // The damage pose uses origin (20, 50) instead of (40, 50); GreenTint
                            // only changes its colour.
                            if (Player1.GreenTint)
                            {
                                gameBatch.Draw(PlayerReciveDamage, new Vector2(Player1.body.Position.X - Player1Camera.pos.X, Player1.body.Position.Y - Player1Camera.pos.Y) - drawoffset, null, Color.Green, Player1.body.Rotation, new Vector2(20, 50), 1f, Playereffect, 0f);
                            }
                            else
                            {
                                gameBatch.Draw(PlayerReciveDamage, new Vector2(Player1.body.Position.X - Player1Camera.pos.X, Player1.body.Position.Y - Player1Camera.pos.Y) - drawoffset, null, Color.White, Player1.body.Rotation, new Vector2(20, 50), 1f, Playereffect, 0f);
                            }
                        }
                    }
                    else
                    {
                        // Once the jump animation reaches frame 3, its animate flag is cleared.
                        PlayerOneJumpAnimation.Draw(time, gameBatch, new Vector2(Player1.body.Position.X - Player1Camera.pos.X, Player1.body.Position.Y - Player1Camera.pos.Y) - drawoffset, Color.White, 1f, new Vector2(40, 50), Player1.body.Rotation, Playereffect);
                        if (PlayerOneJumpAnimation.getframe == 3)
                        {
                            PlayerOneJumpAnimation.animate = false;
                        }
                    }
                    if (!Player1.isjumping)
                    {
                        // Left shift, the left trigger at half pressure or more, or the left
                        // shoulder fires force particles at the centre of the force area: body
                        // position plus ForcePos plus half of ForceSize. The non-short-circuit |
                        // evaluates all three inputs.
                        if (kb.IsKeyDown(Keys.LeftShift) | Pad1.Triggers.Left >= .5f | Pad1.Buttons.LeftShoulder == ButtonState.Pressed)
                        {
                                ForceEmitter.Trigger(Player1.body.Position + Player1.ForcePos + Player1.ForceSize / 2);
                        }
                    }
                }
            }
            for (int i = 0; i < TeleporterPointer; i++)
            {
                if (GameTeleporters[i] != null)
                {
                    // A teleporter counts as linked only when LinkToTeliporter is neither -1 nor
                    // its own index; linked ones use the on texture and the rest the off texture.
                    if (GameTeleporters[i].LinkToTeliporter != -1 && GameTeleporters[i].LinkToTeliporter != i)
                    {
                        gameBatch.Draw(TeleporterTexture, new Rectangle(GameTeleporters[i].Rect.X - (int)Player1Camera.pos.X, GameTeleporters[i].Rect.Y - (int)Player1Camera.pos.Y, GameTeleporters[i].Rect.Width, GameTeleporters[i].Rect.Height), Color.White);
                    }
                    else
                    {
                        gameBatch.Draw(TeleporterOffTexture, new Rectangle(GameTeleporters[i].Rect.X - (int)Player1Camera.pos.X, GameTeleporters[i].Rect.Y - (int)Player1Camera.pos.Y, GameTeleporters[i].Rect.Width, GameTeleporters[i].Rect.Height), Color.White);
                    }
                    // The button prompt appears only in level 0, and only when all of these hold:
                    // the player's truncated position is inside a linked teleporter, the player
                    // can move, no text background is shown, and movement is not locked. It is
                    // drawn on guiBatch but placed in world space minus the camera, 15 left of and
                    // 60 below the player.
                    if (GameTeleporters[i].Rect.Contains((int)Player1.body.Position.X, (int)Player1.body.Position.Y))
                    {
                        if (Menus.currentLevel == 0)
                        {
                            if (Player1.CanMove)
                            {
                                if (!Menus.ShowTextBackground)
                                {
                                    if (GameTeleporters[i].LinkToTeliporter != -1 && GameTeleporters[i].LinkToTeliporter != i)
                                    {
                                        if (!PlayerOneMoveLock)
                                        {
                                            guiBatch.Draw(buttonX, Player1.body.Position + new Vector2(-15, 60) - Player1Camera.pos, Color.White);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            for (int i = 0; i < SolderPointer; i++)
            {
                if(GameSolders[i]!=null)
                {
                    // Soldiers draw themselves through the shared gameBatch, passed by reference.
                    GameSolders[i].Draw(ref gameBatch);
                }
            }
            for (int i = 0; i < BackdropPointer; i++)
            {

                if (GameBackDrops[i] != null)
                {
                    // The front pass also draws images 29 to 34 whatever their layer, which the
                    // back pass leaves out. This pass scales after subtracting the camera,
                    // (Pos - cam) * factor, unlike the back pass.
                    if (GameBackDrops[i].Layer > 1f || (GameBackDrops[i].imgid >= 29 &&

                        GameBackDrops[i].imgid < 35))
                    {
                        // With layer 2, Pos (300, 0) and camera (100, 0), the image is drawn at
                        // (400, 0), so it moves twice as fast as the world. The axis locks work as
                        // in the back pass.
                        ParalaxMod.X = GameBackDrops[i].Layer;
                        ParalaxMod.Y = GameBackDrops[i].Layer;
                        if (GameBackDrops[i].LockYAxis)
                        {
                            ParalaxMod.X = 1f;
                        }
                        if (GameBackDrops[i].LockXAxis)
                        {
                            ParalaxMod.Y = 1f;
                        }
                        gameBatch.Draw(TexturePack.BackDropTextures[GameBackDrops[i].imgid], (GameBackDrops[i].Pos - Player1Camera.pos) * ParalaxMod, Color.White);
                    }
                }
            }
            // Bar widths are the ratio of current to maximum value times the stamina texture's
            // width. This width forms a source rectangle that crops the texture from the left:
            // stamina 50 of 100 on a 200-pixel texture shows 100 pixels.
            Rectangle Stamrect = new Rectangle(0, 0, (int)((Player1.Staminer / Player1.MaxStaminer) * (float)TexturePack.StaminerTexture.Width), TexturePack.StaminerTexture.Height);
            guiBatch.Draw(TexturePack.StaminerOutlineTexture, new Vector2(100, 50), Color.White);
            // The fill is drawn at alpha 140, 28 pixels right of and 4 down from its outline.
            guiBatch.Draw(TexturePack.StaminerTexture, new Vector2(128, 54), Stamrect, new Color(255, 255, 255, 140), 0, Vector2.Zero, 1f, SpriteEffects.None, 1f);
            // The health bar reuses Stamrect with the same width formula, fed by Helth and
            // MaxHelth.
            Stamrect = new Rectangle(0, 0, (int)((Player1.Helth / Player1.MaxHelth) * (float)TexturePack.StaminerTexture.Width), TexturePack.StaminerTexture.Height);
            guiBatch.Draw(TexturePack.StaminerOutlineTexture, new Vector2(70, 100), Color.White);
            guiBatch.Draw(TexturePack.HelthBarTexture, new Vector2(98, 104), Stamrect, new Color(255, 255, 255, 140), 0, Vector2.Zero, 1f, SpriteEffects.None, 1f);
            // Each HUD string is drawn twice, first in black 2 pixels right and down and then in
            // white, which gives a drop shadow.
            if (Menus.CurrentMenu == "speedruns")
            {

                guiBatch.DrawString(FontPack.DebugFontLarge, "Time: " + RsLib.Timespan_To_String(ref CurrentTimeRun), new Vector2(902, 102), Color.Black);
                guiBatch.DrawString(FontPack.DebugFontLarge, "Time: " + RsLib.Timespan_To_String(ref CurrentTimeRun), new Vector2(900, 100), Color.White);
            }
            // In high-jump mode the time turns red once the run passes 15 seconds.
            if (HeighjumpMode)
            {
                guiBatch.DrawString(FontPack.DebugFontLarge, "Highest Height: " + MaxHeight.ToString(), new Vector2(902, 102), Color.Black);
                guiBatch.DrawString(FontPack.DebugFontLarge, "Current Height: " + CurrentHeight.ToString(), new Vector2(902, 152), Color.Black);
                guiBatch.DrawString(FontPack.DebugFontLarge, "Time: " +RsLib.Timespan_To_String(ref CurrentTimeRun), new Vector2(902, 202), Color.Black);
                guiBatch.DrawString(FontPack.DebugFontLarge, "Highest Height: " + MaxHeight.ToString(), new Vector2(900, 100), Color.White);
                guiBatch.DrawString(FontPack.DebugFontLarge, "Current Height: " + CurrentHeight.ToString(), new Vector2(900, 150), Color.White);
                if (CurrentTimeRun.TotalSeconds > 15)
                {
                    guiBatch.DrawString(FontPack.DebugFontLarge, "Time: " +RsLib.Timespan_To_String(ref CurrentTimeRun), new Vector2(900, 200), Color.Red);
                }
                else
                {
                    guiBatch.DrawString(FontPack.DebugFontLarge, "Time: " +RsLib.Timespan_To_String(ref CurrentTimeRun), new Vector2(900, 200), Color.White);
                }
            }
            if (LongJumpMode)
            {
                // Length is the player's X beyond 2460, never below 0, and is stored in
                // CurrentLength each frame.
                CurrentLength =Player1.body.Position.X - 2460;
                if (CurrentLength < 0)
                {
                    CurrentLength = 0;
                }
                guiBatch.DrawString(FontPack.DebugFontLarge, "Current Length: " + CurrentLength.ToString(), new Vector2(902, 152), Color.Black);
                guiBatch.DrawString(FontPack.DebugFontLarge, "Time: " +RsLib.Timespan_To_String(ref CurrentTimeRun), new Vector2(902, 202), Color.Black);
                guiBatch.DrawString(FontPack.DebugFontLarge, "Current Length: " + CurrentLength.ToString(), new Vector2(900, 150), Color.White);
                guiBatch.DrawString(FontPack.DebugFontLarge, "Time: " +RsLib.Timespan_To_String(ref CurrentTimeRun), new Vector2(900, 200), Color.White);
            }
            if (HammerThrough)
            {
                // Distance is the X of the object in slot 4 of GameObjects beyond 600, clamped at
                // 0, and is stored in CurrentDistance each frame.
                CurrentDistance = GameObjects[4].body.Position.X - 600;
                if (CurrentDistance < 0)
                {
                    CurrentDistance = 0;
                }
                guiBatch.DrawString(FontPack.DebugFontLarge, "Current Distance: " + CurrentDistance.ToString(), new Vector2(902, 152), Color.Black);
                guiBatch.DrawString(FontPack.DebugFontLarge, "Time: " +RsLib.Timespan_To_String(ref CurrentTimeRun), new Vector2(902, 202), Color.Black);
                guiBatch.DrawString(FontPack.DebugFontLarge, "Current Distance: " + CurrentDistance.ToString(), new Vector2(900, 150), Color.White);
                guiBatch.DrawString(FontPack.DebugFontLarge, "Time: " +RsLib.Timespan_To_String (ref CurrentTimeRun), new Vector2(900, 200), Color.White);
            }
            // Stats and the in-game menu are drawn last, so they cover everything drawn before
            // them.
            if (drawStats)
            {
                DrawStats();
            }
            if (InGameMenu)
            {
                DrawGameMenu();
            }
        }
	}
}
