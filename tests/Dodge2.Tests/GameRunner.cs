using System;
using System.Diagnostics;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Stubs.Input;

namespace Dodge2.Tests
{
    /// <summary>
    /// Runs a real MonoGame game in the test's process, frame by frame, instead of Game.Run's endless
    /// loop: each step does what MonoGame's SDL run loop does (pump SDL's events, tick, run work queued
    /// for the game's thread) and advances exactly one frame of game time without waiting for the
    /// clock. The controller is the SDL virtual controller. Needs DISPLAY (Xvfb) and
    /// ALSOFT_DRIVERS=null in the environment; one runner at a time per process, created and used on
    /// one thread.
    /// </summary>
    public sealed class GameRunner : IDisposable
    {
        const BindingFlags Hidden = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static;
        static readonly Assembly monoGame = typeof(Game).Assembly;
        static readonly FieldInfo accumulatedTime = typeof(Game).GetField("_accumulatedElapsedTime", Hidden);
        static readonly FieldInfo previousTicks = typeof(Game).GetField("_previousTicks", Hidden);
        static readonly FieldInfo gameTimer = typeof(Game).GetField("_gameTimer", Hidden);
        static readonly MethodInfo runQueued = monoGame.GetType("Microsoft.Xna.Framework.Threading").GetMethod("Run", Hidden);

        readonly Action pumpEvents;

        public Game Game { get; private set; }

        // True once the game has called Exit() and the exit went through.
        public bool Exited { get; private set; }

        // Starts the game (Initialize, LoadContent, one frame) with the controller plugged in or not.
        public GameRunner(Game game, bool controllerAttached = true)
        {
            if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("DISPLAY")))
                throw new InvalidOperationException("Set DISPLAY to an X server (Xvfb :99, DISPLAY=:99).");
            Game = game;
            // MonoGame makes its graphics calls on the thread it met first; this test may be another.
            monoGame.GetType("Microsoft.Xna.Framework.Threading").GetField("_mainThreadId", Hidden)
                .SetValue(null, Environment.CurrentManagedThreadId);
            object platform = typeof(Game).GetField("Platform", Hidden).GetValue(game);
            pumpEvents = platform.GetType().GetMethod("SdlRunLoop", Hidden).CreateDelegate<Action>(platform);
            game.Exiting += delegate { Exited = true; };
            game.InactiveSleepTime = TimeSpan.Zero;

            if (controllerAttached)
                VirtualController.Attach();
            game.RunOneFrame();
            // Game.Run shows the window after the first frame; RunOneFrame leaves it hidden.
            ((Delegate)monoGame.GetType("Sdl+Window").GetField("Show").GetValue(null)).DynamicInvoke(game.Window.Handle);
        }

        // Runs frames (one Update and one Draw each); stops early once the game has exited.
        public void Step(int frames = 1)
        {
            for (int i = 0; i < frames && !Exited; i++)
            {
                pumpEvents();
                accumulatedTime.SetValue(Game, Game.TargetElapsedTime);
                previousTicks.SetValue(Game, ((Stopwatch)gameTimer.GetValue(Game)).Elapsed.Ticks);
                Game.Tick();
                runQueued.Invoke(null, null);
                // (Not GraphicsDevice.DisposeContexts: it would delete an earlier game's GL context
                // after that game shut SDL down, which crashes. A game has one context.)
            }
        }

        public void Press(Buttons button)
        {
            VirtualController.SetButton(button, true);
        }

        public void Release(Buttons button)
        {
            VirtualController.SetButton(button, false);
        }

        // Holds a button for one frame, then lets go for one: the game sees one press.
        public void Tap(Buttons button)
        {
            Press(button);
            Step();
            Release(button);
            Step();
        }

        public void Dispose()
        {
            if (Game == null)
                return;
            VirtualController.Detach();
            // MonoGame's sound objects free their OpenAL ids when disposed, at the latest in their
            // finalizers, when the next game's context, which hands out the same ids, may be current:
            // the wave bank would delete that game's buffers and instances left in the static pool would
            // stop its sources, such as a looping cue. So the wave bank (and with it its instances) is
            // disposed while its own context is current, and the pool starts empty.
            (Game as Game1)?.waveBank?.Dispose();
            Type pool = monoGame.GetType("Microsoft.Xna.Framework.Audio.SoundEffectInstancePool");
            ((System.Collections.IList)pool.GetField("_playingInstances", Hidden).GetValue(null)).Clear();
            ((System.Collections.IList)pool.GetField("_pooledInstances", Hidden).GetValue(null)).Clear();
            Game.Dispose();
            Game = null;
            // Disposing a game shuts OpenAL down but leaves the sound system marked as started, so
            // the next game in this process could not start it again.
            FieldInfo soundState = typeof(Microsoft.Xna.Framework.Audio.SoundEffect).GetField("_systemState", Hidden);
            soundState.SetValue(null, Enum.ToObject(soundState.FieldType, 0));
        }
    }
}
