// Stand-in for the game controller (an Xbox 360 pad): an SDL virtual game controller, attached in
// the same SDL library that MonoGame has loaded, so that MonoGame's own GamePad reads it. Tests press
// its buttons; the keyboard mode (StartupHook) drives it from the keyboard.
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace Stubs.Input
{
    public static unsafe class VirtualController
    {
        // SDL_INIT_GAMECONTROLLER, SDL_JOYSTICK_TYPE_GAMECONTROLLER.
        const uint InitGameController = 0x2000;
        const int TypeGameController = 1;

        // SDL functions, looked up in MonoGame's own handle of the SDL library.
        static bool bound;
        static delegate* unmanaged<uint, uint> wasInit;
        static delegate* unmanaged<int, int, int, int, int> attachVirtual;
        static delegate* unmanaged<int, int> detachVirtual;
        static delegate* unmanaged<int> numJoysticks;
        static delegate* unmanaged<int, int> deviceInstanceId;
        static delegate* unmanaged<int, IntPtr> open;
        static delegate* unmanaged<IntPtr, void> close;
        static delegate* unmanaged<IntPtr, int> instanceId;
        static delegate* unmanaged<IntPtr, int, byte, int> setButton;
        static delegate* unmanaged<IntPtr, int, short, int> setAxis;
        static delegate* unmanaged<IntPtr> getError;

        // The opened virtual joystick (IntPtr.Zero while unplugged).
        static IntPtr joystick;

        public static bool IsAttached
        {
            get { return joystick != IntPtr.Zero; }
        }

        /// <summary>
        /// True once the game has started SDL's game controller part (MonoGame does this when the
        /// Game is constructed); the controller can be attached from then on.
        /// </summary>
        public static bool IsSdlStarted
        {
            get { Bind(); return wasInit(InitGameController) != 0; }
        }

        // Plugs the controller in. MonoGame's GamePad sees it after its next pass over SDL's events.
        public static void Attach()
        {
            if (IsAttached)
                return;
            if (!IsSdlStarted)
                throw new InvalidOperationException("SDL has not been started by the game yet.");

            int deviceIndex = attachVirtual(TypeGameController, 6, 15, 0);
            if (deviceIndex < 0)
                throw new InvalidOperationException("SDL_JoystickAttachVirtual: " + Error());
            joystick = open(deviceIndex);
            if (joystick == IntPtr.Zero)
                throw new InvalidOperationException("SDL_JoystickOpen: " + Error());
        }

        // Unplugs the controller: GamePad.GetState(...).IsConnected turns false.
        public static void Detach()
        {
            if (!IsAttached)
                return;

            // (Once the game has shut SDL down, the controller is gone already.)
            if (IsSdlStarted)
            {
                int id = instanceId(joystick);
                for (int i = numJoysticks() - 1; i >= 0; i--)
                {
                    if (deviceInstanceId(i) == id)
                        detachVirtual(i);
                }
                close(joystick);
            }
            joystick = IntPtr.Zero;
        }

        // Presses or releases one button (one flag of XNA's Buttons, DPad included).
        public static void SetButton(Buttons button, bool down)
        {
            int index;
            switch (button)
            {
                case Buttons.A: index = 0; break;
                case Buttons.B: index = 1; break;
                case Buttons.X: index = 2; break;
                case Buttons.Y: index = 3; break;
                case Buttons.Back: index = 4; break;
                case Buttons.BigButton: index = 5; break;
                case Buttons.Start: index = 6; break;
                case Buttons.LeftStick: index = 7; break;
                case Buttons.RightStick: index = 8; break;
                case Buttons.LeftShoulder: index = 9; break;
                case Buttons.RightShoulder: index = 10; break;
                case Buttons.DPadUp: index = 11; break;
                case Buttons.DPadDown: index = 12; break;
                case Buttons.DPadLeft: index = 13; break;
                case Buttons.DPadRight: index = 14; break;
                default: throw new ArgumentException("Not a single button: " + button, "button");
            }
            if (IsAttached)
                setButton(joystick, index, (byte)(down ? 1 : 0));
        }

        // Moves both sticks; each component in -1..1, +Y is up as in XNA.
        public static void SetThumbSticks(Vector2 left, Vector2 right)
        {
            if (!IsAttached)
                return;
            setAxis(joystick, 0, ToAxis(left.X));
            setAxis(joystick, 1, ToAxis(-left.Y));
            setAxis(joystick, 2, ToAxis(right.X));
            setAxis(joystick, 3, ToAxis(-right.Y));
        }

        // Pulls both triggers; 0 is released, 1 fully pulled.
        public static void SetTriggers(float left, float right)
        {
            if (!IsAttached)
                return;
            // A virtual controller's trigger axes rest at -32768 and are full at 32767.
            setAxis(joystick, 4, ToAxis(MathHelper.Clamp(left, 0, 1) * 2 - 1));
            setAxis(joystick, 5, ToAxis(MathHelper.Clamp(right, 0, 1) * 2 - 1));
        }

        static short ToAxis(float value)
        {
            value = MathHelper.Clamp(value, -1, 1);
            return (short)(value < 0 ? value * 32768 : value * 32767);
        }

        static string Error()
        {
            return Marshal.PtrToStringUTF8(getError());
        }

        // Finds MonoGame's handle of the SDL library (internal class Sdl, field NativeLibrary) so that
        // these calls go to the very library the game runs on, and looks the functions up in it.
        static void Bind()
        {
            if (bound)
                return;
            Type sdl = typeof(Game).Assembly.GetType("Sdl", true);
            IntPtr lib = (IntPtr)sdl.GetField("NativeLibrary", BindingFlags.Public | BindingFlags.Static).GetValue(null);
            wasInit = (delegate* unmanaged<uint, uint>)NativeLibrary.GetExport(lib, "SDL_WasInit");
            attachVirtual = (delegate* unmanaged<int, int, int, int, int>)NativeLibrary.GetExport(lib, "SDL_JoystickAttachVirtual");
            detachVirtual = (delegate* unmanaged<int, int>)NativeLibrary.GetExport(lib, "SDL_JoystickDetachVirtual");
            numJoysticks = (delegate* unmanaged<int>)NativeLibrary.GetExport(lib, "SDL_NumJoysticks");
            deviceInstanceId = (delegate* unmanaged<int, int>)NativeLibrary.GetExport(lib, "SDL_JoystickGetDeviceInstanceID");
            open = (delegate* unmanaged<int, IntPtr>)NativeLibrary.GetExport(lib, "SDL_JoystickOpen");
            close = (delegate* unmanaged<IntPtr, void>)NativeLibrary.GetExport(lib, "SDL_JoystickClose");
            instanceId = (delegate* unmanaged<IntPtr, int>)NativeLibrary.GetExport(lib, "SDL_JoystickInstanceID");
            setButton = (delegate* unmanaged<IntPtr, int, byte, int>)NativeLibrary.GetExport(lib, "SDL_JoystickSetVirtualButton");
            setAxis = (delegate* unmanaged<IntPtr, int, short, int>)NativeLibrary.GetExport(lib, "SDL_JoystickSetVirtualAxis");
            getError = (delegate* unmanaged<IntPtr>)NativeLibrary.GetExport(lib, "SDL_GetError");
            bound = true;
        }
    }
}
