/*
 * Draws a small close button on a note and turns a finished click on it into closing or deleting
 * that note. The constructor wires the paint and mouse handlers. m_isClosing is set when the
 * button is pressed and cleared when it is released. While it is set, enter and leave events are
 * ignored, and moves switch between the pressed and normal looks. Releasing inside the box calls
 * the parent note's DeleteNote when only Shift is held and CloseNote otherwise, while releasing
 * outside does nothing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GooeyNotes.Views.Controls
{
	public class CloseBox : Control
	{
		#region Private attributes
		/// <summary>
		/// Owning note: it supplies the ColorScheme for every draw and receives the close or delete
		/// request, so it must be set before any handler runs.
		/// </summary>
		private NoteForm m_parentNote;
		/// <summary>
		/// True from mouse press until mouse release; while it is set, Paint shows the pressed look
		/// and enter or leave no longer redraw.
		/// </summary>
		private bool m_isClosing;
		/// <summary>
		/// Remembers whether the pointer was inside the box at the last move during a press, so
		/// MouseMove redraws only when that changes.
		/// </summary>
		private bool m_isOverCloseBox;
		#endregion

		#region Constructors
		public CloseBox(NoteForm parentNote)
		{
			m_parentNote = parentNote;
			this.Paint += new PaintEventHandler(CloseBox_Paint);
			this.MouseDown += new MouseEventHandler(CloseBox_MouseDown);
			this.MouseMove += new MouseEventHandler(CloseBox_MouseMove);
			this.MouseUp += new MouseEventHandler(CloseBox_MouseUp);
			this.MouseEnter += new EventHandler(CloseBox_MouseEnter);
			this.MouseLeave += new EventHandler(CloseBox_MouseLeave);
			m_isClosing = false;
			m_isOverCloseBox = false;
		}

		#endregion

		#region Painting methods
		/// <summary>
		/// Paints the control according to its state
		/// </summary>
		private void CloseBox_Paint(object sender, PaintEventArgs e)
		{
			// A repaint chooses only between pressed and normal, because the hover border is drawn
			// only by MouseEnter.
			if(m_isClosing)
				DrawHilited();
			else
				DrawNormal();
		}

		/// <summary>
		/// Normal state is an "X"
		/// </summary>
		private void DrawNormal()
		{
			Graphics myGraphics = this.CreateGraphics();

			// Rectangle Size
			Rectangle BoxRectangle = new Rectangle(0, 0, this.Width - 1,
					this.Height - 1);

			var scheme = m_parentNote.ColorScheme;

			// Right+1 and Bottom+1 are passed as width and height, so the fill covers the whole
			// control, for example 16 by 16 for a 16x16 box.
			myGraphics.FillRectangle(new SolidBrush(scheme.DragBar), BoxRectangle.Left,
					BoxRectangle.Top, BoxRectangle.Right + 1, BoxRectangle.Bottom + 1);
			// Shrinks the frame by 2 on each side before drawing the cross; for a 16x16 control
			// the frame at 0,0 with size 15 becomes 2,2 with size 11, so the strokes run from
			// (2,2) to (13,13).
			BoxRectangle.Inflate(-2, -2);
			myGraphics.DrawLine(new Pen(scheme.CloseBox, 2), BoxRectangle.Left,
				BoxRectangle.Top, BoxRectangle.Right, BoxRectangle.Bottom);
			myGraphics.DrawLine(new Pen(scheme.CloseBox, 2), BoxRectangle.Left,
				BoxRectangle.Bottom, BoxRectangle.Right, BoxRectangle.Top);
		}

		/// <summary>
		/// Hovering state is an "X" with border
		/// </summary>
		private void DrawHovering()
		{
			Graphics myGraphics = this.CreateGraphics();

			// Rectangle Size
			Rectangle BoxRectangle = new Rectangle(0, 0, this.Width - 1,
					this.Height - 1);

			var scheme = m_parentNote.ColorScheme;

			// The fill is one pixel short of the control on the right and bottom, and the
			// one-pixel border drawn next covers that last row and column.
			myGraphics.FillRectangle(new SolidBrush(scheme.DragBar), BoxRectangle.Left,
					BoxRectangle.Top, BoxRectangle.Right, BoxRectangle.Bottom);
			myGraphics.DrawRectangle(new Pen(scheme.CloseBox, 1), BoxRectangle.Left,
					BoxRectangle.Top, BoxRectangle.Right, BoxRectangle.Bottom);
			BoxRectangle.Inflate(-2, -2);
			myGraphics.DrawLine(new Pen(scheme.CloseBox, 2), BoxRectangle.Left,
				BoxRectangle.Top, BoxRectangle.Right, BoxRectangle.Bottom);
			myGraphics.DrawLine(new Pen(scheme.CloseBox, 2), BoxRectangle.Left,
				BoxRectangle.Bottom, BoxRectangle.Right, BoxRectangle.Top);
		}

		/// <summary>
		/// Hilited state is when closing is in progress
		/// </summary>
		private void DrawHilited()
		{
			Graphics myGraphics = this.CreateGraphics();

			// Rectangle Size
			Rectangle BoxRectangle = new Rectangle(0, 0, this.Width - 1,
					this.Height - 1);

			var scheme = m_parentNote.ColorScheme;

			// The pressed look swaps the two colours: the box is filled with the close colour and
			// the cross is drawn in the drag-bar colour.
			myGraphics.FillRectangle(new SolidBrush(scheme.CloseBox), BoxRectangle.Left,
					BoxRectangle.Top, BoxRectangle.Right, BoxRectangle.Bottom);

			BoxRectangle.Inflate(-2, -2);
			myGraphics.DrawLine(new Pen(scheme.DragBar, 2), BoxRectangle.Left,
				BoxRectangle.Top, BoxRectangle.Right, BoxRectangle.Bottom);
			myGraphics.DrawLine(new Pen(scheme.DragBar, 2), BoxRectangle.Left,
				BoxRectangle.Bottom, BoxRectangle.Right, BoxRectangle.Top);
		}
		#endregion

		#region Mouse Events
		private void CloseBox_MouseDown(object sender, MouseEventArgs e)
		{
			if(!m_isClosing)
			{
				// Start the closing procedure
				m_isClosing = true;
				DrawHilited();
			}
		}

		private void CloseBox_MouseEnter(object sender, EventArgs e)
		{
			if(!m_isClosing) DrawHovering();
		}

		private void CloseBox_MouseLeave(object sender, EventArgs e)
		{
			if(!m_isClosing) DrawNormal();
		}

		private void CloseBox_MouseMove(object sender, MouseEventArgs e)
		{
			// Moves are tracked only during a press; while the button is held the control keeps
			// receiving moves outside its bounds, which lets it show whether a release now would
			// act.
			if (m_isClosing)
			{
				Rectangle mouseRect = new Rectangle(e.X, e.Y, 1, 1);
				Rectangle thisRect = new Rectangle(0, 0, Width, Height);

				// The 1x1 pointer rectangle meets the control only when 0 <= X < Width and 0 <= Y
				// < Height; with Width 16, X = 16 counts as outside.
				if (thisRect.IntersectsWith(mouseRect))
				{
					if (!m_isOverCloseBox)
					{
						DrawHilited();
						m_isOverCloseBox = true;
					}
				}
                else if (m_isOverCloseBox)
                {
                    DrawNormal();
				    m_isOverCloseBox = false;
                }
			}
		}

		private void CloseBox_MouseUp(object sender, MouseEventArgs e)
		{
			if (m_isClosing)
			{
				Rectangle mouseRect = new Rectangle(e.X, e.Y, 1, 1);
				Rectangle thisRect = new Rectangle(0, 0, Width, Height);

				// Done closing process
				if (thisRect.IntersectsWith(mouseRect))
				{
					// This is an exact comparison, so Shift alone deletes the note, while Shift
					// together with Ctrl or Alt falls through to a plain close.
					if (ModifierKeys == Keys.Shift)
					{
						m_parentNote.DeleteNote();
					}
					else
					{
						m_parentNote.CloseNote();
					}
				}

				// Cleared whether or not the release was inside, so a press that is dragged away
				// and released cancels without any call to the note.
				m_isClosing = false;
			}			
		}
		#endregion
	}
}
