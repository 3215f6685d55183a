/*
 * Drives the note's Style dialog and the dialogs it opens, checking that each change shows on the
 * note at once, is saved, and comes back after a restart. ShowStyle queues the test's actions on a
 * WinForms timer that keeps ticking while the dialogs are up. It runs each action once the last
 * open form's title matches that action's title.
 */
using GooeyNotes.Models;
using GooeyNotes.Services;
using GooeyNotes.Views;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using Xunit;

namespace GooeyNotes.Tests
{
    public class StyleTests : NoteTestBase
    {
        /// <summary>
        /// Opens "Style…" from the note's menu, and runs each step, on a timer, once the dialog of
        /// its title is the last form open; returns when the style dialog closes.
        /// </summary>
        private static void ShowStyle(NoteForm note, params (string title, Action<Form> act)[] steps)
        {
            // Steps run strictly in the given order; each waits at the head of the queue until its
            // dialog shows.
            var queue = new Queue<(string title, Action<Form> act)>(steps);
            int ticks = 0;
            var timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                // The most recently opened form is taken as the dialog currently in front.
                Form dialog = Application.OpenForms.Cast<Form>().Last();
                if (queue.Count > 0 && dialog.Text == queue.Peek().title)
                {
                    queue.Dequeue().act(dialog);
                }
                else if (++ticks > 50 && !(dialog is NoteForm))
                {
                    // This happens only after 50 ticks (about 10 s at 200 ms), and never to a note
                    // form, so a missing step cannot hang the test.
                    dialog.Close(); // a step that never came: the asserts tell
                }
            };
            timer.Start();
            // Right click, then a move 22 pixels lower than the Duplicate test's menu move, onto
            // the item that opens the style dialog.
            User($"{MouseTo(note.TextBox)} click 3 sleep 0.3 mousemove_relative 20 32 click 1");
            timer.Stop();
        }

        private static void ClickAt(Form dialog, int x, int y)
        {
            Point p = dialog.PointToScreen(new Point(x, y));
            // Waited for, so the click is sent before the step ends and the next tick inspects the
            // forms.
            Process.Start("xdotool", $"mousemove {p.X} {p.Y} click 1").WaitForExit();
        }

        private static void Click(Form dialog, string name)
        {
            // The name must belong to a direct child, since the string indexer looks only one
            // level down.
            Process.Start("xdotool", $"{MouseTo(dialog.Controls[name])} click 1").WaitForExit();
        }

        [Fact]
        public void Style_SchemeFontAndOpacityApplyAtOnceAndAreKept()
        {
            var note = Start().Single();
            Color shown = Color.Empty;

            // The second step records the note colour just after scheme button 3 was clicked, then
            // sets the opacity trackbar to 50, which the asserts expect to give 0.5.
            ShowStyle(note,
                ("Style", style => Click(style, "colorSchemeRadioButton3")),
                ("Style", style => { shown = note.BackColor; ((TrackBar)style.Controls["opacityTrackBar"]).Value = 50; }),
                ("Style", style => Click(style, "fontButton")),
                ("Font", dialog => { ClickAt(dialog, 179, 71); ClickAt(dialog, 387, 37); }),
                ("Style", style => style.Close()));

            Assert.Equal(Color.FromArgb(0x80, 0xff, 0x80), shown);
            Assert.True(note.TextFont.Bold);
            Assert.Equal(0.5, note.Opacity, 2);
            var saved = NoteService.LoadNotes().Single();
            // Radio button 3 is saved as scheme index 2.
            Assert.Equal(2, saved.ColorScheme);
            Assert.Equal(FontStyle.Bold, saved.FontInfo.Style);
            Assert.Equal(0.5, saved.Opacity);

            note = Start().Single();
            Assert.Equal(shown, note.BackColor);
            Assert.True(note.TextFont.Bold);
            Assert.Equal(0.5, note.Opacity, 2);
        }

        [Fact]
        public void Style_ANoteColourIsShownAndKeptInConfigXml()
        {
            var note = Start().Single();
            Color yellow = ColorSchemeService.NoteColors[0];
            Color button = Color.Empty, shown = Color.Empty;

            ShowStyle(note,
                ("Style", style => Click(style, "noteColorButton1")),
                ("Color", dialog => { ClickAt(dialog, 40, 78); ClickAt(dialog, 38, 282); }),
                ("Style", style => { button = style.Controls["noteColorButton1"].BackColor; shown = note.BackColor; style.Close(); }));

            // Index 0 is the entry that noteColorButton1 edited.
            Color picked = ColorSchemeService.NoteColors[0];
            Assert.NotEqual(yellow, picked);
            Assert.Equal(picked, button);
            Assert.Equal(picked, shown);
            ConfigurationModel config;
            using (var reader = new StreamReader(ConfigPath))
            {
                config = (ConfigurationModel)new XmlSerializer(typeof(ConfigurationModel)).Deserialize(reader);
            }
            Assert.Equal(6, config.NoteColors.Count);
            Assert.Equal(6, config.TextColors.Count);

            // The colour is put back in memory so that, after Start clears the cached
            // configuration, the restarted note's colour can only come from config.xml.
            ColorSchemeService.NoteColors[0] = yellow;
            Assert.Equal(picked, Start().Single().BackColor);
        }
    }
}
