/*
 * A small control in a note's corner that paints a triangle in the note's colours and resizes the
 * note by dragging. A mouse-down records how far the pointer is from the box's bottom-right
 * corner. Each move during the drag sets the note's size so that its bottom-right corner keeps
 * that distance from the pointer, and a mouse-up ends the drag.
 */
using System.Drawing;
using System.Windows.Forms;

namespace GooeyNotes.Views.Controls
{
    public class ResizeBox : Control
    {
        public ResizeBox(NoteForm parentNote)
        {
            m_parentNote = parentNote;
            Cursor = Cursors.SizeNWSE;

            Paint += ResizeBox_Paint;
            MouseDown += ResizeBox_MouseDown;
            MouseMove += ResizeBox_MouseMove;
            MouseUp += ResizeBox_MouseUp;

            m_isResizing = false;
            m_clickOffset = new Point(0, 0);
        }

        /// <summary>
        /// A triangle in the corner of the note
        /// </summary>
        private void ResizeBox_Paint(object sender, PaintEventArgs e)
        {
            // Reads the note's scheme on every paint, so the note must have a ColorScheme before
            // it is first drawn.
            var scheme = m_parentNote.ColorScheme;

            e.Graphics.Clear(scheme.ResizeBoxBack);
            using (var brush = new SolidBrush(scheme.ResizeBox))
            {
                e.Graphics.FillPolygon(brush, new[] { new Point(Width, 0), new Point(Width, Height), new Point(0, Height) });
            }
        }

        private void ResizeBox_MouseDown(object sender, MouseEventArgs e)
        {
            if(m_isResizing == false)
            {
                m_isResizing = true;
                // With a 12×12 box clicked at (4, 5), the offset is (8, 7).
                m_clickOffset = new Point(Width - e.X, Height - e.Y);
            }
        }

        private void ResizeBox_MouseMove(object sender, MouseEventArgs e)
        {
            if(m_isResizing == true)
            {
                Point p = PointToScreen(new Point(e.X, e.Y));
                // The note's Left and Top stay fixed. With the pointer at screen (300, 200),
                // offset (8, 7) and the note at (100, 50), the new size is 208×157; the form's
                // MinimumSize limits how small it gets.
                m_parentNote.Size = new Size(p.X + m_clickOffset.X - m_parentNote.Left,
                    p.Y + m_clickOffset.Y - m_parentNote.Top);
            }
        }

        private void ResizeBox_MouseUp(object sender, MouseEventArgs e)
        {
            m_isResizing = false;
        }

        private NoteForm m_parentNote;
        private Point m_clickOffset;
        private bool m_isResizing;
    }
}
