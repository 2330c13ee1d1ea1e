/*
 * Checks the finer rules behind the jobs, mostly on fresh matches from NewPlay, where A is toothy
 * and B is giggle. The rules are: one held press fires only one button across screens, the cursor
 * wraps on a board of three rows of ten, and hidden or already-picked cards can't be picked. Also
 * checked are special pairs, the reset of the idle countdown, and which end texture a match
 * chooses. Pick and PickPair set the cursor by hand and feed single key states, so only the first
 * test needs real pointer input.
 */
using System.Linq;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Xunit;
using static Project_Exceed.Tests.Driver;

namespace Project_Exceed.Tests
{
    /// <summary>The rules that the jobs rest on.</summary>
    [Collection("game")]
    public class RuleTests
    {
        readonly Driver d;
        public RuleTests(Driver d) { this.d = d; }

        [Fact]
        public void OneHeldPressFiresOneButtonOnly()
        {
            // (300, 300) is on the menu's Start button and on giggle in the character select.
            d.Game1.state = "menu";
            d.Frames(2);
            Xdo("mousemove 300 300");
            Xdo("click 4");
            Xdo("mousedown 1");
            d.Frames(10);
            Choose choose = Field<Choose>(d.Game1, "choose");
            Assert.Equal("choose", d.Game1.state);
            Assert.Equal(0, Field<int>(choose, "choose"));
            Xdo("mouseup 1");
            d.Frames(5);
            Assert.Equal(0, Field<int>(choose, "choose"));
            // A fresh press and release at the same spot does pick giggle as A.
            d.Click(300, 300);
            Assert.Equal("giggle", choose.A);
        }

        [Fact]
        public void CursorWrapsAroundRowsAndColumns()
        {
            Game game = d.NewPlay();
            Deck deck = Field<Deck>(game, "deck");
            Monsters b = Field<Monsters>(game, "B");
            // Uses player B, whose keys are the arrows, and returns the cursor's new slot.
            int Press(int from, Keys key)
            {
                Pick(b, deck, from, key);
                return b.getCursor.position;
            }
            // Slots run 0 to 29 in rows of ten. Left from 20 wraps to 29 and right from 29 back to
            // 20. Up from 3 wraps to 23 and down from 23 back to 3. Left from 15 stays in its row
            // at 14.
            Assert.Equal(29, Press(20, Keys.Left));
            Assert.Equal(20, Press(29, Keys.Right));
            Assert.Equal(23, Press(3, Keys.Up));
            Assert.Equal(3, Press(23, Keys.Down));
            Assert.Equal(14, Press(15, Keys.Left));
        }

        [Fact]
        public void HiddenOrAlreadyPickedCardsCannotBePicked()
        {
            Game game = d.NewPlay();
            Deck deck = Field<Deck>(game, "deck");
            Monsters a = Field<Monsters>(game, "A"), b = Field<Monsters>(game, "B");
            var pair = Slots(deck, c => c.getPair == 5);
            Pick(a, deck, pair[0]);
            // Picking the same slot twice adds the card once.
            Pick(a, deck, pair[0]);
            Assert.Single(a.selectCards);
            // B picks the other half of pair 5 first. Once A's pair is judged and leaves the
            // board, one update empties B's selection, and picking a hidden slot adds nothing.
            Pick(b, deck, pair[1], Keys.Enter);
            PickPair(a, deck, pair[0], pair[1]);
            string state = "game";
            game.update(Ms(1), ref state);
            Assert.Empty(b.selectCards);
            Pick(b, deck, pair[0], Keys.Enter);
            Assert.Empty(b.selectCards);
        }

