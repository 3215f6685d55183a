using GooeyNotes.Services;
using GooeyNotes.Views;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GooeyNotes.Tests
{
    /// <summary>
    /// Each test starts with no notes and no configuration in ApplicationData (a fresh
    /// XDG_CONFIG_HOME under Mono), acts as a user with xdotool on the display, and
    /// closes the notes that it opened.
    /// </summary>
    public abstract class NoteTestBase : IDisposable
    {
        protected static readonly string AppData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
        protected static readonly string NotesPath = Path.Combine(ConfigurationService.AppDataPath, "notes.xml");
        protected static readonly string ConfigPath = Path.Combine(ConfigurationService.AppDataPath, "config.xml");
        /// <summary>
        /// Taken once, before any test runs, so that each test can undo a change to the note
        /// colours.
        /// </summary>
        private static readonly Color[] _defaultNoteColors = ColorSchemeService.NoteColors.ToArray();

        protected NoteTestBase()
        {
            // Never the user's own notes: the test command sets XDG_CONFIG_HOME to a fresh folder
            Assert.False(string.IsNullOrEmpty(Environment.GetEnvironmentVariable("XDG_CONFIG_HOME")), "XDG_CONFIG_HOME is not set");
            // Deleting and then creating the folder leaves it empty, so no notes or config from an
            // earlier test carry over.
            if (Directory.Exists(ConfigurationService.AppDataPath))
            {
                Directory.Delete(ConfigurationService.AppDataPath, true);
            }
            Directory.CreateDirectory(ConfigurationService.AppDataPath);
            // Restores the colours that StyleTests changes in memory.
            ColorSchemeService.NoteColors.Clear();
            ColorSchemeService.NoteColors.AddRange(_defaultNoteColors);
        }

        public void Dispose()
        {
            // Closes the notes a test left open, so the next test's Notes starts empty.
            Notes.ForEach(x => x.Dispose());
        }

        /// <summary>
        /// Read afresh on each use, so it shows the notes opened or closed since the last read.
        /// </summary>
        protected static List<NoteForm> Notes => Application.OpenForms.OfType<NoteForm>().ToList();

        /// <summary>
        /// Starts the program anew, as Program.Main does, but for its message loop.
        /// </summary>
        protected static List<NoteForm> Start()
        {
            Notes.ForEach(x => x.Dispose());
            // Clears the cached configuration so that config.xml is read again, as a new process
            // would. Without this, a config a test writes before Start would go unseen. The field
            // name must match ConfigurationService.
            typeof(ConfigurationService).GetField("_configuration", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            Program.OpenNotes();
            // Lets the new notes show and lay out before a test reads their bounds or points the
            // mouse at them.
            User("sleep 0.1");
            return Notes;
        }

        protected static void WriteXml<T>(string path, T value)
        {
            using (var writer = new StreamWriter(path))
            {
                new XmlSerializer(typeof(T)).Serialize(writer, value);
            }
        }

        /// <summary>
        /// Runs xdotool with the arguments, then lets the notes handle what it did.
        /// </summary>
        protected static void User(string xdotool)
        {
            Process process = Process.Start("xdotool", xdotool);
            // No message loop runs here, so the events are pumped by hand while xdotool works.
            // There are at least 30 rounds of 10 ms, so the notes also handle what came just
            // before the exit.
            for (int i = 0; i < 30 || !process.HasExited; i++)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        /// <summary>
        /// xdotool's words for a move of the mouse to the control, offset from its centre.
        /// </summary>
        protected static string MouseTo(Control control, int dx = 0, int dy = 0)
        {
            // xdotool takes screen coordinates, so the point is moved from the control's client
            // area to the screen.
            Point p = control.PointToScreen(new Point(control.Width / 2 + dx, control.Height / 2 + dy));
            return $"mousemove {p.X} {p.Y}";
        }

        protected static T Find<T>(Control parent) where T : Control
        {
            // Searches only children and grandchildren. First throws when there is no match.
            return parent.Controls.OfType<T>().Concat(parent.Controls.Cast<Control>().SelectMany(x => x.Controls.OfType<T>())).First();
        }
    }
}
