/*
 * Lets the user move the parent note by dragging. Mouse down records the grab point, mouse move
 * repositions the note, and mouse up ends the drag. While moving, the note snaps to the edges of
 * the primary screen's working area when it comes within 10 pixels of them. The three handlers
 * share the drag state held in two fields.
 */
using System.Drawing;
using System.Windows.Forms;

namespace GooeyNotes.Views.Controls
{
    public class DragBar : Control
    {
        public DragBar(NoteForm parentNote)
        {
            m_parentNote = parentNote;

            MouseDown += DragBar_MouseDown;
            MouseMove += DragBar_MouseMove;
            MouseUp += DragBar_MouseUp;

            m_isMoving = false;
            m_clickOffset = new Point(0, 0);
        }

        private void DragBar_MouseDown(object sender, MouseEventArgs e)
        {
            if(m_isMoving == false)
            {
                m_isMoving = true;
                // e is relative to the bar and Left/Top place the bar in its parent, so the sum is
                // the grab point within the parent.
                m_clickOffset = new Point(e.X + Left, e.Y + Top);
            }
        }

        private void DragBar_MouseMove(object sender, MouseEventArgs e)
        {
            if(m_isMoving == true)
            {
                // The cursor's screen position minus the grab point gives the note's new top-left.
                // A cursor at (500,300) grabbed at (40,10) puts the note at (460,290).
                Point p = PointToScreen(new Point(e.X, e.Y));
                int x = p.X - m_clickOffset.X;
                int y = p.Y - m_clickOffset.Y;
                int screenWidth = Screen.PrimaryScreen.WorkingArea.Width;
                int screenHeight = Screen.PrimaryScreen.WorkingArea.Height;

                // Snaps the left and top edges to 0 when they fall within 10 pixels on either
                // side.
                if(-10 <= x && x <= 10)
                {
                    x = 0;
                }
                if(-10 <= y && y <= 10)
                {
                    y = 0;
                }
                // Right-edge snap: a 320-wide note at x=1595 on a 1920-wide area ends at 1915,
                // within 10 of 1920, so x becomes 1600.
                if(screenWidth - 10 <= x + m_parentNote.Width && x + m_parentNote.Width <= screenWidth + 10)
                {
                    x = screenWidth - m_parentNote.Width;
                }
                if (screenHeight - 10 <= y + m_parentNote.Height && y + m_parentNote.Height <= screenHeight + 10)
                {
                    y = screenHeight - m_parentNote.Height;
                }

                m_parentNote.SetDesktopLocation(x, y);
            }
        }

        private void DragBar_MouseUp(object sender, MouseEventArgs e)
        {
            if(m_isMoving == true)
            {
                m_isMoving = false;
            }
        }

        private NoteForm m_parentNote;
        private Point m_clickOffset;
        private bool m_isMoving;
    }
}
