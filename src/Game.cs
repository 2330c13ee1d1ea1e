/*
 * Runs one match between two Monsters over a shared Deck laid out as a 3-by-10 card grid. update
 * moves through the states start, show, play and over: start turns every card face up and arms a
 * timer, show waits for it and turns them back, play lets each fighter act, prunes stale
 * selections and checks for an end, and over waits for the back button. The gameState setter plays
 * the match music on start and the looping win sound on over. draw renders the background and then
 * either the grid, cursors, fighters, thrown weapons and HP bars, or only the back button; weapon
 * hits are resolved during that drawing.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;


namespace Project_Exceed {
    class Game {
        /// <summary>
        /// next is the screen name handed back to Game1 after the match; it stays "game" until the
        /// back button sets it to "menu".
        /// </summary>
        private string next, GameState;
        private ContentManager Content;
        private SpriteBatch spriteBatch;
        private SpriteFont font;
        private Texture2D hpTex, drawTex;
        private Texture2D template;
        private Texture2D back, backo;
        private Timer showTime;

        private Monsters A;
        private Monsters B;
        private Song gameSound;
        private SoundEffect win;
        private SoundEffectInstance sound;
        private Deck deck;


        /// <summary>
        /// Every assignment runs the setter, so its sound side effects fire whenever "start" or
        /// "over" is written; writing "show" or "play" only stores the value.
        /// </summary>
        public string gameState {
            get { return this.GameState; }

            set {
                if (value == "start") {
                    MediaPlayer.IsRepeating = true;
                    MediaPlayer.Play(gameSound);
                }
                else if (value == "over") {
                    MediaPlayer.Stop();
                    this.sound.IsLooped = true;
                    this.sound.Play();
                }
                    this.GameState = value;
            }
        }


        public Game(ContentManager Content, SpriteBatch spriteBatch, string A, string B,Deck deck) {
            this.Content = Content;
            this.spriteBatch = spriteBatch;
            this.deck = deck;
            this.A = new Monsters(Content, A + "//" + A + "-", "L", "select1", 0, Keys.Z, Keys.D, Keys.R, Keys.G, Keys.F, new Vector2(128, 181));
            this.B = new Monsters(Content, B + "//" + B + "-", "R", "select2", 9, Keys.Enter, Keys.Left, Keys.Up, Keys.Right, Keys.Down, new Vector2(895, 181));

            this.showTime = new Timer(3000);
            this.gameSound = Content.Load<Song>("sounds/321");
            this.font = Content.Load<SpriteFont>("Font");
            this.win = Content.Load<SoundEffect>("sounds/win");
            this.sound = win.CreateInstance();
            this.next = "game";
            // Set last, after gameSound is loaded, because the "start" setter begins playing it.
            this.gameState = "start";

            this.template = Content.Load<Texture2D>("gameBG");
            this.drawTex = Content.Load<Texture2D>("draw");
            this.hpTex = Content.Load<Texture2D>("HPL");
            this.back = Content.Load<Texture2D>("state/howto/backBT");
            this.backo = Content.Load<Texture2D>("state/howto/backBT_red");
           
        }

        /// <summary>
        /// Maps a slot 0..29 to its screen point in a 10-column grid with 100 px columns and 140 px
        /// rows: slot 0 gives (60, 405), slot 9 gives (960, 405) and slot 23 gives (360, 685).
        /// </summary>
        public static Vector2 getXY(int position) {
            int x = 60 + ((position % 10) * 100);
            int y = 405 + ((position / 10) * 140);
            return new Vector2(x, y);
        }

        /// <summary>
        /// Called once per frame by Game1 with its state string; while the match runs state is left
        /// alone, and once the game state is over, next is written into it on every call.
        /// </summary>
        public void update(GameTime gameTime, ref string state) {
            if (this.gameState == "start") {
                // Marking every card selected makes drawGame show all faces for the whole show
                // period.
                foreach (Card card in deck.getDeck) card.selected = true;
                this.gameState = "show"; 
                this.showTime = new Timer(3000);
            }
                
            else if (this.gameState == "show") {
                if (showTime.update(gameTime)) {
                    foreach (Card card in deck.getDeck) card.selected = false;
                    this.gameState = "play";
                }
            }
            else if (this.gameState == "play") {
                // Each time a fighter's idle timer fires, it takes 10 damage and the timer is
                // rearmed with 10000.
                if (A.idle.update(gameTime)) {
                    A.receiveDamage(10);
                    A.idle.time = 10000;
                }

                if (B.idle.update(gameTime)) {
                    B.receiveDamage(10);
                    B.idle.time = 10000;
                }


                // A acts before B, and each fighter's play result becomes the new game state.
                this.gameState= A.play(Keyboard.GetState(), gameTime, deck, this.gameState);
                // Selections are grid slots mapped through getPositions to deck indexes; B's
                // entries whose card is no longer visible after A's turn are dropped. Index 1 is
                // checked before index 0 so removing the first entry cannot shift the second past
                // its check.
                if (B.selectCards.Count > 1 && !deck.getDeck[deck.getPositions[B.selectCards[1]]].visible) B.selectCards.RemoveAt(1);
                if (B.selectCards.Count > 0 && !deck.getDeck[deck.getPositions[B.selectCards[0]]].visible) B.selectCards.RemoveAt(0);

                this.gameState = B.play(Keyboard.GetState(), gameTime, deck, this.gameState);
                if (A.selectCards.Count > 1 && !deck.getDeck[deck.getPositions[A.selectCards[1]]].visible) A.selectCards.RemoveAt(1);
                if (A.selectCards.Count > 0 && !deck.getDeck[deck.getPositions[A.selectCards[0]]].visible) A.selectCards.RemoveAt(0);

                // Both dead is tested first so a double knockout is a draw rather than a win for
                // either side.
                if (A.isDead() && B.isDead()) {
                    this.template = drawTex;
                    this.gameState = "over";
                    
                }

                else if (A.isDead()) {
                    this.template = B.winTex;
                    this.gameState = "over";
                    
                }

                else if (B.isDead()) {
                    this.template = A.winTex;
                    this.gameState = "over";
                    
                }

                else if (Deck.num == 0 && A.state == "normal" && B.state == "normal" && !A.isThrow && !B.isThrow) {
                    if (A.currentHP > B.currentHP) {
                        this.template = A.winTex;
                        this.gameState = "over";
                    }
                    else if (B.currentHP > A.currentHP) {
                        this.template = B.winTex;
                        this.gameState = "over";
                    }
                    else {
                        this.template = drawTex;
                        this.gameState = "over";
                    }
                    
                }
            }
            
            else state = next;

            
        }

        /// <summary>
        /// The mouseState argument is replaced by a fresh read. Game1 begins the batch with default
        /// settings, so sprites appear in call order: the background goes first and everything else
        /// lands on top.
        /// </summary>
        public void draw(GameTime gameTime, MouseState mouseState) {
            mouseState = Mouse.GetState();
            this.spriteBatch.Draw(this.template, new Vector2(0, 0), null, Color.White, 0f, new Vector2(0, 0), 1f, SpriteEffects.None, 1f);
            if (gameState == "over") {
                drawButton(gameTime, mouseState);
            }
            else {
                this.drawGame(gameTime);
                this.drawFight(gameTime);
            }
        }

        private void drawButton(GameTime gameTime, MouseState mouseState) {
            int x, y;
            y = 50; x = 150;
            // The hit box is the 282 by 134 area around (150, 50), matching the (141, 67) origin;
            // hovering draws the red variant at 1.2 scale.
            if (mouseState.X >= (x - 141) && mouseState.X <= (x + 141) && mouseState.Y >= (y - 67) && mouseState.Y <= (y + 67)) {
                this.spriteBatch.Draw(this.backo, new Vector2(x, y), null, Color.White, 0f, new Vector2(141, 67), 1.2f, SpriteEffects.None, 1);
                // Game1.click must be true and is cleared here, so a held press fires once; the
                // new next only takes effect on the following update call.
                if (mouseState.LeftButton == ButtonState.Pressed && Game1.click) {
                    next = "menu";
                    sound.Stop();
                    Game1.click = false;
                }
            }
            else this.spriteBatch.Draw(this.back, new Vector2(x, y), null, Color.White, 0f, new Vector2(141, 67), 1, SpriteEffects.None, 1);
        }

        /// <summary>
        /// Drawn only before the match ends. HP bars: A's fills from the left,
        /// ceil(current/max*376) px wide; B's is flipped and placed at 648 plus its missing share
        /// of 376 so it always ends at x 1024, e.g. 50 of 100 HP gives x 836 and width 188.
        /// </summary>
        private void drawFight(GameTime gameTime) {
            if (gameState == "play" || gameState == "start" || gameState == "show") {
                A.createTexture(gameTime);
                B.createTexture(gameTime);

                this.spriteBatch.Draw(A.data.tex, A.vec, A.data.reg, Color.White, 0f, new Vector2(95, 116), 1f, SpriteEffects.None, 1f);
                this.spriteBatch.Draw(B.data.tex, B.vec, B.data.reg, Color.White, 0f, new Vector2(95, 116), 1f, SpriteEffects.None, 1f);

                // A's weapon moves right 10 px and turns 0.2 rad per draw, growing with its
                // rotation, until it passes B's x; then B takes A.attack damage and turns hurt,
                // once per throw.
                if (A.isThrow) {
                    if (A.data.weaponVec.X <= B.vec.X) {
                        this.spriteBatch.Draw(A.data.weaponTex, A.data.weaponVec, null, Color.White, A.data.weaponRotation, new Vector2(30, 60), 1 + A.data.weaponRotation / 30, SpriteEffects.None, 1);
                        A.data.weaponVec.X += 10;
                        A.data.weaponRotation += .2f;
                    }
                    else {
                        B.receiveDamage(A.attack);
                        B.state = "hurt";
                        A.isThrow = false;
                    }
                }

                // B's throw mirrors A's: it moves left with falling rotation, and the scale 1 -
                // rotation/30 grows the same way.
                if (B.isThrow) {
                    if (B.data.weaponVec.X >= A.vec.X) {
                        this.spriteBatch.Draw(B.data.weaponTex, B.data.weaponVec, null, Color.White, B.data.weaponRotation, new Vector2(30, 60), 1f - B.data.weaponRotation / 30, SpriteEffects.None, 1);
                        B.data.weaponVec.X -= 10;
                        B.data.weaponRotation -= .2f;
                    }
                    else {
                        A.receiveDamage(B.attack);
                        A.state = "hurt";
                        B.isThrow = false;
                    }
                }




                //draw hp
                //a
                this.spriteBatch.Draw(hpTex, new Vector2(0, 0), new Rectangle(0, 0, (int)Math.Ceiling((double)A.currentHP / A.maxHP * 376), 45), Color.White, 0f, new Vector2(0, 0), 1f, SpriteEffects.None, 1f);

                
                //b
                this.spriteBatch.Draw(hpTex, new Vector2((int)Math.Ceiling(648 + (float)(B.maxHP - B.currentHP) / B.maxHP * 376), 0), new Rectangle(0, 0, (int)((double)B.currentHP / B.maxHP * 376), 45), Color.White, 0f, new Vector2(0, 0), 1f, SpriteEffects.FlipHorizontally, 1f);
            }
        }

        /// <summary>
        /// Draws both cursors and the card grid during start, show and play.
        /// </summary>
        private void drawGame(GameTime gameTime) {
            int[] positions = deck.getPositions;
            //play
            if (gameState == "play" || gameState == "start" || gameState == "show") {
                //draw cursor
                
                Color color = new Color(Color.White, 200);
                // Each cursor is drawn at its eased point vex with alpha 200; its chosen slots get
                // fainter alpha 150 copies fixed on the grid.
                this.spriteBatch.Draw(A.getCursor.tex, A.getCursor.vex, null, color, 0f, new Vector2(50, 70), 1f, SpriteEffects.None, 1f);
                color.A = 150;
                foreach (int i in A.selectCards) {
                    this.spriteBatch.Draw(A.getCursor.tex, getXY(i), null, color, 0f, new Vector2(50, 70), 1f, SpriteEffects.None, 1f);
                }

                color = new Color(Color.White, 200);
                this.spriteBatch.Draw(B.getCursor.tex, B.getCursor.vex, null, color, 0f, new Vector2(50, 70), 1f, SpriteEffects.None, 1f);
                color.A = 150;
                foreach (int i in B.selectCards) {
                    this.spriteBatch.Draw(B.getCursor.tex, getXY(i), null, color, 0f, new Vector2(50, 70), 1f, SpriteEffects.None, 1f);
                }
                //draw cards
                for (int i = 0; i < positions.Length; i++) {
                    // Slot i shows deck card positions[i]; hidden cards leave the slot empty,
                    // selected cards show their face and the rest show the shared back.
                    Vector2 temp = getXY(i);

                    if (deck.getDeck[positions[i]].visible) {
                        if (deck.getDeck[positions[i]].selected)
                            this.spriteBatch.Draw(deck.getDeck[positions[i]].tex, temp, null, Color.White, 0f, new Vector2(45, 65), 1f,  SpriteEffects.None, .5f);
                        else
                            this.spriteBatch.Draw(deck.getBack, temp, null, Color.White, 0f, new Vector2(45, 65), 1f,  SpriteEffects.None, .5f);
                    }
                }
            }
        }

        
            
    }


}
