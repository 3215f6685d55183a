/*
 * Persisted state of one note: its text, color scheme number, font, window bounds, opacity and
 * open flag. The defaults give a 320 by 300 window at the origin in 9.75-point regular Verdana,
 * fully opaque and open.
 */
using System.Drawing;
using System.Xml.Serialization;

namespace GooeyNotes.Models
{
    public class NoteModel
    {
        [XmlElement("Text")] public string Text { get; set; }
        [XmlElement("ColorScheme")] public int ColorScheme { get; set; }
        [XmlElement("Font")] public FontModel FontInfo { get; set; } = new FontModel()
        {
            Family = "Verdana",
            Size = 9.75f,
            Style = FontStyle.Regular
        };
        [XmlElement("Bounds")] public Rectangle Bounds { get; set; } = new Rectangle()
        {
            X = 0,
            Y = 0,
            Width = 320,
            Height = 300
        };
        [XmlElement("Opacity")] public double Opacity { get; set; } = 1;
        [XmlElement("IsOpen")] public bool IsOpen { get; set; } = true;
    }
}
