/*
 * Checks each job of the game end to end through the one Game1 that the Driver fixture shares.
 * That covers menu and screen navigation by real pointer clicks, character select, the shuffled
 * deck and its three-second preview, picking and clearing pairs, weapon hits, idle damage and
 * knock-outs. Tests run one at a time on that same Game1, so most begin by setting Game1.state or
 * by building a new match instead of relying on where the last test stopped. Match checks mostly
 * call Game.update with fixed GameTime steps from Ms, while click checks pump real frames.
 * ExitTest launches the built program as its own process.
 */
using System.Diagnostics;
using System.IO;
using System.Linq;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Xunit;
using static Project_Exceed.Tests.Driver;

namespace Project_Exceed.Tests
{
    /// <summary>One test a job of the game, each through the real Game1 and its screens.</summary>
    [Collection("game")]
    public class JobTests
    {
        /// <summary>
        /// The fixture is shared by every test in the "game" collection, so state left on Game1
        /// carries over from one test to the next.
        /// </summary>
        readonly Driver d;
        public JobTests(Driver d) { this.d = d; }

        [Fact]
        public void StartComesUpOnTheMenuWithItsScreensAndLoopingMusic()
        {
            // FirstState and FirstMusic were captured by the Driver constructor right after the
            // very first frame, so these hold however far other tests have since moved Game1.
            Assert.Equal("menu", d.FirstState);
            Assert.Equal(SoundState.Playing, d.FirstMusic);
            Assert.True(Field<SoundEffectInstance>(d.Game1, "sound").IsLooped);
            Assert.NotNull(Field<Menu>(d.Game1, "menu"));
            Assert.NotNull(Field<Howto>(d.Game1, "howto"));
            Assert.NotNull(Field<Choose>(d.Game1, "choose"));
        }

        [Fact]
        public void MenuButtonsLeadToTheirScreens()
        {
            d.Game1.state = "menu";
            // (245, 256) is the menu's Start button and (266, 602) its how-to-play button. The
            // state is set back to menu between them because the first click leaves it on choose.
            d.Click(245, 256);
            Assert.Equal("choose", d.Game1.state);
            d.Game1.state = "menu";
            d.Click(266, 602);
            Assert.Equal("howto", d.Game1.state);
        }

        [Fact]
        public void HowToPlayBackLeadsToMenuAndPlayToCharacterSelect()
        {
            d.Game1.state = "howto";
            // (150, 50) is the back button at the top of the how-to screen and (860, 50) the play
            // button.
            d.Click(150, 50);
            Assert.Equal("menu", d.Game1.state);
            d.Game1.state = "howto";
            d.Click(860, 50);
            Assert.Equal("choose", d.Game1.state);
        }

        [Fact]
        public void CharacterSelectTakesAThenBAndPlaysOnlyWithTwo()
        {
            d.Game1.state = "menu";
            d.Frames(2);
            d.Click(245, 256);
            Choose choose = Field<Choose>(d.Game1, "choose");
            // The first monster clicked fills A and the next fills B. Play at (850, 700) with only
            // A chosen leaves the state on choose.
            d.Click(Toothy.X, Toothy.Y);
            Assert.Equal("toothy", choose.A);
            d.Click(850, 700);
            Assert.Equal("choose", d.Game1.state);
            d.Click(Flippy.X, Flippy.Y);
            Assert.Equal("flippy", choose.B);
            // (513, 700) clears both choices, seen as the private count falling back to 0, so the
            // next two clicks fill A and then B afresh.
            d.Click(513, 700);
            Assert.Equal(0, Field<int>(choose, "choose"));
            d.Click(Giggle.X, Giggle.Y);
            d.Click(Toothy.X, Toothy.Y);
            Assert.Equal(("giggle", "toothy"), (choose.A, choose.B));
            d.Click(163, 700);
            Assert.Equal("menu", d.Game1.state);
        }

