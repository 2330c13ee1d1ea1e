// Stand-in for XNA 4's Microsoft.Xna.Framework.GamerServices namespace, which MonoGame lacks.
// The game's files name it in a using line but use none of its types, so it stays empty.
namespace Microsoft.Xna.Framework.GamerServices
{
}
