/*
 * Builds a 30-card deck of matching pairs, lays the cards out on a grid of 10 columns and 3 rows,
 * and shuffles which card sits in which slot. positions maps each grid slot to a card index. move
 * then copies each slot's screen coordinates into the card placed there, so shuffle runs move
 * after filling positions.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Project_Exceed
{
    class Deck
    {
        /// <summary>
        /// Card count, set to 30 by the constructor. It is static, so other code can read it
        /// without a Deck instance.
        /// </summary>
        public static int num;
        int[] positions;
        Card[] deck;
        Texture2D back;
        public Deck(ContentManager Content)
        {
            num = 30;
            back = Content.Load<Texture2D>("cards/back");
            
            positions = new int[num];
            deck = new Card[num];

            int i;
            // The first 22 cards form pairs. i / 2 gives 0 for cards 0 and 1, 1 for cards 2 and 3,
            // and so on up to 10, and it selects both the texture and the third argument. The
            // eight special cards that follow take the values 11 to 14.
            for (i = 0; i < num - 8; i ++)
            {
                deck[i] = new Card(Content.Load<Texture2D>("cards/"+(i/2).ToString()), i, i / 2);
            }

            deck[i] = new Card(Content.Load<Texture2D>("cards/heal"), i, i / 2, "heal");
            i++;
            deck[i] = new Card(Content.Load<Texture2D>("cards/heal"), i, i / 2, "heal");
            i++;

            deck[i] = new Card(Content.Load<Texture2D>("cards/i"), i, i / 2, "illusion");
            i++;
            deck[i] = new Card(Content.Load<Texture2D>("cards/i"), i, i / 2, "illusion");
            i++;

            deck[i] = new Card(Content.Load<Texture2D>("cards/x2"), i, i / 2, 2);
            i++;
            deck[i] = new Card(Content.Load<Texture2D>("cards/x2"), i, i / 2, 2);
            i++;

            deck[i] = new Card(Content.Load<Texture2D>("cards/x3"), i, i / 2, 3);
            i++;
            deck[i] = new Card(Content.Load<Texture2D>("cards/x3"), i, i / 2, 3);
            i++;

            shuffle();
        }

        /// <summary>
        /// Converts a slot to a screen position with 10 slots per row. Slot 23 gives x = 60 + 3 *
        /// 100 = 360 and y = 405 + 2 * 140 = 685.
        /// </summary>
        public static Vector2 getXY(int position)
        {
            int x = 60 + (position % 10) * 100;
            int y = 405 + (position / 10) * 140;
            
            return new Vector2(x, y);
        }

        private void move()
        {
            for (int i = 0; i < deck.Length; ++i)
            {
                deck[positions[i]].vex = getXY(i);
            }
        }

        public void shuffle()
        {
            List<int> ints = new List<int>();

            for (int i = 0; i < deck.Length; ints.Add(i++)) ;

            Random r = new Random();
            int x;

            // Each step takes a random remaining index and removes it, producing a permutation of
            // 0 to 29 with no repeats. l - i always equals the list's current count.
            for (int i = 0, l = deck.Length; i < deck.Length; ++i)
            {
                x = r.Next(0, l - i);
                positions[i] = ints[x];
                ints.RemoveAt(x);

            }
            move();
        }

        public Texture2D getBack { get { return back; } }
        public Card[] getDeck { get { return deck; } }
        public int[] getPositions { get { return positions; } }
    }
}
