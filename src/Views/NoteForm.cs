/*
 * Builds a borderless note window and exposes its text box, font and colour scheme for a
 * controller to set. It passes user actions to its two handlers. Every text change, move and
 * resize calls CommandHandler.OnModified, and the context menu calls OnDuplicate and
 * OnShowStyleSettings. Tab over a selection calls TabSelection when the USE_NOTE_UTILS flag is
 * enabled. Each call uses ?., so a form with no handlers ignores these actions.
 */
using GooeyNotes.Models;
using GooeyNotes.Services;
using GooeyNotes.Views.Controls;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GooeyNotes.Views
{
    /// <summary>
    /// A borderless note: the drag bar with the pin and close boxes on top,
    /// the text below it and the resize box in the bottom-right corner.
    /// </summary>
    public class NoteForm : Form, INoteContainer
    {
        private readonly DragBar _dragBar;
        private readonly PinBox _pinBox;
        private ColorSchemeModel _colorScheme;

        public INoteCommandHandler CommandHandler { get; set; }

        public ITextTransformHandler TextTransformHandler { get; set; }

        public RichTextBox TextBox { get; } = new RichTextBox();

        public Font TextFont
        {
            get { return TextBox.Font; }
            set { TextBox.Font = value; }
        }

        public ColorSchemeModel ColorScheme
        {
            get { return _colorScheme; }
            set
            {
                _colorScheme = value;
                BackColor = value.BaseColor;
                TextBox.BackColor = value.BaseColor;
                TextBox.ForeColor = value.TextColor;
                _dragBar.BackColor = value.DragBar;
                // Invalidate(true) also repaints the child controls, such as the resize box, which
                // read the scheme while painting.
                Invalidate(true);
            }
        }

        public NoteForm()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.Manual;
            // Also limits how far the resize box can shrink the note.
            MinimumSize = new Size(60, 40);

            _dragBar = new DragBar(this) { Dock = DockStyle.Top, Height = 16 };
            _pinBox = new PinBox(this) { Dock = DockStyle.Right, Width = 16 };
            _dragBar.Controls.Add(_pinBox);
            _dragBar.Controls.Add(new CloseBox(this) { Dock = DockStyle.Right, Width = 16 });

            var resizeBox = new ResizeBox(this) { Size = new Size(12, 12) };
            // Placed from the form's client size at this point; the anchor then keeps it in the
            // bottom-right corner as the note resizes.
            resizeBox.Location = new Point(ClientSize.Width - 12, ClientSize.Height - 12);
            resizeBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;

            TextBox.Dock = DockStyle.Fill;
            TextBox.BorderStyle = BorderStyle.None;
            TextBox.AcceptsTab = true;
            TextBox.ContextMenuStrip = new ContextMenuStrip();
            TextBox.ContextMenuStrip.Items.Add("Duplicate", null, (sender, e) => CommandHandler?.OnDuplicate());
            TextBox.ContextMenuStrip.Items.Add("Style…", null, (sender, e) => CommandHandler?.OnShowStyleSettings());

            // The resize box is added first so it sits in front of the text box. The drag bar is
            // added last, so it is docked first, and the Fill text box takes only the space below
            // it.
            Controls.Add(resizeBox);
            Controls.Add(TextBox);
            Controls.Add(_dragBar);

            TextBox.KeyDown += TextBox_KeyDown;
            TextBox.TextChanged += Note_Modified;
            Move += Note_Modified;
            Resize += Note_Modified;
        }

        public void PinNote()
        {
            // Toggles the pin; the pin box is redrawn to show the new state.
            TopMost = !TopMost;
            _pinBox.Invalidate();
        }

        public void CloseNote()
        {
            CommandHandler?.OnClosing();
        }

        public void DeleteNote()
        {
            CommandHandler?.OnDelete();
        }

        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyData equals Keys.Tab only with no modifier held, so Shift+Tab is left alone.
            // Suppressing the key press stops the tab from also replacing the selection.
            if (e.KeyData == Keys.Tab && TextBox.SelectionLength > 0
                && ConfigurationService.IsFeatureEnabled(FeatureFlagName.USE_NOTE_UTILS))
            {
                TextTransformHandler?.TabSelection();
                e.SuppressKeyPress = true;
            }
        }

        private void Note_Modified(object sender, EventArgs e)
        {
            CommandHandler?.OnModified();
        }
    }
}
