/*
 * Shows the how-to screen with a back button leading to the menu and a play button leading to the
 * choose screen. A click seen in draw only stores the target in next; the following update copies
 * it into Game1's state and resets next to "howto", so each click changes the screen once.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
namespace Project_Exceed {
    class Howto {
        private string next;
        private SpriteBatch spriteBatch;
        private Texture2D bg, play, playo, back, backo;
        public Howto(ContentManager Content, SpriteBatch spriteBatch) {
            this.spriteBatch= spriteBatch;
            this.bg = Content.Load<Texture2D>("state/howto/howTo_sure");
            this.play = Content.Load<Texture2D>("state/howto/playBT");
            this.playo = Content.Load<Texture2D>("state/howto/playBT_red");
            this.back = Content.Load<Texture2D>("state/howto/backBT");
            this.backo = Content.Load<Texture2D>("state/howto/backBT_red");
            this.next = "howto";
        }
        public void update(GameTime gameTime, ref string state) {
            state = next;
            next = "howto";
        }
        public void draw(GameTime gameTime, MouseState mouseState) {
            mouseState= Mouse.GetState();
            this.spriteBatch.Draw(this.bg, new Vector2(0,0), null, Color.White, 0f, new Vector2(0,0), 1, SpriteEffects.None, 1);

            int x, y;
            y = 50; x = 150;
            // Back button: the 282 by 134 box around (150, 50), drawn in its red variant at 1.2
            // scale while hovered.
            if (mouseState.X >= (x - 141) && mouseState.X <= (x + 141) && mouseState.Y >= (y - 67) && mouseState.Y <= (y + 67)) {
                this.spriteBatch.Draw(this.backo, new Vector2(x, y), null, Color.White, 0f, new Vector2(141, 67), 1.2f, SpriteEffects.None, 1);
                // Requires the Game1.click latch and clears it, so one press acts once until the
                // button is released.
                if (mouseState.LeftButton == ButtonState.Pressed && Game1.click) {
                    next = "menu";
                    Game1.click = false;
                }
            }else this.spriteBatch.Draw(this.back, new Vector2(x, y), null, Color.White, 0f, new Vector2(141, 67), 1, SpriteEffects.None, 1);

            x = 860;
            // Play button: same y at x 860 with a 292 by 130 box; its hovered texture is also
            // tinted red.
            if (mouseState.X >= (x - 146) && mouseState.X <= (x + 146) && mouseState.Y >= (y - 65) && mouseState.Y <= (y + 65)) {
                this.spriteBatch.Draw(this.playo, new Vector2(x, y), null, Color.Red, 0f, new Vector2(146, 65), 1.2f, SpriteEffects.None, 1);
                if (mouseState.LeftButton == ButtonState.Pressed && Game1.click) {
                    next = "choose";
                    Game1.click = false;
                }
            } else this.spriteBatch.Draw(this.play, new Vector2(x, y), null, Color.White, 0f, new Vector2(146, 65), 1, SpriteEffects.None, 1);
        }
    }
}
