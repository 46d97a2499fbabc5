/*
 * Runs one frame of gameplay logic for player one and renders whichever screen is active.
 * GameUpdate hands the whole frame to UpdateGameMenu while the in-game menu is open, and stops
 * early while a message box shows. Otherwise it advances teleporting, death, input, camera,
 * switches, regions, soldiers and emitters, then copies the player's stats into the selected save
 * slot. UpdateGameMenu moves the menu cursor, raises confirmation boxes, and carries out restart,
 * retry or exit once no box is showing. Draw clears the screen and renders GUI and world through
 * two sprite batches, or a loading percentage while the physics load flag is set. The flags
 * InGameMenu, BeginTeleporting, isdieing, restart, retry and exitgame carry state across these
 * methods and across frames.
 */
namespace The_Gravity_Effect_2_The_Rise_Of_The {
	using System;
	using Microsoft.Xna.Framework;
	using Microsoft.Xna.Framework.Graphics;
	using Microsoft.Xna.Framework.Input;

	public partial class Game1 : Microsoft.Xna.Framework.Game {
		/// <summary>
		/// Step order matters: death is detected near the end of one frame and acted on by the
		/// isdieing block on the next.
		/// </summary>
		public void GameUpdate(ref GameTime time) {
			// While the menu is open, the camera, timers, player and world objects are all frozen.
			if (InGameMenu) {
				UpdateGameMenu(ref time);
				return;
			}

			// Nothing advances while a dialog is shown, so the run timer pauses too.
			if (MessageBoxHander.Is_Showing_Msg) {
				return;
			}

			// Particles are fired at the player's position relative to the camera, not at the
			// world position.
			if (BeginTeleporting) {
				TeleporterEmitter.Trigger(Player1.body.Position - Player1Camera.pos);
				// Easing starts after 1000 ms, and each frame covers 1/30 of the remaining gap. At
				// 300 units away the steps are 10, then about 9.67, and so on, so the body nears
				// the target but never lands on it exactly.
				TeleportingTimer += (float)time.ElapsedGameTime.TotalMilliseconds;
				if (TeleportingTimer > 1000f) {
					Player1.body.Position += (NewTeleportingPos - Player1.body.Position) / 30f;
					// The 4-unit snap ends the approach. The body is re-enabled and its velocity,
					// forces and impulses are cleared so no momentum carries over.
					if (MathHelper.Distance(Player1.body.Position.X, NewTeleportingPos.X) <= 4f && MathHelper.Distance(Player1.body.Position.Y, NewTeleportingPos.Y) <= 4f) {
						Player1.CanMove = true;
						Player1.body.Enabled = true;
						Player1.body.Position = NewTeleportingPos;
						BeginTeleporting = false;
						Player1.body.LinearVelocity = Vector2.Zero;
						Player1.body.ClearForce();
						Player1.body.ClearImpulse();
					}
				}
				// After 4000 ms the position is forced onto the target. On the next frame the
				// easing step is zero, the 4-unit test passes, and the teleport finishes.
				if (TeleportingTimer > 4000f) {
					Player1.body.Position = NewTeleportingPos;
				}
			} else {
				// Fans only turn while no teleport is running.
				Fan_Rotation += Fan_Rotations_Speed * 2f;
			}

			// CanMove is recomputed here every frame, so a value set elsewhere only lasts until
			// this point unless a later step in this frame overrides it.
			if (Menus.ShowTextBackground || Player1Camera.Panning || BeginTeleporting) {
				Player1.CanMove = false;
				PlayerOneMoveLock = false;
			} else {
				Player1.CanMove = true;
			}

			if (kb.IsKeyDown(Keys.H) || Pad1.Buttons.Back == ButtonState.Pressed) {
				drawStats = true;
			} else {
				drawStats = false;
			}

			// Each key held adds 100 exp per frame, not per press.
			if (DebugMode) {
				if (kb.IsKeyDown(Keys.L)) {
					Player1.Stats.GravitySelf.GainExp(100f);
				}
				if (kb.IsKeyDown(Keys.K)) {
					Player1.Stats.Staminer.GainExp(100f);
				}
				if (kb.IsKeyDown(Keys.J)) {
					Player1.Stats.GravityProject.GainExp(100f);
				}
			}

			if (isdieing) {
				Player1.CanMove = false;
				// Opens the menu once the fade reaches 250 or is at 0. The cursor lands on retry
				// (2) when a checkpoint exists, otherwise on restart (1).
				if (RsLib.FadeAlpha >= 250 || RsLib.FadeAlpha == 0) {
					InGameMenu = true;
					if (GotCheckPoint) {
						InGameMenuOpt = 2;
					} else {
						InGameMenuOpt = 1;
					}
					Player1.CanMove = true;
					isdieing = false;
				}
			}

			// The isdieing guard stops the red fade being restarted on every frame while health
			// stays at or below zero.
			if (Player1.Helth <= 0f && !isdieing && !InGameMenu) {
				RsLib.FadeToColor(Color.Red);
				Player1.CanMove = false;
				isdieing = true;
			}

			// Not edge-triggered. The menu only closes on a fresh Start press, so holding Start
			// does not toggle it back and forth.
			if (kb.IsKeyDown(Keys.Escape) || Pad1.Buttons.Start == ButtonState.Pressed) {
				InGameMenu = true;
				InGameMenuOpt = 0;
			}

			if (kb.IsKeyDown(Keys.F) || Pad1.Buttons.B == ButtonState.Pressed) {
				// Sensing needs stamina above zero, but a camera pan forces it on regardless.
				Player1.IsSenceing = Player1.Staminer > 0f;
			} else {
				Player1.IsSenceing = false;
			}
			if (Player1Camera.Panning) {
				Player1.IsSenceing = true;
			}

			// All three inputs are edge-triggered: a fresh Space press, the right trigger crossing
			// 0.5, or a fresh shoulder press. Holding any of them does not repeat the jump.
			if ((kb.IsKeyDown(Keys.Space) && lastkb.IsKeyUp(Keys.Space))
				|| (Pad1.Triggers.Right >= 0.5f && LastPad1.Triggers.Right < 0.5f)
				|| (Pad1.Buttons.RightShoulder == ButtonState.Pressed && LastPad1.Buttons.RightShoulder == ButtonState.Released)) {
				Player1.Jump(ref time);
			}

			if (!PlayerOneMoveLock) {
				if ((kb.IsKeyDown(Keys.T) && lastkb.IsKeyUp(Keys.T)) || Pad1.Buttons.X == ButtonState.Pressed) {
					// Also requires CanMove, so teleporting is blocked during pans, text or an
					// active teleport.
					if (LastPad1.Buttons.X == ButtonState.Released && Player1.CanMove) {
						Player1.Teleport();
					}
				}
			}

			// Normal mode applies only when no bend modifier is held: LeftShift up, left trigger
			// under 0.5 and left shoulder released. Otherwise the else branch runs, and only if
			// the player is not jumping.
			if (kb.IsKeyUp(Keys.LeftShift) && Pad1.Triggers.Left < 0.5f && Pad1.Buttons.LeftShoulder == ButtonState.Released) {
				if (kb.IsKeyDown(Keys.W)) {
					// This branch passes true to UseGravity; the bending branch passes false.
					Player1.UseGravity(new Vector2(0f, -1f), true, ref time);
				}
				if (kb.IsKeyDown(Keys.S)) {
					Player1.UseGravity(new Vector2(0f, 1f), true, ref time);
				}
				if (kb.IsKeyDown(Keys.A)) {
					Player1.UseGravity(new Vector2(-1f, 0f), true, ref time);
				}
				if (kb.IsKeyDown(Keys.D)) {
					Player1.UseGravity(new Vector2(1f, 0f), true, ref time);
				}
				// The stick is fed every frame even at rest. Y is negated because stick-up is
				// positive while screen Y grows downward.
				Player1.UseGravity(new Vector2(Pad1.ThumbSticks.Right.X, -Pad1.ThumbSticks.Right.Y), true, ref time);

				if (!PlayerOneMoveLock) {
					if (kb.IsKeyDown(Keys.Right)) {
						Player1.Move(1f);
					}
					if (kb.IsKeyDown(Keys.Left)) {
						Player1.Move(-1f);
					}
				}

				// viewoffset shifts the camera target along the camera's rotated vertical axis,
				// within roughly ±200.
				if (!BeginTeleporting) {
					if (Pad1.IsConnected) {
						// Dead zone is 0.1. viewtimer must pass 500 ms of holding before the
						// offset moves, so brief stick touches do not pan. The bound is tested
						// before each 3·Y step, so the offset can stop just past ±200.
						if (Pad1.ThumbSticks.Left.Y > 0.1f || Pad1.ThumbSticks.Left.Y < -0.1f) {
							if (viewtimer < 600f) {
								viewtimer += (float)time.ElapsedGameTime.TotalMilliseconds;
							}
							if (viewtimer > 500f && viewoffset < 200f && viewoffset > -200f) {
								viewoffset -= Pad1.ThumbSticks.Left.Y * 3f;
							}
						} else {
							// On release the offset returns by 3 per frame. viewtimer decays by 1
							// per frame, not per millisecond.
							if (viewoffset > 0f) {
								viewoffset -= 3f;
							}
							if (viewoffset < 0f) {
								viewoffset += 3f;
							}
							if (viewtimer > 0f) {
								viewtimer--;
							}
						}
					} else {
						// Without a pad, the arrow keys move the offset by 3 per frame and it
						// drifts back to 0 when released.
						if (kb.IsKeyDown(Keys.Down)) {
							if (viewoffset < 200f) {
								viewoffset += 3f;
							}
						} else if (viewoffset > 0f) {
							viewoffset -= 3f;
						}
						if (kb.IsKeyDown(Keys.Up)) {
							if (viewoffset > -200f) {
								viewoffset -= 3f;
							}
						} else if (viewoffset < 0f) {
							viewoffset += 3f;
						}
					}
				}

				if (Pad1.IsConnected && !PlayerOneMoveLock) {
					if (Math.Abs(Pad1.ThumbSticks.Left.X) > 0.1f) {
						Player1.Move(Pad1.ThumbSticks.Left.X);
					}
				}
				// Leaving bend mode drops any accumulated ForcePos.
				PlayerOneBendingGravity = false;
				Player1.ForcePos = Vector2.Zero;
			} else if (!Player1.isjumping) {
				PlayerOneBendingGravity = true;
				// Inputs are rotated into camera space. At a rotation of π/2, Right's (5,0)
				// becomes about (0,5).
				Matrix cameraRotation = Matrix.CreateRotationZ(Player1Camera.Rotation);
				if (kb.IsKeyDown(Keys.Right)) {
					Player1.ForcePos += Vector2.Transform(new Vector2(5f, 0f), cameraRotation);
				}
				if (kb.IsKeyDown(Keys.Left)) {
					Player1.ForcePos += Vector2.Transform(new Vector2(-5f, 0f), cameraRotation);
				}
				if (kb.IsKeyDown(Keys.Up)) {
					Player1.ForcePos += Vector2.Transform(new Vector2(0f, -5f), cameraRotation);
				}
				if (kb.IsKeyDown(Keys.Down)) {
					Player1.ForcePos += Vector2.Transform(new Vector2(0f, 5f), cameraRotation);
				}
				// ForcePos keeps accumulating across frames while held, because it is only reset
				// in normal mode. The stick contributes up to 7 per axis and keys 5.
				Player1.ForcePos += Vector2.Transform(new Vector2(7f * Pad1.ThumbSticks.Left.X, -7f * Pad1.ThumbSticks.Left.Y), cameraRotation);
				// Cleared before the UseGravity calls below, so each frame starts from zero.
				Player1.ForceGravity = Vector2.Zero;
				if (kb.IsKeyDown(Keys.W)) {
					Player1.UseGravity(new Vector2(0f, -1f), false, ref time);
				}
				if (kb.IsKeyDown(Keys.S)) {
					Player1.UseGravity(new Vector2(0f, 1f), false, ref time);
				}
				if (kb.IsKeyDown(Keys.A)) {
					Player1.UseGravity(new Vector2(-1f, 0f), false, ref time);
				}
				if (kb.IsKeyDown(Keys.D)) {
					Player1.UseGravity(new Vector2(1f, 0f), false, ref time);
				}
				Player1.UseGravity(new Vector2(Pad1.ThumbSticks.Right.X, -Pad1.ThumbSticks.Right.Y), false, ref time);
			}

			// In box-toss mode the camera follows GameObjects[4] while CurrentDistance is above
			// zero. Otherwise it follows the player offset by the rotated viewoffset.
			if (HammerThrough && CurrentDistance > 0f) {
				Player1Camera.Update(GameObjects[4].body.Position);
			} else {
				Player1Camera.Update(Player1.body.Position + Vector2.Transform(new Vector2(0f, viewoffset), Matrix.CreateRotationZ(Player1Camera.Rotation)));
			}

			Player1.Update(ref time);

			// The pointer fields count used slots; null entries inside that range are skipped.
			for (int i = 0; i < SwitchPointer; i++) {
				if (GameSwitchs[i] != null) {
					GameSwitchs[i].Update(ref time, ref GameObjects, ref GameGravityFields);
				}
			}

			for (int i = 0; i < RegionPointer; i++) {
				// Positions are truncated to int for the Contains test, and an activated region is
				// never checked again.
				if (GameRegions[i] != null && GameRegions[i].Rect.Contains((int)Player1.body.Position.X, (int)Player1.body.Position.Y) && !GameRegions[i].Activated) {
					GameRegions[i].Check(ref time);
				}
			}

			// Soldiers freeze while a teleport runs.
			if (!BeginTeleporting) {
				for (int i = 0; i < SolderPointer; i++) {
					if (GameSolders[i] != null) {
						GameSolders[i].Update(ref time);
					}
				}
			}

			// Updates every slot up to MaxGravityFieldEmitters, while Draw renders only up to
			// circulorGravityFieldEmitterPointer.
			for (int i = 0; i < MaxGravityFieldEmitters; i++) {
				BuildEmiters.CircleGravityFieldEmitters[i].Update((float)time.TotalGameTime.TotalSeconds, (float)time.ElapsedGameTime.TotalSeconds);
			}

			// StartLevel counts down once per frame before the run clock starts, and the clock
			// pauses during teleports.
			if (Menus.StartLevel == 0) {
				if (!BeginTeleporting) {
					CurrentTimeRun += time.ElapsedGameTime;
				}
			} else {
				Menus.StartLevel--;
			}

			if (HeighjumpMode) {
				// Height grows as Y falls, because screen Y points down. Y = 100 gives 129.5,
				// which Convert.ToInt32 rounds to even, giving 130.
				CurrentHeight = Convert.ToInt32(229.5f - Player1.body.Position.Y);
				if (CurrentHeight > MaxHeight) {
					MaxHeight = CurrentHeight;
				}
			}

			// Copied every frame, so the selected slot always holds the latest values.
			SaveData[(int)Menus.SlotSelected].MaxHelth = Player1.MaxHelth;
			SaveData[(int)Menus.SlotSelected].MaxStaminer = Player1.MaxStaminer;
			SaveData[(int)Menus.SlotSelected].SGravity = Player1.Stats.GravityProject;
			SaveData[(int)Menus.SlotSelected].SGravitySelf = Player1.Stats.GravitySelf;
			SaveData[(int)Menus.SlotSelected].SStaminer = Player1.Stats.Staminer;
		}

