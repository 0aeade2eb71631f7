using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Battle_Royale
{
    /// <summary>
    /// The game's strings from Resources/Localization: a header line "key" and the languages, then a key and
    /// its texts a line, separated by tabs. The first language is current at the start.
    /// </summary>
    public class Localization
    {
        private readonly string[] languages;
        private readonly Dictionary<string, string[]> strings;
        private string language;

        public event Action OnLanguageChanged;

        public Localization()
        {
            var lines = Resources.Load<TextAsset>("Localization").text.Split('\n', StringSplitOptions.RemoveEmptyEntries);
            languages = lines[0].Split('\t');
            strings = lines.Skip(1).Select(line => line.Split('\t')).ToDictionary(cells => cells[0]);
            language = languages[1];
        }

        public string Language
        {
            get { return language; }
            set
            {
                language = value;
                OnLanguageChanged?.Invoke();
            }
        }

        public string Get(string key)
        {
            return strings[key][Array.IndexOf(languages, language)];
        }
    }
}
