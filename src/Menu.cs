/*
 * Draws the main menu and turns clicks on its three buttons into a requested next state: choose,
 * howto or exit. The click is detected in draw and stored in next. The following update call hands
 * it to the caller, then resets the request to menu.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Project_Exceed
{
    class Menu
    {
        SpriteBatch spriteBatch;
        string next;

        //button
        Texture2D start, howto, exit, bg;

        public Menu(ContentManager Content, SpriteBatch spriteBatch)
        {
            this.spriteBatch = spriteBatch;
            
            next = "menu";

            start = Content.Load<Texture2D>("state/menu/startBT");
            howto = Content.Load<Texture2D>("state/menu/howtoBT");
            exit = Content.Load<Texture2D>("state/menu/exitBT");

            bg = Content.Load<Texture2D>("state/menu/mainBG");

        }
        /// <summary>
        /// Hands out the state picked during the last draw and resets it, so the caller leaves the
        /// menu only once per click.
        /// </summary>
        public void update(GameTime gameTime, ref string state)
        {
            state = next;
            next = "menu";
            
        }
        public void draw(GameTime gameTime, MouseState mouseState)
        {
            // The passed mouse state is replaced with a fresh read, so the argument has no effect
            // on hit testing.
            mouseState = Mouse.GetState();
            
            spriteBatch.Draw(bg, new Vector2(0,0), null, Color.White, 0f,
                    new Vector2(0, 0), 1f, SpriteEffects.None, 1f);

            //start game
            if (mouseState.X >= 100 && mouseState.X <= 390 && mouseState.Y >= 180 && mouseState.Y <= 333)
            {
                // Start's hit box spans x 100 to 390 and y 180 to 333. The sprite is drawn at a
                // fixed centre with origin (145, 96), so the 1.3 hover scale grows in place.
                spriteBatch.Draw(start, new Vector2(245, 236), null, Color.White, 0f,
                     new Vector2(145, 96), 1.3f, SpriteEffects.None, 1f);
                // Clearing Game1.click after handling keeps the same press from triggering another
                // button later in this draw.
                if (mouseState.LeftButton == ButtonState.Pressed && Game1.click == true)
                {
                    next = "choose";
                    Game1.click = false;
                }

            }
            else
            {
                spriteBatch.Draw(start, new Vector2(245, 236), null, Color.White, 0f,
                     new Vector2(145, 96), 1f, SpriteEffects.None, 1f);
            }

            //how to play
            if (mouseState.X >= 90 && mouseState.X <= 442 && mouseState.Y >= 550 && mouseState.Y <= 695 )
            {
                spriteBatch.Draw(howto, new Vector2(266, 602), null, Color.White, 0f,
                    new Vector2(176, 92), 1.3f, SpriteEffects.None, 1f);
                if (mouseState.LeftButton == ButtonState.Pressed && Game1.click == true)
                {
                    next = "howto";
                    Game1.click = false;
                }
            }
            else
            {
                spriteBatch.Draw(howto, new Vector2(266, 602), null, Color.White, 0f,
                     new Vector2(176, 92), 1f, SpriteEffects.None, 1f);
            }

            //Exit
            if (mouseState.X >= 420 && mouseState.X <= 669 && mouseState.Y >= 400 && mouseState.Y <= 540)
            {
                spriteBatch.Draw(exit, new Vector2(544, 470), null, Color.White, 0f,
                    new Vector2(124, 70), 1.3f, SpriteEffects.None, 1f);

                if (mouseState.LeftButton == ButtonState.Pressed && Game1.click == true)
                {
                    // The exit state is only requested here; acting on it is left to whatever code
                    // reads the state from update.
                    next = "exit";
                    Game1.click = false;
                }
            }
            else
            {
                spriteBatch.Draw(exit, new Vector2(544, 470), null, Color.White, 0f,
                   new Vector2(124, 70), 1f, SpriteEffects.None, 1f);
            }
        }
    }
}
