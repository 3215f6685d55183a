/*
 * XML shape of the configuration file: named on/off feature flags plus the note and text color
 * lists saved from the palettes.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace GooeyNotes.Models
{
    public class FeatureFlag
    {
        [XmlAttribute] public string Name { get; set; }
        [XmlAttribute] public bool Enabled { get; set; }
    }

    [XmlRoot("Configuration")]
    public class ConfigurationModel
    {
        /// <summary>
        /// Lists start empty, so an absent element leaves an empty list rather than null.
        /// </summary>
        [XmlArray]
        public List<FeatureFlag> FeatureFlags = new List<FeatureFlag>();

        [XmlArray]
        public List<ColorModel> NoteColors = new List<ColorModel>();

        [XmlArray]
        public List<ColorModel> TextColors = new List<ColorModel>();
    }
}
