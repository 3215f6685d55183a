/*
 * Lazily loads the app configuration from config.xml under the user's application data folder,
 * first moving files from older locations into that folder. A missing file or a failed read yields
 * an empty configuration. In both cases default feature flags are added for any names that are
 * absent. Loading copies saved color lists into ColorSchemeService, and saving copies them back
 * out before writing. The state lives in one static field, so every caller shares the same
 * configuration object.
 */
using GooeyNotes.Models;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;

namespace GooeyNotes.Services
{
    /// <summary>
    /// Flag names; lookups compare them case-insensitively.
    /// </summary>
    public static class FeatureFlagName
    {
        public static readonly string USE_NOTE_UTILS = "UseNoteUtils";
    }

    public class ConfigurationService
    {
        /// <summary>
        /// Folder that holds both config.xml and notes.xml; MoveOldConfigurationFiles creates it.
        /// </summary>
        public static readonly string AppDataPath
            = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Gooey Notes");
        public static readonly string NoteCollectionFileName = "notes.xml";

        /// <summary>
        /// Old files sat directly in the application data folder rather than in a subfolder.
        /// </summary>
        private static readonly string _oldConfigurationPath
            = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Curly Notes Config.xml");
        private static readonly string _oldNoteCollectionFilePath
            = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Curly Notes.xml");
        private static readonly string _configFileName = "config.xml";

        //readonly
        public static ConfigurationModel Configuration
        {
            get
            {
                // The first access triggers the move, the load and the color copy. Later accesses
                // reuse the same object, even one built after a failed read.
                if (_configuration == null) //Lazy load
                {
                    _configuration = LoadConfiguration();
                }
                return _configuration;
            }
        }
        private static ConfigurationModel _configuration;

        #region Load

        private static ConfigurationModel LoadConfiguration()
        {
            MoveOldConfigurationFiles();
            XmlSerializer serializer = new XmlSerializer(typeof(ConfigurationModel));
            FileInfo configFile = new FileInfo(Path.Combine(AppDataPath, _configFileName));
            ConfigurationModel configuration = null;
            if (configFile.Exists)
            {
                var reader = new StreamReader(configFile.FullName);
                try
                {
                    configuration = (ConfigurationModel)serializer.Deserialize(reader);
                    // Runs only after deserialization succeeds, so a malformed file leaves the
                    // built-in palettes in place.
                    LoadColorSchemes(configuration);
                }
                catch (Exception) { }
                finally { reader.Close(); }
            }

            // Null here means the file was missing or deserialization threw.
            if (configuration == null)
            {
                configuration = new ConfigurationModel();
            }
            // Also runs on loaded configurations, so a file lacking a flag gains it with its
            // default value.
            ApplyDefaultConfiguration(configuration);
            return configuration;
        }

        //When the app is updated, move files from the old locations to the new
        public static void MoveOldConfigurationFiles()
        {
            // Creates the folder before any move and before SaveConfiguration writes into it,
            // since saving reads Configuration first.
            Directory.CreateDirectory(AppDataPath);
            if (File.Exists(_oldConfigurationPath))
            {
                // Directory.Move accepts a file path here. It throws if the target already exists,
                // and that exception leaves the Configuration getter, because it runs outside the
                // try.
                Directory.Move(_oldConfigurationPath, Path.Combine(AppDataPath, _configFileName));
            }
            if (File.Exists(_oldNoteCollectionFilePath))
            {
                Directory.Move(_oldNoteCollectionFilePath, Path.Combine(AppDataPath, NoteCollectionFileName));
            }
        }

        /// <summary>
        /// Matching ignores case, the first match wins among duplicates, and an unknown name
        /// reports false.
        /// </summary>
        public static bool IsFeatureEnabled(string name)
        {
            var flag = Configuration.FeatureFlags
                            .Where(x => string.Compare(x.Name, name, true) == 0)
                            .FirstOrDefault();
            return flag != null && flag.Enabled;
        }

        #endregion

        #region Save

        public static void SaveConfiguration()
        {
            // Reading the property loads from disk first if nothing has been loaded yet.
            ConfigurationModel configuration = Configuration;
            // Refreshes the color lists from ColorSchemeService, so the file records the current
            // palettes.
            SaveColorSchemes(configuration);
            XmlSerializer serializer = new XmlSerializer(typeof(ConfigurationModel));
            // Overwrites config.xml in place.
            TextWriter writer = new StreamWriter(Path.Combine(AppDataPath, _configFileName));
            serializer.Serialize(writer, configuration);
            writer.Close();
        }

        /// <summary>
        /// If a value isn't set, set it to the default value.
        /// </summary>
        /// <param name="configuration"></param>
        private static void ApplyDefaultConfiguration(ConfigurationModel configuration)
        {
            List<FeatureFlag> featureFlagDefaults = new List<FeatureFlag>
            {
                new FeatureFlag { Name = FeatureFlagName.USE_NOTE_UTILS, Enabled = false }
            };
            foreach (FeatureFlag featureFlagDefault in featureFlagDefaults)
            {
                // Because the comparison ignores case, a saved "usenoteutils" counts as present
                // and keeps its value.
                if (!configuration.FeatureFlags
                            .Where(x => string.Compare(x.Name, featureFlagDefault.Name, true) == 0)
                            .Any())
                {
                    //User setting not found, use default
                    configuration.FeatureFlags.Add(featureFlagDefault);
                }
            }
        }

        private static void SaveColorSchemes(ConfigurationModel configuration)
        {
            // Clearing first matters because the lists still hold the loaded values; without it
            // each save would append duplicates.
            configuration.NoteColors.Clear();
            configuration.NoteColors.AddRange(ColorSchemeService.NoteColors.Select(x => ColorModel.FromColor(x)));

            configuration.TextColors.Clear();
            configuration.TextColors.AddRange(ColorSchemeService.TextColors.Select(x => ColorModel.FromColor(x)));
        }

        private static void LoadColorSchemes(ConfigurationModel configuration)
        {
            // An empty saved list keeps the built-in colors instead of leaving none.
            if (configuration.NoteColors.Any())
            {
                // The palette lists are get-only, so their contents are replaced in place.
                ColorSchemeService.NoteColors.Clear();
                ColorSchemeService.NoteColors.AddRange(configuration.NoteColors.Select(x => x.ToColor()));
            }

            if (configuration.TextColors.Any())
            {
                ColorSchemeService.TextColors.Clear();
                ColorSchemeService.TextColors.AddRange(configuration.TextColors.Select(x => x.ToColor()));
            }
        }

        #endregion
    }
}
