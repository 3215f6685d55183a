/*
 * Drives whole notes as a user would, through xdotool on a live display, and checks both the open
 * NoteForm windows and what NoteService has saved. Each test seeds the notes file or the legacy
 * files, calls Start, acts with mouse or keyboard, and reads the result back, often after a second
 * Start to show it survives a restart.
 */
using GooeyNotes.Models;
using GooeyNotes.Services;
using GooeyNotes.Views.Controls;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace GooeyNotes.Tests
{
    public class NoteTests : NoteTestBase
    {
        /// <summary>
        /// Every note made here is 300 by 200 at y = 100, so only x and the open flag vary, and
        /// tests tell notes apart by their left edge.
        /// </summary>
        private static NoteModel Note(string text, int x, bool isOpen = true)
        {
            return new NoteModel { Text = text, Bounds = new Rectangle(x, 100, 300, 200), IsOpen = isOpen };
        }

        /// <summary>
        /// Reads the notes file afresh; Single throws unless exactly one saved note has this text.
        /// </summary>
        private static NoteModel Saved(string text)
        {
            return NoteService.LoadNotes().Single(x => x.Text == text);
        }

        [Fact]
        public void Start_TakesOverCurlyNotesFilesAndOpensTheOpenNotesAsTheyWere()
        {
            var first = Note("first", 40);
            first.ColorScheme = 1;
            first.Opacity = 0.8;
            first.FontInfo = new FontModel { Family = "DejaVu Serif", Size = 14, Style = FontStyle.Bold };
            WriteXml(Path.Combine(AppData, "Curly Notes.xml"), new List<NoteModel> { first, Note("second", 400), Note("closed", 700, false) });
            WriteXml(Path.Combine(AppData, "Curly Notes Config.xml"), new ConfigurationModel());
            // The base constructor has just created this folder empty, so a non-recursive delete
            // works and leaves only the legacy files for Start to take over.
            Directory.Delete(ConfigurationService.AppDataPath);

            // The closed note stays shut because other notes are open, so two windows come up, the
            // first at x = 40.
            var notes = Start().OrderBy(x => x.Left).ToList();

            Assert.True(File.Exists(NotesPath) && File.Exists(ConfigPath));
            Assert.False(File.Exists(Path.Combine(AppData, "Curly Notes.xml")));
            Assert.Equal(new[] { "first", "second" }, notes.Select(x => x.TextBox.Text));
            Assert.Equal(first.Bounds, notes[0].Bounds);
            Assert.Equal(ColorSchemeService.NoteColors[1], notes[0].BackColor);
            Assert.Equal(0.8, notes[0].Opacity, 2);
            Assert.Equal("DejaVu Serif", notes[0].TextFont.Name);
            Assert.Equal(14, notes[0].TextFont.Size);
            Assert.True(notes[0].TextFont.Bold);
        }

        [Fact]
        public void Start_WithNoNotes_OpensOneEmptyYellowNote()
        {
            var note = Start().Single();

            Assert.Equal(new Rectangle(0, 0, 320, 300), note.Bounds);
            Assert.Equal("", note.TextBox.Text);
            Assert.Equal(Color.FromArgb(0xff, 0xff, 0x80), note.BackColor);
        }

        [Fact]
        public void Start_WhenNoNoteWasOpen_OpensThemAll()
        {
            NoteService.SaveNotes(new List<NoteModel> { Note("a", 100, false), Note("b", 500, false) });

            Assert.Equal(2, Start().Count);
        }

        [Fact]
        public void Write_TypedTextIsSavedAndThereAfterARestart()
        {
            var note = Start().Single();

            User($"{MouseTo(note.TextBox)} click 1 type Hello");

            // This is read before any restart, so the text must already be on disk once typing
            // ends.
            Assert.Equal("Hello", NoteService.LoadNotes().Single().Text);
            Assert.Equal("Hello", Start().Single().TextBox.Text);
        }

        [Fact]
        public void Move_DraggingTheBarMovesTheNoteAndSnapsToScreenEdges()
        {
            NoteService.SaveNotes(new List<NoteModel> { Note("a", 100) });
            var note = Start().Single();
            var bar = Find<DragBar>(note);
            Rectangle screen = Screen.PrimaryScreen.WorkingArea;

            // Dragging from the bar's centre by 200, 150 moves the note from (100, 100) to (300,
            // 250).
            User($"{MouseTo(bar)} mousedown 1 sleep 0.1 {MouseTo(bar, 200, 150)} sleep 0.1 mouseup 1");
            Assert.Equal(new Point(300, 250), note.Location);
            Assert.Equal(new Point(300, 250), Saved("a").Bounds.Location);

            // From (300, 250) this drag ends at (7, 8), a few pixels from the corner, and the note
            // is expected to snap to (0, 0).
            User($"{MouseTo(bar)} mousedown 1 sleep 0.1 {MouseTo(bar, -293, -242)} sleep 0.1 mouseup 1");
            Assert.Equal(new Point(0, 0), Saved("a").Bounds.Location);

            // From (0, 0) the note would land at Width − 308, Height − 192, which is 8 pixels
            // short of the right edge and 8 past the bottom. Both are expected to snap flush with
            // the working area.
            User($"{MouseTo(bar)} mousedown 1 sleep 0.1 {MouseTo(bar, screen.Width - 308, screen.Height - 192)} sleep 0.1 mouseup 1");
            Assert.Equal(new Point(screen.Width - 300, screen.Height - 200), Saved("a").Bounds.Location);
        }

        [Fact]
        public void Resize_DraggingTheResizeBoxResizesTheNote()
        {
            NoteService.SaveNotes(new List<NoteModel> { Note("a", 100) });
            var note = Start().Single();
            var box = Find<ResizeBox>(note);

            // The size grows by the drag, from 300 by 200 to 360 by 240, while the location stays
            // at (100, 100).
            User($"{MouseTo(box)} mousedown 1 sleep 0.1 {MouseTo(box, 60, 40)} sleep 0.1 mouseup 1");

            Assert.Equal(new Size(360, 240), note.Size);
            Assert.Equal(new Rectangle(100, 100, 360, 240), Saved("a").Bounds);
        }

        [Fact]
        public void Pin_AClickKeepsTheNoteOnTopAndFillsTheBox()
        {
            var note = Start().Single();
            var box = Find<PinBox>(note);

            User($"{MouseTo(box)} click 1");
            Assert.True(note.TopMost);
            // The colours are compared by ToArgb, since Color equality also weighs whether a
            // colour is named, not just its value.
            Assert.Equal(note.ColorScheme.CloseBox.ToArgb(), ScreenColor(box).ToArgb());

            User($"{MouseTo(box)} click 1");
            Assert.False(note.TopMost);
            Assert.Equal(note.ColorScheme.DragBar.ToArgb(), ScreenColor(box).ToArgb());
        }

        /// <summary>
        /// Samples the one pixel at the control's centre from the screen, so the result depends on
        /// the note being visible and uncovered.
        /// </summary>
        private static Color ScreenColor(Control control)
        {
            using (var bitmap = new Bitmap(1, 1))
            {
                using (var graphics = Graphics.FromImage(bitmap))
                {
                    graphics.CopyFromScreen(control.PointToScreen(new Point(control.Width / 2, control.Height / 2)), Point.Empty, bitmap.Size);
                }
                return bitmap.GetPixel(0, 0);
            }
        }

        [Fact]
        public void Close_HidesTheNoteSavesItClosedAndTheLastOneEndsTheProgram()
        {
            NoteService.SaveNotes(new List<NoteModel> { Note("a", 100), Note("b", 500) });
            Start();

            User($"{MouseTo(Find<CloseBox>(Notes.Single(x => x.Left == 100)))} click 1");
            Assert.Equal("b", Notes.Single().TextBox.Text);
            Assert.False(Saved("a").IsOpen);
            Assert.True(Saved("b").IsOpen);

            // The message loop is run here because closing the last note should end it. A timer
            // clicks the last close box after 100 ms, and a 5 s guard clears the flag and exits
            // the loop if that close never does.
            bool ended = true;
            var click = new Timer { Interval = 100 };
            // The xdotool run is not waited for, so Application.Run keeps pumping messages and can
            // handle the click.
            click.Tick += (s, e) => { click.Stop(); Process.Start("xdotool", $"{MouseTo(Find<CloseBox>(Notes.Single()))} click 1"); };
            var guard = new Timer { Interval = 5000 };
            guard.Tick += (s, e) => { ended = false; Application.ExitThread(); };
            click.Start();
            guard.Start();
            Application.Run();
            // Stopped so the guard cannot fire inside a later message loop.
            guard.Stop();

            Assert.True(ended);
            Assert.False(Saved("b").IsOpen);
        }

        [Fact]
        public void Delete_ShiftClickOnTheCloseBoxRemovesTheNote()
        {
            NoteService.SaveNotes(new List<NoteModel> { Note("a", 100), Note("b", 500) });
            Start();

            var other = Notes.Single(x => x.Left == 500);

            // Shift is let go over the other note, so that Mono sees it go
            User($"{MouseTo(Find<CloseBox>(Notes.Single(x => x.Left == 100)))} keydown shift sleep 0.1 click 1 sleep 0.1 {MouseTo(other)} keyup shift");

            Assert.Equal("b", Notes.Single().TextBox.Text);
            // The note is gone from the notes file as well, not merely marked closed.
            Assert.Equal("b", NoteService.LoadNotes().Single().Text);
        }
    }
}
