/*
 * Runs the monster selection screen, where the player picks two of three monsters and then starts
 * a game or goes back to the menu. Input is handled inside draw. Each frame the buttons and
 * monsters are hit-tested against the mouse, and a click either records a pick or stores the
 * requested next state. Update later hands that state to the caller and resets it. The pick count,
 * the names in A and B and the pick positions are shared by the three drawing passes, which draw
 * runs in a fixed order.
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
    class Choose
    {
        /// <summary>
        /// Number of monsters picked so far, from 0 to 2. Monsters enlarge and take clicks only
        /// while it is below 2, and Play responds only when it is exactly 2.
        /// </summary>
        int choose;
        /// <summary>
        /// Names of the first and second picked monsters. clear does not reset them, so they keep
        /// their old values until new picks overwrite them.
        /// </summary>
        public string A,B;
        /// <summary>
        /// Top-left corners of the first and second picks. A monster's highlighted texture is
        /// chosen by matching its x against x1 or x2, so 0 means no pick, since no monster sits at
        /// x 0.
        /// </summary>
        int x1, x2, y1, y2;
        SpriteBatch spriteBatch;
        SoundEffect tooth, giggl, flipp;
        /// <summary>
        /// One playable instance per sound effect, so a new pick can stop whichever voice is
        /// playing before starting its own.
        /// </summary>
        SoundEffectInstance toothy, giggle, flippy;
        /// <summary>
        /// State requested by the last click and handed out by the next update call. It stays
        /// "choose" while nothing is clicked.
        /// </summary>
        string next;

        //button
        Texture2D back, play, cancel, bg;

        //Monster
        Texture2D red, blue, t, tf, g, gf, f, ff;

        public Choose(ContentManager Content, SpriteBatch spriteBatch)
        {
            this.spriteBatch = spriteBatch;

            next = "choose";
            
            //button
            back = Content.Load<Texture2D>("state/choose/backBT");
            play = Content.Load<Texture2D>("state/choose/playBT");
            cancel = Content.Load<Texture2D>("state/choose/cancelBT");

            //bg
            bg = Content.Load<Texture2D>("state/choose/BG");
            
            //Monster
            t = Content.Load<Texture2D>("state/choose/t");
            tf = Content.Load<Texture2D>("state/choose/toothy");
            g = Content.Load<Texture2D>("state/choose/g");
            gf = Content.Load<Texture2D>("state/choose/giggle");
            f = Content.Load<Texture2D>("state/choose/f");
            ff = Content.Load<Texture2D>("state/choose/flippy");
            
            //choosing
            red = Content.Load<Texture2D>("state/choose/red");
            blue = Content.Load<Texture2D>("state/choose/blue");

            //sound
            tooth = Content.Load<SoundEffect>("sounds/toothy");
            toothy = tooth.CreateInstance();
            
            giggl = Content.Load<SoundEffect>("sounds/giggle");
            giggle = giggl.CreateInstance();

            flipp = Content.Load<SoundEffect>("sounds/flippy");
            flippy = flipp.CreateInstance();
            clear();
        }
        /// <summary>
        /// Resets the pick count and both pick x positions, which removes the highlights and
        /// markers. y1 and y2 are left as they are because drawChoose ignores them when the count
        /// is 0.
        /// </summary>
        public void clear()
        {
            choose = 0;
            x1 = 0;
            x2 = 0;
        }
        /// <summary>
        /// Reports the state requested during the last draw, then resets the request so a click
        /// switches state once rather than on every later frame. Because the click is seen in draw,
        /// the switch happens on the following update.
        /// </summary>
        public void update(GameTime gameTime, ref string state)
        {
            state = next;
            next = "choose";
        }
        public void draw(GameTime gameTime, MouseState mouseState)
        {
            // Buttons come first because drawButton also draws the background.
            drawButton(gameTime, mouseState);
            drawMonster(gameTime, mouseState);
            drawChoose(gameTime);
        }
        private void drawButton(GameTime gameTime, MouseState mouseState)
        {
            spriteBatch.Draw(bg, new Vector2(0,0), null, Color.White, 0f,
                             new Vector2(0, 0), 1f, SpriteEffects.None, 1f);
            // Each button's hit box is 267 by 129, starting at (x, y). The sprite is drawn at the
            // box centre with origin (133, 64), so the 1.3 hover scale grows around the centre.
            int x = 30, y = 640;
            if (mouseState.X >= x && mouseState.X <= x + 267 && mouseState.Y >= y && mouseState.Y <= y + 129)
            {
                spriteBatch.Draw(back, new Vector2(x + 133, y + 64), null, Color.Red, 0f,
                    new Vector2(133, 64), 1.3f, SpriteEffects.None, 1f);
                // A press counts only while the shared Game1.click flag is true. Setting it false
                // afterwards keeps later hit tests in this draw from reacting to the same press.
                if (mouseState.LeftButton == ButtonState.Pressed && Game1.click == true)
                {
                    // Back leaves the screen without calling clear, so the picks are still set
                    // when this screen is shown again.
                    next = "menu";
                    toothy.Stop();
                    giggle.Stop();
                    flippy.Stop();
                    Game1.click = false;
                }
            }
            else
            {
                spriteBatch.Draw(back, new Vector2(x + 133, y + 64), null, Color.White, 0f,
                    new Vector2(133, 64), 1f, SpriteEffects.None, 1f);
            }

            x = 380;
            if (mouseState.X >= x && mouseState.X <= x + 267 && mouseState.Y >= y && mouseState.Y <= y + 129)
            {
                spriteBatch.Draw(cancel, new Vector2(x + 133, y + 64), null, Color.Green, 0f,
                    new Vector2(133, 64), 1.3f, SpriteEffects.None, 1f);
                if (mouseState.LeftButton == ButtonState.Pressed && Game1.click == true)
                {
                    // Cancel resets the picks through clear, silences any playing voice and stays
                    // on this screen.
                    clear();
                    toothy.Stop();
                    giggle.Stop();
                    flippy.Stop();
                    Game1.click = false;
                }
            }
            else
            {
                spriteBatch.Draw(cancel, new Vector2(x + 133, y + 64), null, Color.White, 0f,
                    new Vector2(133, 64), 1f, SpriteEffects.None, 1f);
            }

            x = 720;
            // Play reacts to hover and clicks only once two monsters are picked.
            if (mouseState.X >= x && mouseState.X <= x + 267 && mouseState.Y >= y && mouseState.Y <= y + 129 && choose == 2)
            {
                spriteBatch.Draw(play, new Vector2(x + 133, y + 64), null, Color.Red, 0f,
                    new Vector2(133, 64), 1.3f, SpriteEffects.None, 1f);
                if (mouseState.LeftButton == ButtonState.Pressed && Game1.click == true)
                {
                    next = "game";
                    toothy.Stop();
                    giggle.Stop();
                    flippy.Stop();
                    Game1.click = false;
                }
            }
            else
            {
                // Without two picks, Play is drawn with a grey tint; with two, it is drawn white.
                if(choose == 2)
                    spriteBatch.Draw(play, new Vector2(x + 133, y + 64), null, Color.White, 0f,
                        new Vector2(133, 64), 1f, SpriteEffects.None, 1f);
                else
                    spriteBatch.Draw(play, new Vector2(x + 133, y + 64), null, Color.Gray, 0f,
                        new Vector2(133, 64), 1f, SpriteEffects.None, 1f);
            }
        }
        private void drawMonster(GameTime gameTime, MouseState mouseState)
        {
            int x , y ;
            Texture2D monster;

            // Toothy's top-left corner is at (620, 130) with a 240 by 205 hit box. The other two
            // monsters use boxes 191 high.
            x = 620; y = 130;
            // Example: if giggle was picked first, x1 is 240, so only giggle matches and is drawn
            // with gf while toothy keeps t.
            monster = (x1 == x || x2 == x ? tf : t);
            // Once two monsters are picked, none of them enlarges or takes clicks.
            if (mouseState.X >= x && mouseState.X <= x + 240 && mouseState.Y >= y && mouseState.Y <= y + 205 && choose < 2)
            {
                spriteBatch.Draw(monster, new Vector2(x + 120,y + 102), null, Color.White, 0f,
                   new Vector2(120, 102), 1.1f, SpriteEffects.None, 1f);
                if (mouseState.LeftButton == ButtonState.Pressed && Game1.click == true)
                {
                    // All three voices are stopped before the chosen one plays, so only one
                    // monster sound is heard at a time.
                    toothy.Stop();
                    giggle.Stop();
                    flippy.Stop();
                    toothy.Play();
                    Game1.click = false;
                    
                    // The first pick fills A, x1 and y1, and the second fills B, x2 and y2.
                    // Picking the same monster twice is accepted, and A and B then hold the same
                    // name.
                    if (choose == 0)
                    {
                        A = "toothy";
                        x1 = x; y1 = y; choose++;
                    }
                    else
                    { 
                        B = "toothy";
                        x2 = x; y2 = y; choose++;
                    }
                    
                }
            }
            else
            {
                spriteBatch.Draw(monster, new Vector2(x + 120, y + 102), null, Color.White, 0f,
                    new Vector2(120, 102), 1f, SpriteEffects.None, 1f);
            }

            x = 240; y = 250;
            monster = (x1 == x || x2 == x ? gf : g);
            if (mouseState.X >= x && mouseState.X <= x + 240 && mouseState.Y >= y && mouseState.Y <= y + 191 && choose < 2)
            {
                spriteBatch.Draw(monster, new Vector2(x + 120, y + 102), null, Color.White, 0f,
                   new Vector2(120, 95), 1.1f, SpriteEffects.None, 1f);
                if (mouseState.LeftButton == ButtonState.Pressed && Game1.click == true)
                {
                    toothy.Stop();
                    giggle.Stop();
                    flippy.Stop();
                    giggle.Play();
                    Game1.click = false;
                    if (choose == 0)
                    {
                        A = "giggle";
                        x1 = x; y1 = y; choose++;
                    }
                    else
                    {
                        B = "giggle";
                        x2 = x; y2 = y; choose++;
                    }
                }
            }
            else
            {
                spriteBatch.Draw(monster, new Vector2(x + 120, y + 102), null, Color.White, 0f,
                    new Vector2(120, 102), 1f, SpriteEffects.None, 1f);
            }

            x = 550; y = 400;
            monster = (x1 == x || x2 == x ? ff : f);
            if (mouseState.X >= x && mouseState.X <= x + 240 && mouseState.Y >= y && mouseState.Y <= y + 191 && choose < 2)
            {
                spriteBatch.Draw(monster, new Vector2(x + 120, y + 102), null, Color.White, 0f,
                   new Vector2(120, 95), 1.1f, SpriteEffects.None, 1f);
                if (mouseState.LeftButton == ButtonState.Pressed && Game1.click == true)
                {
                    
                    toothy.Stop();
                    giggle.Stop();
                    flippy.Stop();
                    flippy.Play();
                    Game1.click = false;
                    if (choose == 0)
                    {
                        A = "flippy";
                        x1 = x; y1 = y; choose++;
                    }
                    else
                    {
                        B = "flippy";
                        x2 = x; y2 = y; choose++;
                    }
                }
            }
            else
            {
                spriteBatch.Draw(monster, new Vector2(x + 120, y + 102), null, Color.White, 0f,
                    new Vector2(120, 102), 1f, SpriteEffects.None, 1f);
            }
        }
        /// <summary>
        /// Marks the picks: red over the first and blue over the second. A negative origin moves
        /// the sprite right and down, so red lands at (x1 - 20, y1 + 30) and blue at (x2 + 40, y2 +
        /// 5).
        /// </summary>
        private void drawChoose(GameTime gameTime)
        {
            if (choose == 1)
                spriteBatch.Draw(red, new Vector2(x1, y1), null, Color.White, 0f,
                    new Vector2(20,-30), 1f, SpriteEffects.None, 0f);
            else if (choose == 2)
            {
                spriteBatch.Draw(red, new Vector2(x1, y1), null, Color.White, 0f,
                    new Vector2(20, -30), 1f, SpriteEffects.None, 0f);
                spriteBatch.Draw(blue, new Vector2(x2, y2), null, Color.White, 0f,
                    new Vector2(-40, -5), 1f, SpriteEffects.None, 0f);
            }
        }
    }
}
