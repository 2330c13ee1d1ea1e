/*
 * Keeps one cursor on a 30-slot grid: position holds the slot and wraps around, while vex holds
 * the on-screen point, which move eases toward the slot's point from Game.getXY.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;


namespace Project_Exceed {
    class Cursor {
        public Texture2D tex;
        public Vector2 vex;
        int Position, stepOfMove;
        /// <summary>
        /// Wraps by one lap of 30, so -1 becomes 29 and 30 becomes 0.
        /// </summary>
        public int position {
            get { return this.Position; }

            set {
                int x = value;
                if (x < 0) x =x+ 30;
                else if (x > 29) x = x - 30;
                this.Position= x;
            }
        }

        public Cursor(Texture2D cursorTex, int position) {
            this.tex = cursorTex;
            this.vex = Game.getXY(position);
            this.position = position;
            this.stepOfMove = 4;
        }

        /// <summary>
        /// Returns a point a quarter of the remaining gap closer, e.g. 100 px away gives a 25 px
        /// step, and snaps once under 10 px; vex itself is left unchanged.
        /// </summary>
        public Vector2 move() {
            if ((vex - Game.getXY(position)).Length() < 10) return Game.getXY(position);
            return vex + ((Game.getXY(position) - vex) * (1/(float) this.stepOfMove));
        }
    }
}
