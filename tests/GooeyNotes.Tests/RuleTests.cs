/*
 * Checks the perceived-brightness test and the drag bar colour derived from a note's background.
 */
using GooeyNotes.Models;
using System.Drawing;
using Xunit;

namespace GooeyNotes.Tests
{
    public class RuleTests
    {
        [Fact]
        public void ColorScheme_DrawsTheBarDarkerOnALightNoteAndLighterOnADarkOne()
        {
            Assert.True(Color.Black.IsDark());
            Assert.True(Color.Blue.IsDark());
            Assert.False(Color.FromArgb(0xff, 0xff, 0x80).IsDark());

            var light = new ColorSchemeModel(Color.FromArgb(0xff, 0xff, 0x80), Color.Black);
            var dark = new ColorSchemeModel(Color.FromArgb(0x20, 0x20, 0x60), Color.White);

            // Each channel moves by 0x1f: ff − 1f = e0 and 80 − 1f = 61 on the light note, and 20
            // + 1f = 3f and 60 + 1f = 7f on the dark one.
            Assert.Equal(Color.FromArgb(0xe0, 0xe0, 0x61), light.DragBar);
            Assert.Equal(Color.FromArgb(0x3f, 0x3f, 0x7f), dark.DragBar);
        }
    }
}
