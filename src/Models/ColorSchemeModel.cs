/*
 * Derives a full palette for a note from its base and text colors. It shifts each RGB channel of
 * the base by a fixed amount and clamps the result to 0..255. On a dark base the drag bar and box
 * colors are lightened, and on a light base they are darkened, so they contrast with it. Light,
 * Dark and DarkDark shift the same way for every base.
 */
using System.Drawing;

namespace GooeyNotes.Models
{
    public class ColorSchemeModel
    {
        public Color BaseColor { get; set; }
        public Color TextColor { get; set; }
        public Color DragBar { get; set; }
        public Color CloseBox { get; set; }
        public Color Light { get; set; }
        public Color Dark { get; set; }
        public Color DarkDark { get; set; }
        public Color ResizeBox { get; set; }
        public Color ResizeBoxBack { get; set; }

        public ColorSchemeModel(Color baseColor, Color textColor)
        {
            BaseColor = baseColor;
            TextColor = textColor;

            if(baseColor.IsDark())
            {
                // Example with the light yellow base (255,255,128): DragBar becomes (224,224,97),
                // since 255-31=224 and 128-31=97.
                DragBar = AlterColor(baseColor, 0x1F);
                CloseBox = AlterColor(baseColor, 0x5F);
                ResizeBox = AlterColor(baseColor, 0x5F);
                ResizeBoxBack = AlterColor(baseColor, 0x1F);
            }
            else
            {
                DragBar = AlterColor(baseColor, -0x1F);
                CloseBox = AlterColor(baseColor, -0x5F);
                ResizeBox = AlterColor(baseColor, -0x5F);
                ResizeBoxBack = AlterColor(baseColor, -0x1F);
            }

            // Upward shifts clamp, so yellow gives (255,255,159) here, and DarkDark's -153 gives
            // (102,102,0) because 128-153 clamps to 0.
            Light = AlterColor(baseColor, 0x1F);
            Dark = AlterColor(baseColor, -0x5F);
            DarkDark = AlterColor(baseColor, -0x99);
        }

        /// <summary>
        /// Adds one amount to every channel, so clamped channels stop moving and the hue can drift
        /// near the extremes; the result is fully opaque.
        /// </summary>
        private static Color AlterColor(Color color, int amount)
        {
            return Color.FromArgb(
                Clamp(color.R + amount, 0, 255),
                Clamp(color.G + amount, 0, 255), 
                Clamp(color.B + amount, 0, 255));
        }

        private static int Clamp(int value, int lower, int upper)
        {
            if (value < lower) { return lower; }
            if (value > upper) { return upper; }
            return value;
        }
    }
}
