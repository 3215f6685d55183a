/*
 * Abstracts a note window as its text box, font, color scheme, opacity, topmost flag and bounds,
 * plus ways to show, raise and close it.
 */
using GooeyNotes.Models;
using System.Drawing;
using System.Windows.Forms;

namespace GooeyNotes
{
    /// <summary>
    /// The sticky note window.
    /// </summary>
    public interface INoteContainer
    {
        RichTextBox TextBox { get; }
        Font TextFont { get; set; }
        ColorSchemeModel ColorScheme { get; set; }
        double Opacity { get; set; }
        bool TopMost { get; set; }
        Rectangle Bounds { get; }

        void BringToFront();
        void Show();
        void Close();
    }
}
