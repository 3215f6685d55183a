/*
 * Duplicates a saved, styled note through its context menu, then checks that the copy matches it
 * and sits beside it. It also checks that the copy is saved, edited and deleted apart from the
 * original.
 */
using GooeyNotes.Models;
using GooeyNotes.Services;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Xunit;

namespace GooeyNotes.Tests
{
    public class DuplicateTests : NoteTestBase
    {
        [Fact]
        public void Duplicate_FromTheMenuOpensAnIndependentCopyBesideTheNote()
        {
            var model = new NoteModel { Text = "one\ntwo", ColorScheme = 1, Opacity = 0.9, Bounds = new Rectangle(100, 100, 300, 200) };
            NoteService.SaveNotes(new List<NoteModel> { model });
            var first = Start().Single();

            // The right click opens the menu, and the move of 20, 10 from there lands on the item
            // that makes the copy.
            User($"{MouseTo(first.TextBox)} click 3 sleep 0.3 mousemove_relative 20 10 click 1");

            var copy = Notes.Single(x => x != first);
            Assert.Equal("one\ntwo", copy.TextBox.Text);
            Assert.Equal(first.TextFont, copy.TextFont);
            Assert.Equal(first.BackColor, copy.BackColor);
            Assert.Equal(0.9, copy.Opacity, 2);
            // The copy is offset 24 pixels each way (100 + 24 = 124) and keeps the same size.
            Assert.Equal(new Rectangle(124, 124, 300, 200), copy.Bounds);

            var notes = Start().OrderBy(x => x.Left).ToList();
            Assert.Equal(2, notes.Count);
            notes[1].TextBox.AppendText(" three");
            Assert.Equal("one\ntwo", notes[0].TextBox.Text);
            // The notes are saved in list order, original first, and only the copy holds the
            // appended text.
            Assert.Equal(new[] { "one\ntwo", "one\ntwo three" }, NoteService.LoadNotes().Select(x => x.Text));

            notes[1].DeleteNote();
            Assert.Equal("one\ntwo", NoteService.LoadNotes().Single().Text);
        }
    }
}
