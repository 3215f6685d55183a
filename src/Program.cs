using GooeyNotes.Models;
using GooeyNotes.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace GooeyNotes
{
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            OpenNotes();
            Application.Run();
        }

        /// <summary>
        /// Loads the configuration and the notes, and opens the notes that were open;
        /// when none was, all of them; when there are none, a new one.
        /// </summary>
        public static void OpenNotes()
        {
            _ = ConfigurationService.Configuration; // also takes the scheme colours from config.xml
            List<NoteModel> notes = NoteService.LoadNotes();
            if (notes.Count == 0)
            {
                notes.Add(new NoteModel());
            }
            if (!notes.Any(x => x.IsOpen))
            {
                notes.ForEach(x => x.IsOpen = true);
            }
            foreach (NoteModel note in notes.Where(x => x.IsOpen))
            {
                new NoteController(note, notes).Open();
            }
        }
    }
}
