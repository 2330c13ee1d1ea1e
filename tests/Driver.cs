using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Project_Exceed;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Project_Exceed.Tests
{
    [CollectionDefinition("game")]
    public class GameCollection : ICollectionFixture<Driver> { }

    /// <summary>
    /// One real Game1 for the run, stepped a frame at a time as MonoGame's own run loop does: SDL's
    /// events (the X pointer that xdotool moves and presses), then one Update and one Draw. RunOneFrame
    /// alone reads no events, so MonoGame 3.8.3's SdlGamePlatform.SdlRunLoop is reached by reflection.
    /// </summary>
    public sealed class Driver : IDisposable
    {
        public readonly Game1 Game1 = new Game1();
        public readonly string FirstState;
        public readonly Microsoft.Xna.Framework.Audio.SoundState FirstMusic;
        readonly object platform;
        readonly MethodInfo pump;

        public Driver()
        {
            Game1.RunOneFrame();
            FirstState = Game1.state;
            FirstMusic = Field<Microsoft.Xna.Framework.Audio.SoundEffectInstance>(Game1, "sound").State;
            platform = typeof(Microsoft.Xna.Framework.Game).GetField("Platform", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Game1);
            pump = platform.GetType().GetMethod("SdlRunLoop", BindingFlags.NonPublic | BindingFlags.Instance);
        }

        public void Frames(int n)
        {
            for (int i = 0; i < n; i++) {
                pump.Invoke(platform, null);
                Game1.RunOneFrame();
            }
        }

        public static void Xdo(string args)
        {
            using (Process p = Process.Start("xdotool", args)) p.WaitForExit();
        }

        /// <summary>Under Xvfb, SDL learns where the pointer went from a button event: a wheel click, which the game ignores.</summary>
        public void Click(int x, int y)
        {
            Xdo("mousemove " + x + " " + y);
            Xdo("click 4");
            Frames(3);
            Xdo("mousedown 1");
            Frames(6);
            Xdo("mouseup 1");
            Frames(6);
        }

        /// <summary>From the main menu: Start, player A's monster, player B's monster, Play.</summary>
        internal Game StartMatch(Point a, Point b)
        {
            Game1.state = "menu";
            Frames(2);
            Click(245, 256);
            Click(a.X, a.Y);
            Click(b.X, b.Y);
            Click(850, 700);
            Assert.Equal("game", Game1.state);
            return Field<Game>(Game1, "game");
        }

        public static readonly Point Toothy = new Point(740, 230), Giggle = new Point(360, 345), Flippy = new Point(670, 495);

        public static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(o);
        }

        public static GameTime Ms(int ms)
        {
            return new GameTime(TimeSpan.Zero, TimeSpan.FromMilliseconds(ms));
        }

        /// <summary>A match as Game1 builds it, stepped past its 3-second preview into "play".</summary>
        internal Game NewPlay()
        {
            string state = "game";
            Game game = new Game(Game1.Content, Field<Microsoft.Xna.Framework.Graphics.SpriteBatch>(Game1, "spriteBatch"), "toothy", "giggle", new Deck(Game1.Content));
            for (int i = 0; i < 5; i++) game.update(Ms(999), ref state);
            Assert.Equal("play", game.gameState);
            return game;
        }

        /// <summary>The board slots whose cards fit.</summary>
        internal static List<int> Slots(Deck deck, Func<Card, bool> fits)
        {
            return Enumerable.Range(0, 30).Where(s => fits(deck.getDeck[deck.getPositions[s]])).ToList();
        }

        /// <summary>Puts the player's cursor on a slot and presses one key once, player A's select key unless told.</summary>
        internal static string Pick(Monsters m, Deck deck, int slot, Keys key = Keys.Z)
        {
            m.getCursor.position = slot;
            m.getCursor.vex = Game.getXY(slot);
            return m.play(new KeyboardState(key), Ms(1), deck, "play");
        }

        /// <summary>Picks two slots, then lets the reveal run out so that the pair is judged.</summary>
        internal static string PickPair(Monsters m, Deck deck, int first, int second)
        {
            Pick(m, deck, first);
            Pick(m, deck, second);
            string state = "play";
            for (int i = 0; i < 2; i++) state = m.play(new KeyboardState(), Ms(999), deck, state);
            return state;
        }

        public void Dispose()
        {
            Game1.Dispose();
        }
    }
}
