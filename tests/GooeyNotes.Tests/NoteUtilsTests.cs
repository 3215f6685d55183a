using GooeyNotes.Models;
using GooeyNotes.Services;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace GooeyNotes.Tests
{
    public class NoteUtilsTests : NoteTestBase
    {
        // Types three lines, selects from the middle of the first to the middle of the second, presses Tab
        private static string TypeSelectAndTab()
        {
            var note = Start().Single();
            User($"{MouseTo(note.TextBox)} click 1 type one");
            User("key Return type two");
            User("key Return type three");
            User("key ctrl+Home Right keydown shift sleep 0.1 key Down sleep 0.1 keyup shift key Tab");
            return note.TextBox.Text;
        }

        [Fact]
        public void Tab_WithNoteUtilsOn_IndentsTheSelectedLines()
        {
            WriteXml(ConfigPath, new ConfigurationModel { FeatureFlags = new List<FeatureFlag> { new FeatureFlag { Name = "UseNoteUtils", Enabled = true } } });

            Assert.Equal("\tone\n\ttwo\nthree", TypeSelectAndTab());

            User("key Tab");
            Assert.Equal("\t\tone\n\t\ttwo\nthree", NoteService.LoadNotes().Single().Text);
        }

        [Fact]
        public void Tab_WithNoteUtilsOff_TypesOneTab()
        {
            string text = TypeSelectAndTab();

            // Where the tab goes is the text box's: in place of the selection on Windows, at its end under Mono
            Assert.Single(text.Where(x => x == '\t'));
            Assert.StartsWith("o", text);
        }
    }
}
