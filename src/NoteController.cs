/*
 * Each controller builds one NoteForm from a NoteModel, registers itself as that form's handler,
 * and copies the form's changes into the model. The list of notes is shared with the other
 * controllers made from it, and handlers that change a model write the whole list back through
 * NoteService.SaveNotes. A new controller shows nothing until Open is called. Closing the last
 * NoteForm ends the message loop.
 */
using GooeyNotes.Models;
using GooeyNotes.Services;
using GooeyNotes.Views;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace GooeyNotes
{
    /// <summary>
    /// Joins one note's window to its model and to the collection of notes that is saved.
    /// </summary>
    public class NoteController : INoteCommandHandler, INoteStyleHandler, ITextTransformHandler
    {
        private readonly NoteModel _model;
        /// <summary>
        /// Shared with every controller made on the same list, so an add or remove here changes
        /// what every later save writes.
        /// </summary>
        private readonly List<NoteModel> _notes;
        private readonly INoteContainer _note;

        public NoteController(NoteModel model, List<NoteModel> notes)
        {
            _model = model;
            _notes = notes;

            var note = new NoteForm();
            note.Bounds = model.Bounds;
            note.TextBox.Text = model.Text;
            note.TextFont = model.FontInfo.ToFont();
            note.Opacity = model.Opacity;
            note.ColorScheme = CreateColorScheme(model.ColorScheme);
            // The handlers are set only after bounds, text and font are applied, so the
            // TextChanged, Move and Resize events raised during setup reach a null CommandHandler
            // instead of saving a half-built note.
            note.CommandHandler = this;
            note.TextTransformHandler = this;
            note.FormClosed += Note_FormClosed;
            _note = note;
        }

        public void Open()
        {
            _note.Show();
            _note.BringToFront();
        }

        public void OnShowStyleSettings()
        {
            // StyleForm calls back into OnFontChanged, OnColorSchemeChanged and OnOpacityChanged
            // while it is open, so changes show at once; the saves below run once, after the
            // dialog closes.
            using (var styleForm = new StyleForm(_note.TextFont, _model.ColorScheme, _model.Opacity))
            {
                styleForm.StyleHandler = this;
                styleForm.ShowDialog();
            }
            ConfigurationService.SaveConfiguration();
            NoteService.SaveNotes(_notes);
        }

        public void OnOpacityChanged(double opacity)
        {
            _note.Opacity = opacity;
            _model.Opacity = opacity;
        }

        public void OnFontChanged(Font font)
        {
            _note.TextFont = font;
            _model.FontInfo = FontModel.FromFont(font);
        }

        /// <summary>
        /// nColorScheme must be a valid index into both colour tables of ColorSchemeService, or
        /// CreateColorScheme throws.
        /// </summary>
        public void OnColorSchemeChanged(int nColorScheme)
        {
            _model.ColorScheme = nColorScheme;
            _note.ColorScheme = CreateColorScheme(nColorScheme);
        }

        /// <summary>
        /// Runs on every text change, move and resize, so each keystroke rewrites the notes file.
        /// </summary>
        public void OnModified()
        {
            _model.Text = _note.TextBox.Text;
            _model.Bounds = _note.Bounds;
            NoteService.SaveNotes(_notes);
        }

        public void OnClosing()
        {
            // IsOpen is saved as false before Close, so this note is not reopened at the next
            // start; Close can end the message loop through Note_FormClosed.
            _model.IsOpen = false;
            NoteService.SaveNotes(_notes);
            _note.Close();
        }

        public void OnDelete()
        {
            // The model leaves the shared list before the save, so the file no longer holds it.
            _notes.Remove(_model);
            NoteService.SaveNotes(_notes);
            _note.Close();
        }

        public void OnDuplicate()
        {
            // The copy shares the same FontModel instance, which is safe here only because
            // OnFontChanged replaces FontInfo rather than changing it in place. A note at (100,
            // 50) gets a copy at (124, 74) with the same size.
            var copy = new NoteModel
            {
                Text = _model.Text,
                ColorScheme = _model.ColorScheme,
                FontInfo = _model.FontInfo,
                Opacity = _model.Opacity,
                Bounds = new Rectangle(_model.Bounds.Location + new Size(24, 24), _model.Bounds.Size)
            };
            _notes.Add(copy);
            NoteService.SaveNotes(_notes);
            new NoteController(copy, _notes).Open();
        }

        /// <summary>
        /// Puts a tab at the start of each line that the selection touches, and selects those lines.
        /// </summary>
        public void TabSelection()
        {
            RichTextBox textBox = _note.TextBox;
            string text = textBox.Text;
            // Moves back to the first character of the line holding the selection start; with no
            // earlier line break LastIndexOf gives -1, so start is 0.
            int start = textBox.SelectionStart == 0 ? 0 : text.LastIndexOf('\n', textBox.SelectionStart - 1) + 1;
            // SelectedText, as Mono's SelectionLength counts each line break in it twice
            int end = text.IndexOf('\n', textBox.SelectionStart + textBox.SelectedText.Length - 1);
            if (end < 0)
            {
                end = text.Length;
            }
            // With text "ab\ncd\nef" and "d\ne" selected (start 4), start is 3 and end is 8,
            // giving "\tcd\n\tef".
            string indented = "\t" + text.Substring(start, end - start).Replace("\n", "\n\t");
            textBox.Select(start, end - start);
            // Replacing the text raises TextChanged, so OnModified saves the result.
            textBox.SelectedText = indented;
            textBox.Select(start, indented.Length);
        }

        private static ColorSchemeModel CreateColorScheme(int nColorScheme)
        {
            return new ColorSchemeModel(ColorSchemeService.NoteColors[nColorScheme], ColorSchemeService.TextColors[nColorScheme]);
        }

        // The program ends when its last note closes
        private static void Note_FormClosed(object sender, FormClosedEventArgs e)
        {
            // FormClosed fires after the form has left OpenForms, so this counts only the other
            // notes.
            if (!Application.OpenForms.OfType<NoteForm>().Any())
            {
                Application.ExitThread();
            }
        }
    }
}
