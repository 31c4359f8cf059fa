/*
 * Holds a status entry's number, display text and color.
 */
namespace storybox
{
    public struct Status
    {
        public int id;
        public string text;
        public System.Drawing.Color color;
    }
}
