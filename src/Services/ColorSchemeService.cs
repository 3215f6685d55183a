/*
 * Holds the palettes as mutable static lists: six note background colors and six text colors, all
 * black. ConfigurationService replaces their contents when it loads and copies them out when it
 * saves.
 */
using System.Collections.Generic;
using System.Drawing;

namespace GooeyNotes.Services
{
    public class ColorSchemeService
    {
        public ColorSchemeService()
        {

        }

        /// <summary>
        /// The contents are replaced whenever a saved list is non-empty, so the count and order can
        /// differ from these defaults.
        /// </summary>
        public static List<Color> NoteColors { get; } = new List<Color>
        {
            Color.FromArgb(0xff, 0xff, 0x80), //   Yellow
	        Color.FromArgb(0x80, 0xc0, 0xff), //   Blue
	        Color.FromArgb(0x80, 0xff, 0x80), //   Green
	        Color.FromArgb(0xff, 0x80, 0x80), //   Red
	        Color.FromArgb(0xc0, 0x80, 0xff), //   Purple
	        Color.FromArgb(0xff, 0xc0, 0xff)  //   Pink
        };

        public static List<Color> TextColors { get; } = new List<Color>
        {
            Color.FromArgb(0,0,0),
	        Color.FromArgb(0,0,0),
            Color.FromArgb(0,0,0),
            Color.FromArgb(0,0,0),
            Color.FromArgb(0,0,0),
            Color.FromArgb(0,0,0)
        };
    }
}
