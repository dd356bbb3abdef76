using Newtonsoft.Json;
using System;
using System.IO;

namespace OCR_Capture
{
    /// <summary>
    /// Keeps the user's settings as JSON in CopyCat\settings.json, beside tokenInfo.json.
    /// </summary>
    public class App_Settings
    {
        private readonly string filePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "CopyCat", "settings.json");

        public Settings_Data LoadSettingsDataFile()
        {
            // A missing file gives the defaults of Settings_Data.
            if (!File.Exists(filePath))
            {
                return new Settings_Data();
            }
            return JsonConvert.DeserializeObject<Settings_Data>(File.ReadAllText(filePath)) ?? new Settings_Data();
        }

        public void SaveSettingsDataAsFile(Settings_Data settings_Data)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(filePath));
            File.WriteAllText(filePath, JsonConvert.SerializeObject(settings_Data));
        }
    }

    /// <summary>
    /// Shape of settings.json; a new one holds the defaults: translation and table extraction off,
    /// the source language detected and English as the target.
    /// </summary>
    public class Settings_Data
    {
        public bool Enable_Translate { get; set; } = false;
        public bool Enable_TableExtract { get; set; } = false;
        public string LanguageName { get; set; } = "English";
        public string LanguageCode { get; set; } = "en";
        public string SourceLanguageName { get; set; } = "Auto Detect";
        public string SourceLanguageCode { get; set; } = "auto";
    }
}