        [Fact]
        public void MatchStartsWithAShuffledDeckShownForThreeSeconds()
        {
            Game game = d.StartMatch(Giggle, Flippy);
            Deck deck = Field<Deck>(d.Game1, "deck");
            Card[] cards = deck.getDeck;
            Assert.Equal(30, Deck.num);
            // Thirty cards form fifteen pairs, each pair index occurring exactly twice, and
            // getPositions is a permutation of the slots 0 to 29.
            Assert.Equal(Enumerable.Range(0, 30), deck.getPositions.OrderBy(p => p));
            Assert.All(Enumerable.Range(0, 15), p => Assert.Equal(2, cards.Count(c => c.getPair == p)));
            // Distinct keeps the order of first appearance in the card array, so heal must come
            // before illusion. Every other card has an empty type.
            Assert.Equal(new[] { "heal", "illusion" }, cards.Where(c => c.type != "").Select(c => c.type).Distinct());
            // Eight cards carry a critical other than 1: four at 0, two at 2 and two at 3.
            Assert.Equal(new[] { 0, 0, 0, 0, 2, 2, 3, 3 }, cards.Select(c => c.critical).Where(c => c != 1).OrderBy(c => c));
            Assert.Equal("show", game.gameState);
            Assert.All(cards, c => Assert.True(c.selected));
            string state = "game";
            // Each step is 999 ms. After two steps (1998 ms) the preview is still on. After four
            // (3996 ms) it is past three seconds, the match is in play and every card is face
            // down.
            game.update(Ms(999), ref state);
            game.update(Ms(999), ref state);
            Assert.Equal("show", game.gameState);
            game.update(Ms(999), ref state);
            game.update(Ms(999), ref state);
            Assert.Equal("play", game.gameState);
            Assert.All(cards, c => Assert.False(c.selected));
        }

        [Fact]
        public void PlayersMoveAndPickCardsAndPairsLeaveTheBoard()
        {
            Game game = d.NewPlay();
            Deck deck = Field<Deck>(game, "deck");
            Monsters a = Field<Monsters>(game, "A");
            // G moves player A's cursor one slot right instead of picking, from 0 to 1.
            Pick(a, deck, 0, Keys.G);
            Assert.Equal(1, a.getCursor.position);
            // zero and one lie in different pairs, so picking them is a mismatch.
            int zero = Slots(deck, c => c.getPair == 0)[0], one = Slots(deck, c => c.getPair == 1)[0];
            Pick(a, deck, zero);
            Pick(a, deck, one);
            Assert.True(deck.getDeck[deck.getPositions[one]].selected);
            // Pressing the already-picked slots again adds nothing. Letting the reveal run out
            // then judges the mismatch: the selection empties and both cards turn face down.
            PickPair(a, deck, zero, one);
            Assert.Empty(a.selectCards);
            Assert.False(deck.getDeck[deck.getPositions[zero]].selected);
            Assert.False(deck.getDeck[deck.getPositions[one]].selected);
            // A matched pair leaves the board: both cards become invisible and the static Deck.num
            // falls from 30 to 28.
            var pair = Slots(deck, c => c.getPair == 1);
            PickPair(a, deck, pair[0], pair[1]);
            Assert.All(pair, s => Assert.False(deck.getDeck[deck.getPositions[s]].visible));
            Assert.Equal(28, Deck.num);
        }

        [Fact]
        public void APlainPairThrowsTheWeaponAtTheOtherPlayer()
        {
            // A match started by clicks, so the weapon's flight and hit play out over real pumped
            // frames.
            Game game = d.StartMatch(Toothy, Giggle);
            Deck deck = Field<Deck>(d.Game1, "deck");
            Monsters a = Field<Monsters>(game, "A"), b = Field<Monsters>(game, "B");
            var pair = Slots(deck, c => c.getPair == 3);
            PickPair(a, deck, pair[0], pair[1]);
            Assert.Equal("fight", a.state);
            // Frames are pumped, at most 300, until B's HP changes. The hit takes toothy's attack
            // of 13 from B's 100 and leaves A untouched.
            for (int i = 0; i < 300 && b.currentHP == 100; i++) d.Frames(1);
            Assert.Equal(100 - 13, b.currentHP);
            Assert.Equal("hurt", b.state);
            Assert.Equal(100, a.currentHP);
        }