        [Fact]
        public void SpecialPairsMultiplyHealOrReshuffle()
        {
            Game game = d.NewPlay();
            Deck deck = Field<Deck>(game, "deck");
            Monsters a = Field<Monsters>(game, "A");
            // Toothy's base attack is 13. The x2 pair makes it 26, and the x3 pair then makes it
            // 39 rather than 78, so each multiplies the base value.
            var x2 = Slots(deck, c => c.critical == 2);
            PickPair(a, deck, x2[0], x2[1]);
            Assert.Equal(26, a.attack);
            var x3 = Slots(deck, c => c.critical == 3);
            PickPair(a, deck, x3[0], x3[1]);
            Assert.Equal(39, a.attack);

            // Healing from 50 gives 76. The heal cards are made visible again by hand so the same
            // pair can be matched twice, and from 90 the heal stops at the cap of 100.
            var heal = Slots(deck, c => c.type == "heal");
            a.currentHP = 50;
            PickPair(a, deck, heal[0], heal[1]);
            Assert.Equal(76, a.currentHP);
            foreach (int s in heal) deck.getDeck[deck.getPositions[s]].visible = true;
            a.currentHP = 90;
            PickPair(a, deck, heal[0], heal[1]);
            Assert.Equal(100, a.currentHP);

            // The clone keeps the old order, since the illusion pair returns start and reorders
            // getPositions in place.
            int[] before = (int[])deck.getPositions.Clone();
            var illusion = Slots(deck, c => c.type == "illusion");
            Assert.Equal("start", PickPair(a, deck, illusion[0], illusion[1]));
            Assert.NotEqual(before, deck.getPositions);
        }

        [Fact]
        public void AJudgedPairRestartsTheIdleCountdown()
        {
            Game game = d.NewPlay();
            Deck deck = Field<Deck>(game, "deck");
            Monsters a = Field<Monsters>(game, "A"), b = Field<Monsters>(game, "B");
            string state = "game";
            // Nine steps reach 8991 ms. A's judged mismatch restarts only A's countdown, so after
            // two more steps (10989 ms) B loses 10 and A does not.
            for (int i = 0; i < 9; i++) game.update(Ms(999), ref state);
            PickPair(a, deck, Slots(deck, c => c.getPair == 0)[0], Slots(deck, c => c.getPair == 1)[0]);
            game.update(Ms(999), ref state);
            game.update(Ms(999), ref state);
            Assert.Equal((100, 90), (a.currentHP, b.currentHP));
        }

        [Fact]
        public void TheMatchEndsOnKnockOutsAndOnAnEmptyBoard()
        {
            // Builds a fresh match, sets both HPs and the static Deck.num of cards left, and runs
            // one 1 ms update to see which end texture the match picks.
            Texture2D End(int hpA, int hpB, int left, bool throwing = false)
            {
                Game game = d.NewPlay();
                Monsters a = Field<Monsters>(game, "A"), b = Field<Monsters>(game, "B");
                a.currentHP = hpA;
                b.currentHP = hpB;
                Deck.num = left;
                a.isThrow = throwing;
                string state = "game";
                game.update(Ms(1), ref state);
                // While a weapon is in flight the match stays in play even when an end condition
                // holds.
                Assert.Equal(throwing ? "play" : "over", game.gameState);
                return Field<Texture2D>(game, "template");
            }
            Texture2D draw = d.Game1.Content.Load<Texture2D>("draw");
            Texture2D toothyWins = d.Game1.Content.Load<Texture2D>("toothy//toothy-win");
            Texture2D giggleWins = d.Game1.Content.Load<Texture2D>("giggle//giggle-win");
            // HP at or below 0 loses to the other player, and both at or below 0 is a draw. On an
            // empty board the higher HP wins, and equal HP draws.
            Assert.Same(giggleWins, End(-3, 40, 10));
            Assert.Same(draw, End(0, -10, 10));
            Assert.Same(toothyWins, End(60, 50, 0));
            Assert.Same(giggleWins, End(50, 60, 0));
            Assert.Same(draw, End(50, 50, 0));
            End(60, 50, 0, throwing: true);
        }
    }
}
