/*
 * Stores a font as three XML attributes (family name, size and style) so a note's font can be
 * saved with the note and rebuilt later.
 */
using System.Drawing;
using System.Xml.Serialization;

namespace GooeyNotes.Models
{
    public class FontModel
    {
        [XmlAttribute] public string Family;
        [XmlAttribute] public float Size;
        [XmlAttribute] public FontStyle Style;

        public static FontModel FromFont(Font font)
        {
            FontModel fontModel = new FontModel();
            // Only the family's name is kept, so ToFont rebuilds the family by that name.
            fontModel.Family = font.FontFamily.Name;
            fontModel.Size = font.Size;
            fontModel.Style = font.Style;
            return fontModel;
        }

        public Font ToFont()
        {
            // Each call makes a new Font.
            return new Font(Family, Size, Style);
        }
    }
}
