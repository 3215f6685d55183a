using System.Drawing;

namespace GooeyNotes.Models
{
    public static class ColorExtensions
    {
        /// <summary>
        /// Whether the colour looks dark, by its perceived brightness.
        /// </summary>
        public static bool IsDark(this Color color)
        {
            return 0.299 * color.R + 0.587 * color.G + 0.114 * color.B < 128;
        }
    }
}
