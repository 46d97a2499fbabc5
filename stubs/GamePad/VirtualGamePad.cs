// Stand-in for a gamepad: an SDL2 virtual game controller attached in-process, which MonoGame
// then reads as a real pad (PlayerIndex.One when no other pad is connected). It rests with
// everything released and is driven by the static methods below or by lines on standard input
// (read by the GamerServicesComponent stand-in):
//   press <button> | release <button> | stick left|right <x> <y> | trigger left|right <value>
// Buttons: A B X Y Back Start LeftShoulder RightShoulder LeftStick RightStick DPadUp DPadDown
// DPadLeft DPadRight. Stick values -1..1 (y up positive), trigger values 0..1.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Text;
using Microsoft.Xna.Framework.Input;

namespace Stubs
{
    public static class VirtualGamePad
    {
        // The library MonoGame itself loads; dlopen by this soname returns MonoGame's copy.
        const string Sdl = "libSDL2-2.0.so.0";

        [StructLayout(LayoutKind.Sequential)]
        struct SdlGuid
        {
            public ulong Low;
            public ulong High;
        }

        [DllImport(Sdl)]
        static extern int SDL_JoystickAttachVirtual(int type, int naxes, int nbuttons, int nhats);
        [DllImport(Sdl)]
        static extern SdlGuid SDL_JoystickGetDeviceGUID(int deviceIndex);
        [DllImport(Sdl)]
        static extern void SDL_JoystickGetGUIDString(SdlGuid guid, byte[] text, int size);
        [DllImport(Sdl)]
        static extern int SDL_GameControllerAddMapping([MarshalAs(UnmanagedType.LPUTF8Str)] string mapping);
        [DllImport(Sdl)]
        static extern IntPtr SDL_JoystickOpen(int deviceIndex);
        [DllImport(Sdl)]
        static extern int SDL_JoystickSetVirtualButton(IntPtr joystick, int button, byte value);
        [DllImport(Sdl)]
        static extern int SDL_JoystickSetVirtualAxis(IntPtr joystick, int axis, short value);
        [DllImport(Sdl)]
        static extern void SDL_JoystickUpdate();
        [DllImport(Sdl)]
        static extern IntPtr SDL_GetError();

        const string Mapping = ",Virtual Pad,a:b0,b:b1,x:b2,y:b3,back:b4,guide:b5,start:b6,leftstick:b7,rightstick:b8,leftshoulder:b9,rightshoulder:b10,dpup:b11,dpdown:b12,dpleft:b13,dpright:b14,leftx:a0,lefty:a1,rightx:a2,righty:a3,lefttrigger:a4,righttrigger:a5,";

        static readonly Dictionary<Buttons, int> buttonIndex = new Dictionary<Buttons, int>
        {
            { Buttons.A, 0 }, { Buttons.B, 1 }, { Buttons.X, 2 }, { Buttons.Y, 3 },
            { Buttons.Back, 4 }, { Buttons.BigButton, 5 }, { Buttons.Start, 6 },
            { Buttons.LeftStick, 7 }, { Buttons.RightStick, 8 },
            { Buttons.LeftShoulder, 9 }, { Buttons.RightShoulder, 10 },
            { Buttons.DPadUp, 11 }, { Buttons.DPadDown, 12 }, { Buttons.DPadLeft, 13 }, { Buttons.DPadRight, 14 },
        };

        static IntPtr joystick;

        public static bool IsAttached
        {
            get { return joystick != IntPtr.Zero; }
        }

        /// <summary>
        /// Attaches the pad (once). Call after MonoGame's Game constructor has initialised SDL.
        /// </summary>
        public static void Attach()
        {
            if (IsAttached)
                return;
            int index = SDL_JoystickAttachVirtual(2 /* game controller */, 6, 15, 0);
            if (index < 0)
                throw new InvalidOperationException("SDL_JoystickAttachVirtual failed: " + Marshal.PtrToStringUTF8(SDL_GetError()));
            byte[] guid = new byte[33];
            SDL_JoystickGetGUIDString(SDL_JoystickGetDeviceGUID(index), guid, guid.Length);
            SDL_GameControllerAddMapping(Encoding.ASCII.GetString(guid).TrimEnd('\0') + Mapping);
            joystick = SDL_JoystickOpen(index);
            Reset();
        }