		/// <summary>
		/// Options: 0 resume, 1 restart from level start, 2 retry from checkpoint, 3 exit.
		/// </summary>
		public void UpdateGameMenu(ref GameTime time) {
			if (Pad1.Buttons.Start == ButtonState.Pressed && LastPad1.Buttons.Start == ButtonState.Released) {
				InGameMenu = false;
			}

			if ((kb.IsKeyDown(Keys.Down) && lastkb.IsKeyUp(Keys.Down))
				|| (Pad1.ThumbSticks.Left.Y < -0.8f && LastPad1.ThumbSticks.Left.Y >= -0.8f)
				|| Pad1.DPad.Down == ButtonState.Pressed) {
				// The last-D-pad check makes the D-pad edge-triggered. Without a checkpoint,
				// option 2 is skipped, going 1 → 3.
				if (LastPad1.DPad.Down == ButtonState.Released) {
					InGameMenuOpt++;
					if (!GotCheckPoint && InGameMenuOpt == 2) {
						InGameMenuOpt++;
					}
				}
			}

			if ((kb.IsKeyDown(Keys.Up) && lastkb.IsKeyUp(Keys.Up))
				|| (Pad1.ThumbSticks.Left.Y > 0.8f && LastPad1.ThumbSticks.Left.Y <= 0.8f)
				|| Pad1.DPad.Up == ButtonState.Pressed) {
				if (LastPad1.DPad.Up == ButtonState.Released) {
					InGameMenuOpt--;
					if (!GotCheckPoint && InGameMenuOpt == 2) {
						InGameMenuOpt--;
					}
				}
			}

			// Wraps the cursor: -1 becomes 3 and 4 becomes 0. Moving up from 3 without a
			// checkpoint goes 3 → 1.
			if (InGameMenuOpt < 0) {
				InGameMenuOpt = 3;
			}
			if (InGameMenuOpt > 3) {
				InGameMenuOpt = 0;
			}

			// Everything below runs only on a frame with Enter or A held, including the pending
			// actions that wait for the box to close.
			if (!(kb.IsKeyDown(Keys.Enter) || Pad1.Buttons.A == ButtonState.Pressed)) {
				return;
			}

			LastPad1 = Pad1;

			// Resume is refused while dead, so the player must restart, retry or exit.
			if (InGameMenuOpt == 0 && Player1.Helth > 0f) {
				InGameMenu = false;
				RsLib.ClearFade();
			}

			if (InGameMenuOpt == 1 && !restart) {
				restart = true;
				// When dead with no checkpoint no box is raised, so the restart block below runs
				// in this same frame.
				if (Player1.Helth > 0f || GotCheckPoint) {
					MessageBoxHander.NewMsgConfirm("Warning", "Do you wish to restart?", "You will lose any progress", "in this level");
				}
			}

			if (InGameMenuOpt == 2 && GotCheckPoint && !retry) {
				retry = true;
				// When dead, retry goes ahead immediately without asking.
				if (Player1.Helth > 0f) {
					MessageBoxHander.NewMsgConfirm("Warning", "Do you wish to retry", "from last checkpoint?");
				}
			}

			if (InGameMenuOpt == 3 && !exitgame) {
				exitgame = true;
				if (Player1.Helth > 0f) {
					MessageBoxHander.NewMsgConfirm("Warning", "You will lose any progress", "in this level.", "Do you wish to proceed?");
				}
				lastkb = kb;
				LastPad1 = Pad1;
			}

			// Cancel clears every pending choice, so none of the actions below run. It is taken
			// once, so a later choice that asks nothing is not cancelled by it.
			if (MessageBoxHander.Cancel) {
				restart = false;
				retry = false;
				exitgame = false;
				MessageBoxHander.Cancel = false;
			}

			// Restart reloads the level start and clears teleport, fade and pan state, then shows
			// the intro box for the active mode.
			if (restart && !MessageBoxHander.Is_Showing_Msg) {
				restart = false;
				if (Menus.CimimaticLockOut) {
					Menus.Reset_Cinamatic();
				}
				Player1Camera.BreakPan();
				LoadLevelStart();
				BeginTeleporting = false;
				TeleportingTimer = 0f;
				InGameMenu = false;
				Player1.body.Enabled = true;
				RsLib.ClearFade();
				if (Menus.CurrentMenu == "speedruns") {
					MessageBoxHander.NewMsg("Speed Run Mode", "Complete the level in the", "fastest possible time.");
				}
				if (HeighjumpMode) {
					MessageBoxHander.NewMsg("High Jump", "You have 20 seconds to", "try and get as high", "as you can");
					MaxHeight = 0f;
					CurrentHeight = 0f;
				}
				if (LongJumpMode) {
					MessageBoxHander.NewMsg("Long Jump", "Run to the right whilst jumping and", "using gravity, jump at the spikes.", "Tip: Use the 'hop skip and jump' method.");
				}
				if (HammerThrough) {
					MessageBoxHander.NewMsg("Box Toss", "There is a box located above your head.", "Use your abilities to through the box", "as far as you possible can.");
				}
				// Cleared just before campaign level 0 may set it again with all nine cinematic
				// triggers armed and currentcinimatic at 8.
				if (Menus.CimimaticLockOut) {
					Menus.CimimaticLockOut = false;
				}
				if (Menus.CurrentMenu == "campaign") {
					Menus.Reset_Cinamatic();
					if (!LevelEditorMode && Menus.currentLevel == 0) {
						Menus.CimimaticLockOut = true;
						for (int i = 0; i < 9; i++) {
							Menus.CinamaticTriggers[i] = true;
						}
						Menus.currentcinimatic = 8;
					}
				}
				Menus.ShowTextBackground = false;
				lastkb = kb;
				LastPad1 = Pad1;
				OutputHandler.Clear();
				// Clears leftover physics so the reloaded player does not keep old momentum.
				Player1.body.ClearForce();
				Player1.body.ClearImpulse();
				Player1.body.LinearVelocity = Vector2.Zero;
				PlayerOneMoveLock = false;
				Player1.CanMove = true;
			}

			if (retry && !MessageBoxHander.Is_Showing_Msg) {
				PlayerOneMoveLock = false;
				Player1.CanMove = true;
				retry = false;
				// Cinematic state is only reset in campaign levels past 0 outside the editor;
				// level 0 keeps its lockout.
				LoadCheckPointLoc();
				Player1Camera.BreakPan();
				BeginTeleporting = false;
				TeleportingTimer = 0f;
				InGameMenu = false;
				Player1.body.Enabled = true;
				RsLib.ClearFade();
				if (!LevelEditorMode && Menus.CurrentMenu == "campaign" && Menus.currentLevel != 0) {
					if (Menus.CimimaticLockOut) {
						Menus.CimimaticLockOut = false;
					}
					if (Menus.CurrentMenu == "campaign") {
						Menus.Reset_Cinamatic();
					}
				}
				Menus.ShowTextBackground = false;
				OutputHandler.Clear();
			}

			// In the editor, exit reloads the level start. Otherwise it returns to the
			// singleplayer menu, unless the player came from speedruns, puzzlemode or games, which
			// keep their menu and selection.
			if (exitgame && !MessageBoxHander.Is_Showing_Msg) {
				exitgame = false;
				PlayerOneMoveLock = false;
				Player1.CanMove = true;
				GameMode = false;
				InGameMenu = false;
				Player1.body.Rotation = 0f;
				BeginTeleporting = false;
				TeleportingTimer = 0f;
				if (LevelEditorMode) {
					LoadLevelStart();
				} else {
					if (Menus.CimimaticLockOut) {
						Menus.CimimaticLockOut = false;
					}
					if (Menus.CurrentMenu == "campaign") {
						Menus.Reset_Cinamatic();
					}
					if (Menus.CurrentMenu != "speedruns" && Menus.CurrentMenu != "puzzlemode" && Menus.CurrentMenu != "games") {
						Menus.CurrentMenu = "singleplayer";
					}
					Menus.ShowTextBackground = false;
					OutputHandler.Clear();
					if (Menus.CurrentMenu != "speedruns" && Menus.CurrentMenu != "puzzlemode" && Menus.CurrentMenu != "games") {
						Menus.optSelected = 0;
					}
					Menus.ChangeMenu();
					HeighjumpMode = false;
					HammerThrough = false;
					LongJumpMode = false;
				}
				lastkb = kb;
				LastPad1 = Pad1;
				RsLib.ClearFade();
				// Health is restored so the death check cannot fire again on the next play.
				Player1.Helth = Player1.MaxHelth;
				Player1.body.ClearForce();
				Player1.body.ClearImpulse();
				Player1.body.LinearVelocity = Vector2.Zero;
			}
		}

