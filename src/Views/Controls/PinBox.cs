/*
 * Draws a small pin button on a note and asks the note to change its pinned state when a click on
 * the button is finished. The circle reflects the parent note's TopMost flag: it is filled when
 * TopMost is true and outlined when it is false. m_isPinning is set on press and cleared on
 * release, and while it is set, hover events are ignored and moves switch between the pressed and
 * normal looks. Releasing inside the box calls the parent note's PinNote, and releasing outside
 * does nothing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GooeyNotes.Views.Controls
{
	public class PinBox : Control
	{
		#region Private attributes
		/// <summary>
		/// Owning note: it provides the colours and the TopMost state that choose the circle style,
		/// and it receives PinNote.
		/// </summary>
		private NoteForm m_parentNote;
		/// <summary>
		/// True from mouse press until mouse release; it makes Paint show the pressed look and
		/// stops enter or leave from redrawing.
		/// </summary>
		private bool m_isPinning;
		/// <summary>
		/// Tracks whether the pointer was inside the box at the last move during a press, so
		/// redraws happen only when that changes.
		/// </summary>
		private bool m_isOverPinBox;
		#endregion

		#region Constructors
		public PinBox(NoteForm parentNote)
		{
			m_parentNote = parentNote;
			this.Paint += new PaintEventHandler(PinBox_Paint);
			this.MouseDown += new MouseEventHandler(PinBox_MouseDown);
			this.MouseMove += new MouseEventHandler(PinBox_MouseMove);
			this.MouseUp += new MouseEventHandler(PinBox_MouseUp);
			this.MouseEnter += new EventHandler(PinBox_MouseEnter);
			this.MouseLeave += new EventHandler(PinBox_MouseLeave);
			m_isPinning = false;
			m_isOverPinBox = false;
		}

		#endregion

		#region Painting methods
		/// <summary>
		/// Paints the control according to its state
		/// </summary>
		private void PinBox_Paint(object sender, PaintEventArgs e)
		{
			if(m_isPinning)
				DrawHilited();
			else
				DrawNormal();
		}

		/// <summary>
		/// Normal state is a circle, filled when the note stays on top
		/// </summary>
		private void DrawNormal()
		{
			Graphics myGraphics = this.CreateGraphics();

			// Rectangle Size
			Rectangle BoxRectangle = new Rectangle(0, 0, this.Width - 1,
					this.Height - 1);

			var scheme = m_parentNote.ColorScheme;

			// Width and height of Right+1 and Bottom+1 make the background cover the full control.
			myGraphics.FillRectangle(new SolidBrush(scheme.DragBar), BoxRectangle.Left,
							BoxRectangle.Top, BoxRectangle.Right + 1, BoxRectangle.Bottom + 1);

			// TopMost chooses the style: a filled circle inset by 2, or an outline inset by 4. For
			// a 16x16 control that is a circle 11 across at (2,2), or one 7 across at (4,4).
			if (m_parentNote.TopMost)
			{
				// Draw the control
				BoxRectangle.Inflate(-2, -2);
				myGraphics.FillEllipse(new SolidBrush(scheme.CloseBox), BoxRectangle);
			}
			else
			{
				// Draw the control
				BoxRectangle.Inflate(-4, -4);
				myGraphics.DrawEllipse(new Pen(scheme.CloseBox, 1), BoxRectangle);
			}
		}

		/// <summary>
		/// Hovering state is the circle with border
		/// </summary>
		private void DrawHovering()
		{
			Graphics myGraphics = this.CreateGraphics();

			// Rectangle Size
			Rectangle BoxRectangle = new Rectangle(0, 0, this.Width - 1,
					this.Height - 1);

			var scheme = m_parentNote.ColorScheme;

			myGraphics.FillRectangle(new SolidBrush(scheme.DragBar), BoxRectangle.Left,
				BoxRectangle.Top, BoxRectangle.Right, BoxRectangle.Bottom);
			myGraphics.DrawRectangle(new Pen(scheme.CloseBox, 1), BoxRectangle.Left,
				BoxRectangle.Top, BoxRectangle.Right, BoxRectangle.Bottom);

			if (m_parentNote.TopMost)
			{
				// Draw the control
				BoxRectangle.Inflate(-2, -2);
				myGraphics.FillEllipse(new SolidBrush(scheme.CloseBox), BoxRectangle);
			}
			else
			{
				// Draw the control
				BoxRectangle.Inflate(-4, -4);
				myGraphics.DrawEllipse(new Pen(scheme.CloseBox, 1), BoxRectangle);
			}
		}

		/// <summary>
		/// Hilited state is when pinning is in progress
		/// </summary>
		private void DrawHilited()
		{
			Graphics myGraphics = this.CreateGraphics();

			// Rectangle Size
			Rectangle BoxRectangle = new Rectangle(0, 0, this.Width - 1,
					this.Height - 1);

			var scheme = m_parentNote.ColorScheme;

			// The pressed look inverts the colours, with the background in the close colour and
			// the circle in the drag-bar colour.
			myGraphics.FillRectangle(new SolidBrush(scheme.CloseBox), BoxRectangle.Left,
				BoxRectangle.Top, BoxRectangle.Right, BoxRectangle.Bottom);

			if (m_parentNote.TopMost)
			{
				// Draw the control
				BoxRectangle.Inflate(-2, -2);
				myGraphics.FillEllipse(new SolidBrush(scheme.DragBar), BoxRectangle);
			}
			else
			{
				// Draw the control
				BoxRectangle.Inflate(-4, -4);
				myGraphics.DrawEllipse(new Pen(scheme.DragBar, 1), BoxRectangle);
			}
		}
		#endregion

		#region Mouse Events
		private void PinBox_MouseDown(object sender, MouseEventArgs e)
		{
			if(!m_isPinning)
			{
				// Start the pinning procedure
				m_isPinning = true;
				DrawHilited();
			}
		}

		private void PinBox_MouseEnter(object sender, EventArgs e)
		{
			if(!m_isPinning) DrawHovering();
		}

		private void PinBox_MouseLeave(object sender, EventArgs e)
		{
			if(!m_isPinning) DrawNormal();
		}

		private void PinBox_MouseMove(object sender, MouseEventArgs e)
		{
			// Only tracked during a press, because the control keeps receiving moves outside its
			// bounds while the button is held.
			if (m_isPinning)
			{
				Rectangle mouseRect = new Rectangle(e.X, e.Y, 1, 1);
				Rectangle thisRect = new Rectangle(0, 0, Width, Height);

				// The pointer counts as inside when 0 <= X < Width and 0 <= Y < Height; with
				// Height 16, Y = 16 is outside.
				if (thisRect.IntersectsWith(mouseRect))
				{
					if (!m_isOverPinBox)
					{
						DrawHilited();
						m_isOverPinBox = true;
					}
				}
				else if (m_isOverPinBox)
				{
					DrawNormal();
					m_isOverPinBox = false;
				}
			}
		}

		private void PinBox_MouseUp(object sender, MouseEventArgs e)
		{
			if (m_isPinning)
			{
				Rectangle mouseRect = new Rectangle(e.X, e.Y, 1, 1);
				Rectangle thisRect = new Rectangle(0, 0, Width, Height);

				// Done pinning process
				if (thisRect.IntersectsWith(mouseRect))
				{
					// Only a release inside the box reaches the note; PinNote itself decides what
					// happens to the note's pinned state.
					m_parentNote.PinNote();
				}
				// Reset on every release, so a press that is dragged out and released simply
				// cancels.
				m_isPinning = false;
			}
		}
		#endregion
	}
}
