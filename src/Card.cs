/*
 * Holds one memory-game card: its texture, screen position, pair key, id, attack multiplier,
 * special type and the visible/selected flags that Monsters.play reads and changes while matching
 * cards.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Project_Exceed
{
    class Card
    {
        /// <summary>
        /// Two cards count as a match when their pair values are equal, whatever their ids are.
        /// </summary>
        private int pair;
        public Texture2D tex;
        public Vector2 vex;
        public bool visible;
        public bool selected;

        //ความพิเศษ
        public string type;

        //ลำดับ id ของการ์ด
        private int id;

        //ค่าคูณพลังโจมตี
        private int cri;
        /// <summary>
        /// Plain card: multiplier 1 and an empty type, so a matched pair of these sends
        /// Monsters.play to its attack branch.
        /// </summary>
        public Card(Texture2D tex, int id, int pair)
        {
            this.tex = tex;
            this.id = id;
            this.pair = pair;
            cri = 1;
            type = "";
            visible = true;
            selected = false;

        }
        public Card(Texture2D tex, int id, int pair, int cri)
        {
            this.tex = tex;
            this.id = id;
            this.pair = pair;
            this.cri = cri;
            type = "";
            visible = true;
            selected = false;

        }
        /// <summary>
        /// Typed card: the multiplier is 0, but Monsters.play reads critical only when the type is
        /// neither "heal" nor "illusion".
        /// </summary>
        public Card(Texture2D tex, int id, int pair, string type)
        {
            this.tex = tex;
            this.id = id;
            this.pair = pair;
            this.cri = 0;
            this.type = type;
            visible = true;
            selected = false;

        }
        /// <summary>
        /// Read only: the pair key is fixed when the card is built.
        /// </summary>
        public int getPair
        {
            get { return pair; }
        }
        public Texture2D texture
        {
            get { return tex; }
            set { tex = value; }
        }
        public Vector2 vector
        {
            get { return vex; }
            set { vex = value; }
        }
        public int critical
        {
            get
            {
                return cri;
            }
            set
            {
                cri = value;
            }
        }
        public int getID
        {
            get
            {
                return id;
            }
        }
    }
}
