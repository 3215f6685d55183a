using GooeyNotes.Models;
using GooeyNotes.Services;
using GooeyNotes.Views;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace GooeyNotes.Tests
{
    public class NoteUtilsTests : NoteTestBase
    {
        private static void TurnNoteUtilsOn()
        {
            // Written before Start, which reads config.xml afresh.
            WriteXml(ConfigPath, new ConfigurationModel { FeatureFlags = new List<FeatureFlag> { new FeatureFlag { Name = "UseNoteUtils", Enabled = true } } });
        }

        private static NoteForm TypeThreeLines()
        {
            var note = Start().Single();
            User($"{MouseTo(note.TextBox)} click 1 type one");
            User("key Return type two");
            User("key Return type three");
            return note;
        }

        // Shift is held a while, so that Mono sees it with the keys
        private static void Select(string keys)
        {
            User($"keydown shift sleep 0.1 key {keys} sleep 0.1 keyup shift");
        }

        [Fact]
        public void Tab_WithNoteUtilsOn_IndentsTheSelectedLines()
        {
            TurnNoteUtilsOn();
            var note = TypeThreeLines();

            // The caret goes after "o", so Shift+Down selects from inside "one" into "two",
            // touching two lines.
            User("key ctrl+Home Right");
            Select("Down");
            User("key Tab");
            Assert.Equal("\tone\n\ttwo\nthree", note.TextBox.Text);

            User("key Tab");
            // The selection still covers both lines, so a second Tab indents them again, and the
            // result is saved.
            Assert.Equal("\t\tone\n\t\ttwo\nthree", NoteService.LoadNotes().Single().Text);
        }

        [Fact]
        public void Tab_WithNoteUtilsOff_TypesOneTab()
        {
            var note = TypeThreeLines();

            User("key ctrl+Home Right");
            Select("Down");
            User("key Tab");

            // Where the tab goes is the text box's: in place of the selection on Windows, at its end under Mono
            Assert.Single(note.TextBox.Text, x => x == '\t');
            // The first line is not indented.
            Assert.StartsWith("o", note.TextBox.Text);
        }

        [Fact]
        public void Tab_IndentsOnlyTheLinesThatTheSelectionTouches()
        {
            TurnNoteUtilsOn();
            var note = TypeThreeLines();

            User("key ctrl+Home");
            Select("Down"); // "one\n": it ends where "two" begins
            User("key Tab");
            Assert.Equal("\tone\ntwo\nthree", note.TextBox.Text);

            User("key ctrl+End");
            Select("Left Left"); // in the last line, which has no line break
            User("key Tab");
            Assert.Equal("\tone\ntwo\n\tthree", note.TextBox.Text);
            // After indenting, the selection covers the whole line, tab included.
            Assert.Equal("\tthree", note.TextBox.SelectedText);
        }
    }
}
