/*
 * Holds a word, an integer ID and a rectangle, defaulting to empty, -1 and Empty.
 */
using System.Xml.Serialization;
using System.Drawing;

namespace Answers.Data
{
    public class HyperlinkItem
    {
        public Rectangle Location = Rectangle.Empty;
        public string Word = string.Empty;
        public int ID = -1;
    }
}
