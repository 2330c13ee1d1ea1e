/*
 * Owns the window and switches between the menu, how-to, choose and game screens by a state string
 * that each screen's update receives by reference and may overwrite. Each branch notes the state
 * before that update and sets on when it changed, so the next screen runs its entry step once:
 * menu restarts the looping menu sound at full volume, choose lowers it and clears earlier
 * choices, and game builds a new Deck and Game and stops the menu sound. Draw dispatches to the
 * same screen inside one sprite batch.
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
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public class Game1 : Microsoft.Xna.Framework.Game {
        private GraphicsDeviceManager graphics;
        private SpriteBatch spriteBatch;
        private SpriteFont font;
        private Deck deck;
        private Menu menu;
        private Howto howto;
        private Choose choose;
        private Game game;

        private SoundEffectInstance sound;
        private SoundEffect menuSound;
        private MouseState mouseState;
        /// <summary>
        /// Click latch shared by the screens: set whenever the left button is up and cleared by a
        /// screen acting on a press, so one held press triggers at most one button.
        /// </summary>
        public static bool click;

        /// <summary>
        /// True when the state changed during the last screen update, so the newly entered screen
        /// runs its one-time entry step.
        /// </summary>
        private bool on;
        private String lastState;

        private string State;
        public string state {
            get { return this.State; }

            set {
                this.State = value;
            }
        }

        public Game1() {
            this.graphics = new GraphicsDeviceManager(this);
            this.Content.RootDirectory = "Content";
        }

        protected override void Initialize() {
            // base.Initialize runs LoadContent, so spriteBatch exists before the screens below are
            // given it.
            base.Initialize();
            this.menu = new Menu(Content, spriteBatch);
            this.howto = new Howto(Content, spriteBatch);
            this.choose = new Choose(Content, spriteBatch);
            click = true;
            menuSound = Content.Load<SoundEffect>("sounds/menu");
            this.sound = this.menuSound.CreateInstance();
            this.sound.IsLooped = true;
            this.on = true;
            this.state = "menu";
            this.IsMouseVisible = true;

            // The screens lay out for 1024 by 768, e.g. the match HP bars end at x 1024.
            this.graphics.PreferredBackBufferHeight = 768;
            this.graphics.PreferredBackBufferWidth = 1024;
            graphics.ApplyChanges();
        }

        /// <summary>
        /// LoadContent will be called once per game and is the place to load
        /// all of your content.
        /// </summary>
        
        protected override void LoadContent() {
            spriteBatch = new SpriteBatch(GraphicsDevice);

            this.font = Content.Load<SpriteFont>("Font");
        }
        
        /// <summary>
        /// UnloadContent will be called once per game and is the place to unload
        /// all content.
        /// </summary>
        
        protected override void UnloadContent() {
        }
        
        /// <summary>
        /// Allows the game to run logic such as updating the world,
        /// checking for collisions, gathering input and playing audio.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        
        protected override void Update(GameTime gameTime) {
            // Allows the game to exit
            if (GamePad.GetState(PlayerIndex.One).Buttons.Back == ButtonState.Pressed)
                this.Exit();
            
            // Kept for Draw, which passes it to the current screen.
            mouseState = Mouse.GetState();
            if (mouseState.LeftButton == ButtonState.Released) {
                click = true;
            }
            
            // These are separate ifs, so a screen entered earlier in this frame is handled in the
            // same frame when its branch comes later: menu to choose runs choose's entry step at
            // once, while game back to menu waits a frame.
            if (this.state == "menu") {
                if (this.on) {
                    this.sound.Play();
                    this.sound.Volume = 1f;
                    this.on = false;
                }
                this.lastState = this.state;
                menu.update(gameTime, ref State);
                this.on = this.state != this.lastState;
            }

            if (this.state == "howto") {
                this.lastState = this.state;
                howto.update(gameTime, ref State);
                this.on = this.state != this.lastState;
            }

            if (this.state == "choose") {
                if (this.on) {
                    this.sound.Volume = 0.2f;
                    this.choose.clear();                   
                    this.on = false;
                }
                this.lastState = this.state;
                choose.update(gameTime, ref State);
                this.on = this.state != this.lastState;
            }

            if (this.state == "game") {
                if (this.on) {
                    this.deck= new Deck(Content);
                    // Uses the two names picked on the choose screen; a fresh Game also means its
                    // next starts again at "game".
                    this.game = new Game(Content, spriteBatch, this.choose.A, this.choose.B, this.deck);
                    this.sound.Stop();
                    this.on = false;
                }

                this.lastState = this.state;
                game.update(gameTime, ref State);
                this.on = this.state != this.lastState;
            }

           

            if (this.state == "exit") {
                this.Exit();
            }
                

            base.Update(gameTime);
        }

        /// <summary>
        /// This is called when the game should draw itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        
        protected override void Draw(GameTime gameTime) {
            // Draw follows the state Update left, including any change made this frame.
            GraphicsDevice.Clear(Color.CornflowerBlue);

            spriteBatch.Begin();

            if (this.state == "menu") {
                menu.draw(gameTime, mouseState);
            }

            else if (this.state == "howto") {
                howto.draw(gameTime, mouseState);
            }

            else if (this.state == "choose") {
                choose.draw(gameTime, mouseState);
            }

            else if (this.state == "game") {
                game.draw(gameTime, mouseState);
            }

           

            spriteBatch.End();

            base.Draw(gameTime);
        }
    }
}
