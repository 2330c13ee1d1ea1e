/*
 * Drives one player character in a card-matching duel: loads its sprites and sounds, moves a
 * cursor over a ten-column grid of Deck positions, and resolves two picked cards into a heal, a
 * reshuffle or an attack. play handles input and matching each frame. createTexture advances the
 * sprite animation and picks the sheet region to draw. The state setter restarts the animation
 * timer and step, so every state change begins at frame 0. The base stats and the multiplier are
 * static, so a change made through one instance is seen by every instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Project_Exceed
{
    #region Entity
    class Monsters
    {
        //ค่าพลังชีวิต และ พลังโจมตี
        protected static int cri_rate = 1;      //ค่าคทวิเศษ
        /// <summary>
        /// Shared by all instances: setting maxHP, attack or defence through one player changes it
        /// for every player.
        /// </summary>
        protected static int max_hp = 100;      //ค่าเลือด
        protected static int atk = 13;          //ค่าพลังโจมตี
        protected static int def = 1;           //ค่าพลังป้องกัน

        protected int cur_hp;

        /// <summary>
        /// Filled in by the constructor and createTexture, and read elsewhere to draw the body and
        /// the thrown weapon.
        /// </summary>
        public structForDraw data;
        Texture2D normalTex;
        Texture2D fightTex;
        Texture2D hurtTex;
        Texture2D weaponTex;
        public Texture2D winTex;

        public Vector2 vec;

        public SoundEffect died;
        public SoundEffect hit;
        static SoundEffect flip;
        static SoundEffect correct;
        public struct structForDraw
        {
            public Texture2D tex;
            public Rectangle reg;
            
            public Texture2D weaponTex;
            public Vector2 weaponVec;
            public float weaponRotation;
        }
        private string State;
        public bool isThrow;
        //เวลาการเข้าสู้สถานะใหม่
        private double stateDelay = 200;
        /// <summary>
        /// Milliseconds the two picked cards stay face-up before play compares them; the time is
        /// armed when the second card is added.
        /// </summary>
        private double enterDelay = 1200;
        //เวลาสำหรับพักที่แต่ ล่ะสถานะ
        public Timer idle;
        private Timer stateTime;
        private Timer enterTime;


        /// <summary>
        /// Animation frame index: its value selects the column of the sprite sheet in
        /// createTexture.
        /// </summary>
        int stateStep;

        //กำหนดปุ่ม
        Cursor cursor;
        Keys selectKey;
        Keys leftKey;
        Keys upKey;
        Keys rightKey;
        Keys downKey;

        public List<int> selectCards;
        public Monsters(ContentManager Content, string path, string direction, string cursor, int cursorPosition, Keys selectKey, Keys leftKey, Keys upKey,
                        Keys rightKey, Keys downKey, Vector2 vec)
        {
            normalTex = Content.Load<Texture2D>(path + direction + "-normal");
            fightTex = Content.Load<Texture2D>(path + direction + "-fight");
            hurtTex = Content.Load<Texture2D>(path + direction + "-hurt");
            weaponTex = Content.Load<Texture2D>(path + direction + "-weapon");
            winTex = Content.Load<Texture2D>(path + "win");
            died = Content.Load<SoundEffect>(path + "died");
            hit = Content.Load<SoundEffect>(path + "hit");
            data = new structForDraw();
            data.weaponTex = weaponTex;
            data.weaponRotation = 0;
            this.vec = vec;
            flip = Content.Load<SoundEffect>("sounds/flip");
            correct = Content.Load<SoundEffect>("sounds/correct");


            this.cursor = new Cursor(Content.Load<Texture2D>(cursor), cursorPosition);
            this.selectKey = selectKey;
            this.leftKey = leftKey;
            this.upKey = upKey;
            this.rightKey = rightKey;
            this.downKey = downKey;
            this.state = "normal";
            isThrow = false;
            stateStep = 0;
            //สถานะไม่เคลื่อนไหว
            idle = new Timer(10000);
            stateTime = new Timer(0);
            enterTime = new Timer(0);
            //เก็บการ์ด
            selectCards = new List<int>();
            cur_hp = max_hp;
        }
        public String state
        {
            get { return State; }
            // Any assignment, even of the same state, resets stateStep to 0 and restarts
            // stateTime; entering "hurt" also plays the hit sound.
            set
            {
                if (value == "hurt")
                {
                    hit.Play();
                }
                stateStep = 0;
                stateTime = new Timer(stateDelay);
                State = value;
            }
        }
        public int getStateStep
        {
            get { return stateStep; }
        }
        public void createTexture(GameTime gameTime)
        {
            // Normal: a looping four-frame idle. Each frame column is 764/4 = 191 px wide, offset
            // by 2, so step 2 gives x = 384.
            if (state == "normal")
            {
                if (stateTime.update(gameTime))
                {
                    stateStep++;
                    stateTime.time = stateDelay;
                }
                stateStep = stateStep % 4;
                data.reg = new Rectangle(stateStep * (764 / 4) + 2, 0, 190, 230);
                data.tex = normalTex;
            }
            else if (state == "fight")
            {
                if (stateTime.update(gameTime))
                {
                    stateStep++;
                    // Fight frames advance faster, 140 ms apart instead of 200.
                    stateTime.time = stateDelay - 60;
                }
                data.reg = new Rectangle(stateStep * (764 / 4) + 2, 0, 190, 230);
                data.tex = fightTex;
                // On frame 3 the weapon is placed at the character's position with no rotation and
                // isThrow is raised. Frame 6 returns to "normal", which resets the step through
                // the setter.
                if (stateStep == 3)
                {
                    isThrow = true;
                    data.weaponVec = vec;
                    data.weaponRotation = 0;
                }
                else if (stateStep == 6)
                {
                    state = "normal";
                }
            }
            else if (state == "hurt")
            {
                data.reg = new Rectangle(0, 0, 190, 230);
                data.tex = hurtTex;
                // Hurt shows one fixed frame until stateTime reports true, then goes back to
                // normal.
                if (stateTime.update(gameTime))
                {
                    state = "normal";
                }
            }
        }
        public string play(KeyboardState keyState, GameTime gameTime, Deck deck, string gameState)
        {
            // Resolution phase: runs only once enterTime, armed with enterDelay when the second
            // card is picked, reports true.
            if (selectCards.Count == 2)
            {
                if (enterTime.update(gameTime))
                {
                    // Picks hold grid positions, so each one is mapped through getPositions to an
                    // index in getDeck.
                    Card card1 = deck.getDeck[deck.getPositions[selectCards[0]]];
                    Card card2 = deck.getDeck[deck.getPositions[selectCards[1]]];
                    // Any resolved pair, match or not, restarts the idle timer at 10 seconds.
                    idle.time = 10000;

                    //เช็คคู่
                    if (card1.getPair == card2.getPair)
                    {
                        correct.Play();
                        card1.visible = false;
                        card2.visible = false;
                        if (card1.type == "heal")
                        {
                            heal();
                        }

                        else if (card1.type == "illusion")
                        {
                            // An illusion pair reshuffles the deck and returns "start" to the
                            // caller in place of the passed-in gameState.
                            deck.shuffle();
                            gameState = "start";

                        }
                        else
                        {
                            // Sets the shared multiplier, so attack for every instance becomes
                            // card critical × atk until the next such match.
                            cri_rate = card1.critical;
                            state = "fight";
                        }
                        // Static count shared by all players: every matched pair takes two off it,
                        // whatever the card type.
                        Deck.num -= 2;



                    }
                    else
                    {
                        card1.selected = false;
                        card2.selected = false;
                    }
                    // Cleared on both outcomes, so a wrong pair can be picked again after the
                    // cards are deselected.
                    selectCards.Clear();
                }
            }

            //ตรวจสอบ cursor
            if (cursor.vex == Game.getXY(cursor.position) && selectCards.Count < 2 && enterTime.update(gameTime))
            {

                //เช็คกDราSDสำหรับเลือก
                if (keyState.IsKeyDown(selectKey))
                {
                    if (selectCards.Count < 2)
                    {
                        // Skips a position already picked and cards that are hidden (already
                        // matched).
                        if (!(selectCards.Contains(cursor.position))
                            && deck.getDeck[deck.getPositions[cursor.position]].visible)
                        {
                            selectCards.Add(cursor.position);
                            deck.getDeck[deck.getPositions[cursor.position]].selected = true;
                            flip.Play();
                            if (selectCards.Count == 2)
                            {
                                enterTime.time = enterDelay;
                            }
                        }

                    }


                }
                //เช็คด้านซ้าย
                if (keyState.IsKeyDown(leftKey))
                {
                    // The grid is ten columns wide, and left and right wrap within a row: left
                    // from 20 goes to 29, right from 29 goes to 20.
                    if (cursor.position % 10 == 0)
                    {
                        cursor.position += 9;
                    }
                    else
                    {
                        cursor.position -= 1;
                    }
                }
                //เช็คด้านบน
                if (keyState.IsKeyDown(upKey))
                {

                    // Up and down move a whole row of ten cells.
                    cursor.position -= 10;

                }
                //เช็คและด้านขวา
                if (keyState.IsKeyDown(rightKey))
                {
                    if (cursor.position % 10 == 9)
                    {
                        cursor.position -= 9;
                    }
                    else
                    {
                        cursor.position += 1;
                    }
                }
                //เช็คและด้าลล่าง
                if (keyState.IsKeyDown(downKey))
                {
                    cursor.position += 10;

                }
            }
            else
            {
                cursor.vex = cursor.move();
            }
            return gameState;
        }
        //cursor ในการเลือกการ์ด
        public Cursor getCursor
        {
            get { return cursor; }
        }

        public int maxHP
        {
            get { return max_hp; }
            set { max_hp = value; }
        }
        public int currentHP
        {
            get { return cur_hp; }
            set { cur_hp = value; }
        }
        public int attack
        {
            // The getter returns the product, but the setter stores only the base atk. With a
            // multiplier of 2 the getter gives 26.
            get { return cri_rate * atk; }
            set { atk = value; }
        }
        public int defence
        {
            get { return def; }
            set { def = value; }
        }
        public bool isDead()
        {
            return (cur_hp <= 0);
        }
        public void heal()
        {
            // Restores twice the base atk, capped at maxHP. From 70 it goes to 96; from 80 it
            // stops at 100 instead of 106.
            if (cur_hp + (atk * 2) <= maxHP)
                cur_hp += atk * 2;
            else
                cur_hp = maxHP;
        }
        public void receiveDamage(int damage)
        {
            // No lower clamp: hp can go below zero, which isDead still treats as dead.
            cur_hp -= damage;
        }
    }

    #endregion
}
