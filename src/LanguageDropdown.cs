using System.Collections.Generic;

namespace OCR_Capture
{
    /// <summary>
    /// The languages the settings form offers, with the codes sent to the OCR service.
    /// </summary>
    public class LanguageDropdown
    {
        public class Language
        {
            public string Name { get; set; }
            public string Code { get; set; }
        }

        private static readonly List<Language> languages = new List<Language>
        {
            new Language { Name = "English", Code = "en" },
            new Language { Name = "Arabic", Code = "ar" },
            new Language { Name = "Chinese", Code = "zh" },
            new Language { Name = "French", Code = "fr" },
            new Language { Name = "German", Code = "de" },
            new Language { Name = "Hindi", Code = "hi" },
            new Language { Name = "Italian", Code = "it" },
            new Language { Name = "Japanese", Code = "ja" },
            new Language { Name = "Portuguese", Code = "pt" },
            new Language { Name = "Russian", Code = "ru" },
            new Language { Name = "Spanish", Code = "es" }
        };

        public List<Language> GetLanguages()
        {
            return languages;
        }

        // -1 when the name is not in the list.
        public int GetIndexByName(string name)
        {
            return languages.FindIndex(language => language.Name == name);
        }

        // null when the name is not in the list.
        public string GetLanguageCode(string name)
        {
            return languages.Find(language => language.Name == name)?.Code;
        }
    }
}