		protected override void Draw(GameTime gameTime) {
			// Cornflower blue only in the editor outside game and print-screen modes; black
			// otherwise.
			if (!_Thread_Phyiscs_Prossesing_Load) {
				if (!LevelEditorMode || PrintScreenMode || GameMode) {
					GraphicsDevice.Clear(Color.Black);
				} else {
					GraphicsDevice.Clear(Color.CornflowerBlue);
				}
			}

			if (!_Thread_Phyiscs_Prossesing_Load) {
				// The GUI batch is scaled by Zoom only, never rotated, and fade and flash are
				// drawn first.
				ScalingMatrix = Matrix.CreateScale(new Vector3(Zoom, Zoom, 1f));
				guiBatch.Begin(SpriteSortMode.Immediate, BlendState.NonPremultiplied, null, null, null, null, ScalingMatrix);
				RsLib.DrawFade(ref guiBatch, ref ViewPort);
				RsLib.DrawFlash(ref guiBatch, ref ViewPort);

				// Centre, rotate by the negative camera angle, move back, then scale. The world
				// turns about the screen centre; a 1280×720 viewport translates by (-640,-360)
				// using integer division.
				ScalingMatrix = Matrix.CreateTranslation(new Vector3(-ViewPort.Width / 2, -ViewPort.Height / 2, 0f));
				if (GameMode) {
					ScalingMatrix *= Matrix.CreateRotationZ(-Player1Camera.Rotation);
				} else {
					ScalingMatrix *= Matrix.CreateRotationZ(0f);
				}
				ScalingMatrix *= Matrix.CreateTranslation(new Vector3(ViewPort.Width / 2, ViewPort.Height / 2, 0f));
				ScalingMatrix *= Matrix.CreateScale(new Vector3(Zoom, Zoom, 1f));
				// Both batches are open in Immediate mode at once, so each draw reaches the screen
				// in call order.
				gameBatch.Begin(SpriteSortMode.Immediate, BlendState.NonPremultiplied, null, null, null, null, ScalingMatrix);

				if (Menus.ShowTextBackground) {
					guiBatch.Draw(ButtonHandler.TaskBar, new Rectangle(250, 200, 780, 400), Color.Black);
				}

				if (!InGameMenu) {
					if (GameMode || LevelEditorMode || Menus.CurrentMenu == "campaign") {
						OutputHandler.Draw(ref guiBatch, ref gameTime);
					}
				}

				if (GameMode) {
					// World and editor drawing are skipped while the load or save flag is set.
					if (!_Thread_Phyiscs_Prossesing_Load && !_Thread_Phyiscs_Prossesing_Save) {
						GameDraw(ref gameTime);
					}
				} else if (LevelEditorMode && !GameMode) {
					if (!_Thread_Phyiscs_Prossesing_Load && !_Thread_Phyiscs_Prossesing_Save) {
						LevelEditorDraw(ref gameTime);
					}
				} else if (!GameMode && !LevelEditorMode) {
					Menus.Draw();
				}

				// The A-button prompt appears once the cinematic timer passes 1000.
				if (Menus.CimimaticLockOut && Menus.timer > 1000d) {
					if ((GameMode && Menus.ShowTextBackground) || !GameMode) {
						guiBatch.Draw(buttonA, new Vector2(620f, 500f), Color.White);
					}
				}

				// The world batch ends here so the particle renderer, using its own matrices,
				// draws after it.
				gameBatch.End();

				if (!GameMode && LevelEditorMode) {
					SpriteBatchRender.RenderEmitter(TurretParticalRing, ref MovementMatrix);
				}
				if ((InGameMenu || !GameMode) && !LevelEditorMode) {
					SpriteBatchRender.RenderEmitter(SelectionEmitter);
				}
				SpriteBatchRender.RenderEmitter(ForceEmitter, ref MovementMatrix);
				for (int i = 0; i < gravityfieldemitterpointer; i++) {
					SpriteBatchRender.RenderEmitter(BuildEmiters.GravityFieldEmiters[i], ref MovementMatrix);
				}
				for (int i = 0; i < circulorGravityFieldEmitterPointer; i++) {
					SpriteBatchRender.RenderEmitter(BuildEmiters.CircleGravityFieldEmitters[i], ref MovementMatrix);
				}

				// The message box and debug text go on the GUI batch after the particles, so they
				// appear above them.
				MessageBoxHander.Draw(ref guiBatch, FontPack.DebugFontLarge, FontPack.DebugFont);

				if (DebugMode) {
					guiBatch.DrawString(FontPack.DebugFontLarge, RsLib.CalFps(ref gameTime), new Vector2(300f, 300f), Color.Red);
					if (AdminMode && !MessageBoxHander.Is_Showing_Msg) {
						DrawAdminMode();
					}
					guiBatch.DrawString(FontPack.DebugFontLarge, MathHelper.ToDegrees(playerangle).ToString(), new Vector2(300f, 400f), Color.White);
					guiBatch.DrawString(FontPack.DebugFontLarge, Difficulty.ToString(), new Vector2(300f, 450f), Color.White);
				}

				guiBatch.End();
			} else if ((Menus.CurrentMenu == "campaign" && Menus.currentLevel > 1) || Menus.CurrentMenu == "speedruns" || Menus.CurrentMenu == "games" || Menus.CurrentMenu == "puzzlemode" || (LevelEditorMode && !GameMode)) {
				GraphicsDevice.Clear(Color.Black);
				ScalingMatrix = Matrix.CreateTranslation(new Vector3(-ViewPort.Width / 2, -ViewPort.Height / 2, 0f));
				if (GameMode) {
					ScalingMatrix *= Matrix.CreateRotationZ(-Player1Camera.Rotation);
				} else {
					ScalingMatrix *= Matrix.CreateRotationZ(0f);
				}
				ScalingMatrix *= Matrix.CreateTranslation(new Vector3(ViewPort.Width / 2, ViewPort.Height / 2, 0f));
				ScalingMatrix *= Matrix.CreateScale(new Vector3(Zoom, Zoom, 1f));
				// Begin takes no matrix here, so the ScalingMatrix just built is used only by the
				// teleporter emitter below.
				gameBatch.Begin();
				int percent = (int)LevelSavingLoading.PercentCompleate;
				gameBatch.DrawString(FontPack.DebugFont, "For Hints and Tips Check Out www.gamestudio.example\\gravity", new Vector2(380f, 200f), Color.White);
				gameBatch.DrawString(FontPack.DebugFontLarge, "Loading " + percent.ToString() + "%", new Vector2(600f, 350f), Color.White);
				gameBatch.End();
			}

			// Runs on every frame, including the loading screen. The teleporter uses
			// ScalingMatrix, matching the camera-relative position it was triggered at, while the
			// checkpoint uses MovementMatrix.
			SpriteBatchRender.RenderEmitter(TeleporterEmitter, ref ScalingMatrix);
			SpriteBatchRender.RenderEmitter(CheckPointEmitter, ref MovementMatrix);
			base.Draw(gameTime);
		}
	}
}