        [Fact]
        public void TenIdleSecondsCostTenHP()
        {
            Game game = d.NewPlay();
            Monsters a = Field<Monsters>(game, "A"), b = Field<Monsters>(game, "B");
            string state = "game";
            // Ten steps of 999 ms sum to 9990 ms, just under ten seconds, so both players keep
            // full HP. The eleventh reaches 10989 ms and costs each player 10.
            for (int i = 0; i < 10; i++) game.update(Ms(999), ref state);
            Assert.Equal((100, 100), (a.currentHP, b.currentHP));
            game.update(Ms(999), ref state);
            Assert.Equal((90, 90), (a.currentHP, b.currentHP));

            // Ten seconds of the game's own 1/60 s frames.
            game = d.NewPlay();
            var frame = new Microsoft.Xna.Framework.GameTime(System.TimeSpan.Zero, d.Game1.TargetElapsedTime);
            // 600 frames pass ten seconds once but not twice, so A loses exactly 10.
            for (int i = 0; i < 600; i++) game.update(frame, ref state);
            Assert.Equal(90, Field<Monsters>(game, "A").currentHP);
        }

        [Fact]
        public void AKnockOutShowsTheWinnerAndBackLeadsToAFreshMatch()
        {
            Game game = d.StartMatch(Toothy, Flippy);
            Monsters a = Field<Monsters>(game, "A"), b = Field<Monsters>(game, "B");
            // HP is set to 0 directly. Pumped frames then let the match see the knock-out, switch
            // to A's win texture and play its sound.
            b.currentHP = 0;
            for (int i = 0; i < 300 && game.gameState != "over"; i++) d.Frames(1);
            Assert.Equal("over", game.gameState);
            Assert.Same(a.winTex, Field<Texture2D>(game, "template"));
            Assert.Equal(SoundState.Playing, Field<SoundEffectInstance>(game, "sound").State);
            // The end screen still sits inside Game1's game state until the back button at (150,
            // 50) returns to the menu.
            Assert.Equal("game", d.Game1.state);
            d.Click(150, 50);
            Assert.Equal("menu", d.Game1.state);
            // A second match on the same Game1 starts with all 30 cards and full HP, so nothing
            // carries over from the finished match.
            game = d.StartMatch(Toothy, Flippy);
            Assert.Equal(30, Deck.num);
            Assert.Equal((100, 100), (Field<Monsters>(game, "A").currentHP, Field<Monsters>(game, "B").currentHP));
        }
    }

    /// <summary>The real program, started as a player starts it: Exit on its menu ends it.</summary>
    public class ExitTest
    {
        [Fact]
        public void ExitOnTheMenuEndsTheGame()
        {
            // The built program runs from the game assembly's own directory, so its relative paths
            // resolve as they do in a normal start.
            var start = new ProcessStartInfo("dotnet", "ProjectExceed.dll") { WorkingDirectory = Path.GetDirectoryName(typeof(Game1).Assembly.Location) };
            using (Process game = Process.Start(start))
            {
                // timeout caps the wait for a visible ProjectExceed window at 60 seconds. The
                // process still running a second later shows that it started and stayed up.
                using (Process shown = Process.Start("timeout", "60 xdotool search --sync --onlyvisible --name ProjectExceed")) shown.WaitForExit();
                Assert.False(game.WaitForExit(1000));
                // (540, 470) is the menu's Exit button. As in Driver.Click, the wheel click lets
                // SDL see the pointer's position, and the 300 ms hold gives the game's own loop
                // time to see the press.
                Xdo("mousemove 540 470");
                Xdo("click 4");
                Xdo("mousedown 1");
                System.Threading.Thread.Sleep(300);
                Xdo("mouseup 1");
                bool ended = game.WaitForExit(10000);
                // Killing a game that failed to exit keeps it from outliving the test before the
                // assert fails.
                if (!ended) game.Kill();
                Assert.True(ended);
                Assert.Equal(0, game.ExitCode);
            }
        }
    }
}