        /// <summary>
        /// Releases every button, centres both sticks and lets go of both triggers.
        /// </summary>
        public static void Reset()
        {
            foreach (int button in buttonIndex.Values)
                SDL_JoystickSetVirtualButton(Joystick, button, 0);
            SetLeftStick(0, 0);
            SetRightStick(0, 0);
            SetLeftTrigger(0);
            SetRightTrigger(0);
        }

        // Each change is taken in by SDL at once, so GamePad.GetState sees it even when nothing
        // pumps SDL's events (Game.RunOneFrame does not).

        public static void Press(Buttons buttons)
        {
            SetButtons(buttons, 1);
        }

        public static void Release(Buttons buttons)
        {
            SetButtons(buttons, 0);
        }

        public static void SetLeftStick(float x, float y)
        {
            SetAxis(0, x);
            SetAxis(1, -y);
        }

        public static void SetRightStick(float x, float y)
        {
            SetAxis(2, x);
            SetAxis(3, -y);
        }

        public static void SetLeftTrigger(float value)
        {
            SetTrigger(4, value);
        }

        public static void SetRightTrigger(float value)
        {
            SetTrigger(5, value);
        }

        /// <summary>
        /// Runs one text command, e.g. "press A", "stick left 0.8 0", "trigger right 1".
        /// </summary>
        public static void Command(string line)
        {
            string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
                return;
            string verb = words[0].ToLowerInvariant();
            if ((verb == "press" || verb == "release") && words.Length == 2)
            {
                Buttons button = (Buttons)Enum.Parse(typeof(Buttons), words[1], true);
                if (!buttonIndex.ContainsKey(button))
                    throw new ArgumentException("Unknown button: " + words[1]);
                SetButtons(button, verb == "press" ? (byte)1 : (byte)0);
            }
            else if (verb == "stick" && words.Length == 4)
            {
                float x = float.Parse(words[2], CultureInfo.InvariantCulture);
                float y = float.Parse(words[3], CultureInfo.InvariantCulture);
                if (IsLeft(words[1]))
                    SetLeftStick(x, y);
                else
                    SetRightStick(x, y);
            }
            else if (verb == "trigger" && words.Length == 3)
            {
                float value = float.Parse(words[2], CultureInfo.InvariantCulture);
                if (IsLeft(words[1]))
                    SetLeftTrigger(value);
                else
                    SetRightTrigger(value);
            }
            else
            {
                throw new ArgumentException("Unknown command: " + line);
            }
        }

        static bool IsLeft(string side)
        {
            side = side.ToLowerInvariant();
            if (side != "left" && side != "right")
                throw new ArgumentException("Expected left or right: " + side);
            return side == "left";
        }

        static IntPtr Joystick
        {
            get
            {
                if (!IsAttached)
                    throw new InvalidOperationException("The virtual gamepad is not attached (set VIRTUAL_PAD=1).");
                return joystick;
            }
        }

        static void SetButtons(Buttons buttons, byte value)
        {
            foreach (KeyValuePair<Buttons, int> pair in buttonIndex)
            {
                if ((buttons & pair.Key) != 0)
                    SDL_JoystickSetVirtualButton(Joystick, pair.Value, value);
            }
            SDL_JoystickUpdate();
        }

        // Sticks: -1..1 onto SDL's -32768..32767 (SDL's y points down).
        static void SetAxis(int axis, float value)
        {
            value = Math.Clamp(value, -1f, 1f);
            SDL_JoystickSetVirtualAxis(Joystick, axis, (short)Math.Round(value * 32767));
            SDL_JoystickUpdate();
        }

        // Triggers: 0..1 onto SDL's whole axis range, -32768..32767, which the mapping
        // (lefttrigger:a4) turns into the controller's 0..32767.
        static void SetTrigger(int axis, float value)
        {
            value = Math.Clamp(value, 0f, 1f);
            SDL_JoystickSetVirtualAxis(Joystick, axis, (short)Math.Round(value * 65535 - 32768));
            SDL_JoystickUpdate();
        }
    }
}
