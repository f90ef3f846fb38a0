// Stand-in for a person's controller in the hand: the keyboard mode. A .NET startup hook
// (DOTNET_STARTUP_HOOKS=path/to/Stubs.dll) that plugs in the virtual controller once the game has
// started SDL and then drives it from MonoGame's keyboard state. The game's own code reads only GamePad.
using System;
using System.Reflection;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Stubs.Input;

internal static class StartupHook
{
    // Guards every SDL call of the hook; set once the game is exiting, before it shuts SDL down.
    static readonly object sdlLock = new object();
    static bool stopped;

    public static void Initialize()
    {
        Thread thread = new Thread(Run);
        thread.IsBackground = true;
        thread.Name = "Keyboard controller";
        thread.Start();
    }

    static void Run()
    {
        try
        {
            Loop();
        }
        catch (Exception e)
        {
            // Also when the process is no MonoGame game at all (MonoGame fails to load).
            Console.Error.WriteLine("Keyboard controller stopped: " + e.Message);
        }
    }

    static void Loop()
    {
        // Wait until the game exists and has started SDL.
        PropertyInfo instance = typeof(Game).GetProperty("Instance", BindingFlags.NonPublic | BindingFlags.Static);
        Game game;
        while ((game = (Game)instance.GetValue(null)) == null || !VirtualController.IsSdlStarted)
            Thread.Sleep(20);
        game.Exiting += delegate { lock (sdlLock) stopped = true; };

        Console.WriteLine("Keyboard controller: arrows = DPad, Enter = A, Esc/Backspace = B, X, Y, Space = Start, "
            + "Tab = Back, WASD/IJKL = sticks, Q/E = shoulders, Z/C = triggers, F12 = unplug/plug in.");
        bool lastF12 = false;
        lock (sdlLock)
            VirtualController.Attach();
        while (true)
        {
            KeyboardState state;
            try
            {
                state = Keyboard.GetState();
            }
            catch (InvalidOperationException)
            {
                // The game thread changed the key list while it was read: read it again.
                continue;
            }
            lock (sdlLock)
            {
                if (stopped || instance.GetValue(null) != game)
                    return;
                Drive(state, !lastF12 && state.IsKeyDown(Keys.F12));
            }
            lastF12 = state.IsKeyDown(Keys.F12);
            Thread.Sleep(5);
        }
    }

    static void Drive(KeyboardState state, bool togglePlug)
    {
        if (togglePlug)
        {
            if (VirtualController.IsAttached)
                VirtualController.Detach();
            else
                VirtualController.Attach();
        }
        if (!VirtualController.IsAttached)
            return;

        VirtualController.SetButton(Buttons.DPadUp, state.IsKeyDown(Keys.Up));
        VirtualController.SetButton(Buttons.DPadDown, state.IsKeyDown(Keys.Down));
        VirtualController.SetButton(Buttons.DPadLeft, state.IsKeyDown(Keys.Left));
        VirtualController.SetButton(Buttons.DPadRight, state.IsKeyDown(Keys.Right));
        VirtualController.SetButton(Buttons.A, state.IsKeyDown(Keys.Enter));
        VirtualController.SetButton(Buttons.B, state.IsKeyDown(Keys.Escape) || state.IsKeyDown(Keys.Back));
        VirtualController.SetButton(Buttons.X, state.IsKeyDown(Keys.X));
        VirtualController.SetButton(Buttons.Y, state.IsKeyDown(Keys.Y));
        VirtualController.SetButton(Buttons.Start, state.IsKeyDown(Keys.Space));
        VirtualController.SetButton(Buttons.Back, state.IsKeyDown(Keys.Tab));
        VirtualController.SetButton(Buttons.LeftShoulder, state.IsKeyDown(Keys.Q));
        VirtualController.SetButton(Buttons.RightShoulder, state.IsKeyDown(Keys.E));
        VirtualController.SetThumbSticks(Stick(state, Keys.W, Keys.S, Keys.A, Keys.D),
            Stick(state, Keys.I, Keys.K, Keys.J, Keys.L));
        VirtualController.SetTriggers(state.IsKeyDown(Keys.Z) ? 1 : 0, state.IsKeyDown(Keys.C) ? 1 : 0);
    }

    static Vector2 Stick(KeyboardState state, Keys up, Keys down, Keys left, Keys right)
    {
        return new Vector2((state.IsKeyDown(right) ? 1 : 0) - (state.IsKeyDown(left) ? 1 : 0),
            (state.IsKeyDown(up) ? 1 : 0) - (state.IsKeyDown(down) ? 1 : 0));
    }
}
