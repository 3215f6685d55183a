/*
 * Receives style changes to a note: opacity, font, and a color scheme given as a number.
 */
using System.Drawing;

namespace GooeyNotes
{
    public interface INoteStyleHandler
    {
        void OnOpacityChanged(double opacity);
        void OnFontChanged(Font font);
        void OnColorSchemeChanged(int nColorScheme);
    }
}
