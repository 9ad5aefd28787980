using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.Xna.Framework;
using OVERKILL2;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Shooter.Tests
{
    /// <summary>
    /// Runs the real Game1 one frame at a time, with an SDL virtual game controller as pad one.
    /// Games are never disposed, and are kept from the garbage collector, whose finalizers would
    /// free their graphics from the wrong thread: Game.Dispose shuts OpenAL down for the whole
    /// process, after which a later game's cues end at once.
    /// </summary>
    public sealed class GameDriver
    {
        [StructLayout(LayoutKind.Sequential)]
        struct VirtualJoystickDesc
        {
            public ushort version, type, naxes, nbuttons, nhats, vendor_id, product_id, padding;
            public uint button_mask, axis_mask;
            public IntPtr name, userdata, update, setPlayerIndex, rumble, rumbleTriggers, setLED, sendEffect;
        }

        [DllImport("SDL2")] static extern int SDL_JoystickAttachVirtualEx(ref VirtualJoystickDesc desc);
        [DllImport("SDL2")] static extern IntPtr SDL_JoystickOpen(int index);
        [DllImport("SDL2")] static extern int SDL_JoystickSetVirtualButton(IntPtr joystick, int button, byte value);
        [DllImport("SDL2")] static extern int SDL_JoystickSetVirtualAxis(IntPtr joystick, int axis, short value);

        public const int A = 0, B = 1, Start = 6, LeftShoulder = 9, RightShoulder = 10;
        public const int LeftX = 0, LeftY = 1, LeftTrigger = 4, RightTrigger = 5;

        static GameDriver()
        {
            // Our SDL calls must reach the very library MonoGame loaded.
            NativeLibrary.SetDllImportResolver(typeof(GameDriver).Assembly, (name, assembly, path) =>
                (IntPtr)typeof(Game).Assembly.GetType("Sdl").GetField("NativeLibrary", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).GetValue(null));
        }

        public readonly Game1 Game;
        static IntPtr pad;
        static readonly List<Game1> games = new List<Game1>();
        readonly object platform;
        readonly MethodInfo pumpEvents;

        public GameDriver()
        {
            Game = new Game1();
            Game.IsFixedTimeStep = false;
            games.Add(Game);
            platform = typeof(Game).GetField("Platform", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Game);
            pumpEvents = platform.GetType().GetMethod("SdlRunLoop", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (pad == IntPtr.Zero)
            {
                // One pad for every game, so it stays the first pad.
                VirtualJoystickDesc desc = new VirtualJoystickDesc { version = 1, type = 1, naxes = 6, nbuttons = 21, name = Marshal.StringToCoTaskMemUTF8("Test pad") };
                pad = SDL_JoystickOpen(SDL_JoystickAttachVirtualEx(ref desc));
            }
            Axis(LeftX, 0);
            Axis(LeftY, 0);
            Axis(LeftTrigger, short.MinValue);
            Axis(RightTrigger, short.MinValue);
            Frames(2);
        }

        public void Frames(int count)
        {
            for (int i = 0; i < count; i++)
            {
                pumpEvents.Invoke(platform, null);
                Game.RunOneFrame();
            }
        }

        public void Button(int button, bool down)
        {
            SDL_JoystickSetVirtualButton(pad, button, (byte)(down ? 1 : 0));
        }

        public void Axis(int axis, short value)
        {
            SDL_JoystickSetVirtualAxis(pad, axis, value);
        }

        /// <summary>
        /// Holds the button for two frames, then lets it go for two.
        /// </summary>
        public void Press(int button)
        {
            Button(button, true);
            Frames(2);
            Button(button, false);
            Frames(2);
        }

        public object Get(string field)
        {
            return typeof(Game1).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Game);
        }

        public void Set(string field, object value)
        {
            typeof(Game1).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(Game, value);
        }

        public string State
        {
            get { return Get("gameState").ToString(); }
        }

        public SpriteManager Sprites
        {
            get { return (SpriteManager)Get("spriteManager"); }
        }

        public SoundEngine Sound
        {
            get { return (SoundEngine)Get("soundEngine"); }
        }

        /// <summary>
        /// Runs frames until the condition holds; fails after maxFrames.
        /// </summary>
        public void Until(Func<bool> condition, int maxFrames = 20000)
        {
            for (int i = 0; i < maxFrames && !condition(); i++)
            {
                Frames(1);
            }
            Assert.True(condition(), "still " + State + " after " + maxFrames + " frames");
        }

        public void ToTitle()
        {
            Until(() => State == "titleScreen");
        }

        /// <summary>
        /// From the splash screen through title, instructions and cut scene into the level that
        /// currentCutScene names.
        /// </summary>
        public void ToPlay()
        {
            ToTitle();
            Press(Start);
            Press(Start);
            Until(() => ((CutSceneDisplayObject)Get("cutSceneDisplayObject")).isDone);
            Press(Start);
            Assert.Equal("gamePlay", State);
        }
    }
}
