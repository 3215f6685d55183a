/*
 * Keeps every note as one XML-serialized List<NoteModel> in the application data folder. LoadNotes
 * first runs ConfigurationService.MoveOldConfigurationFiles and gives an empty list when no file
 * exists. SaveNotes rewrites the whole file from the list it is given.
 */
using GooeyNotes.Models;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace GooeyNotes.Services
{
    public class NoteService
    {
        /// <summary>
        /// Worked out once, when the class is first used.
        /// </summary>
        private static readonly string _noteCollectionFilePath
            = Path.Combine(ConfigurationService.AppDataPath, ConfigurationService.NoteCollectionFileName);

        public static List<NoteModel> LoadNotes()
        {
            ConfigurationService.MoveOldConfigurationFiles();
            if (!File.Exists(_noteCollectionFilePath))
            {
                return new List<NoteModel>();
            }
            XmlSerializer serializer = new XmlSerializer(typeof(List<NoteModel>));
            using (var reader = new StreamReader(_noteCollectionFilePath))
            {
                return (List<NoteModel>)serializer.Deserialize(reader);
            }
        }

        public static void SaveNotes(List<NoteModel> notes)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(List<NoteModel>));
            // StreamWriter overwrites any existing file, so the saved list replaces the old one
            // completely.
            using (TextWriter writer = new StreamWriter(_noteCollectionFilePath))
            {
                serializer.Serialize(writer, notes);
            }
        }
    }
}
