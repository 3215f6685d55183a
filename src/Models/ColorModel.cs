/*
 * Serializable RGB triple that converts to and from a Color. Alpha is dropped both ways. Each
 * channel defaults to 255, so an element missing attributes reads as white.
 */
using System.Drawing;
using System.Xml.Serialization;

namespace GooeyNotes.Models
{
    public class ColorModel 
    {
        [XmlAttribute] public int Red = 255;
        [XmlAttribute] public int Green = 255;
        [XmlAttribute] public int Blue = 255;

        public static ColorModel FromColor(Color color)
        {
            ColorModel colorModel = new ColorModel();
            colorModel.Red = color.R;
            colorModel.Green = color.G;
            colorModel.Blue = color.B;
            return colorModel;
        }

        public Color ToColor()
        {
            // FromArgb throws if a loaded channel lies outside 0 to 255.
            return Color.FromArgb(Red, Green, Blue);
        }
    }
}
