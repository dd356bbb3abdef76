/*
 * Opens the settings form from a freshly reset toolbar, edits it through its private controls and
 * checks both ways out. Saving writes translation on, a French target and an auto source to the
 * settings file, and makes the toolbar show its translate button. Cancelling after a further edit
 * leaves the file and the toolbar as they were.
 */
using System.IO;
using System.Windows.Forms;
using CustomControls.RJControls;
using Xunit;

namespace OCR_Capture.Tests
{
    public class SettingsFormTests
    {
        [Fact]
        public void Settings_form_saves_or_drops_its_edits_and_the_toolbar_follows()
        {
            // Reset and every form step run inside Gui.Sta, because the forms and the clipboard
            // need an STA thread.
            Gui.Sta(() =>
            {
                Gui.Reset();
                OCR_Capture toolbar = Gui.Toolbar();
                Gui.Click(toolbar, "settings");
                setting_form form = Gui.Open<setting_form>();
                var translate = Gui.Field<CheckBox>(form, "EnableTranslate");
                var target = Gui.Field<RJComboBox>(form, "TranslangM");
                var source = Gui.Field<RJComboBox>(form, "SourceLangM");

                // Translation off disables the target list; a stored "auto" selects Auto Detect.
                Assert.False(target.Enabled);
                Assert.Equal("Auto Detect", source.SelectedItem);

                translate.Checked = true;
                Assert.True(target.Enabled);
                target.SelectedIndex = new LanguageDropdown().GetIndexByName("French");
                // Picking German and then index 0 checks that going back to Auto Detect saves
                // "auto" rather than the last language picked; the +1 is there because index 0 of
                // the source list holds Auto Detect.
                source.SelectedIndex = new LanguageDropdown().GetIndexByName("German") + 1;
                source.SelectedIndex = 0;
                Gui.Click(form, "SaveSetting");

                Settings_Data saved = new App_Settings().LoadSettingsDataFile();
                Assert.True(saved.Enable_Translate);
                Assert.Equal("fr", saved.LanguageCode);
                Assert.Equal("auto", saved.SourceLanguageCode);
                Assert.True(Gui.Field<Button>(toolbar, "SelectTransArea").Visible);
                Assert.True(Gui.Field<Button>(toolbar, "settings").Enabled);

                // The saved text is kept so that the cancel below can be checked byte for byte.
                string file = File.ReadAllText(Gui.SettingsFile);
                Gui.Click(toolbar, "settings");
                form = Gui.Open<setting_form>();
                Assert.True(Gui.Field<CheckBox>(form, "EnableTranslate").Checked);
                Assert.Equal("French", Gui.Field<RJComboBox>(form, "TranslangM").SelectedItem);
                // Table extraction is ticked and then cancelled, so the toolbar's table button
                // must stay hidden.
                Gui.Field<CheckBox>(form, "enable_tableExtract").Checked = true;
                Gui.Click(form, "CancelSetting");

                Assert.Equal(file, File.ReadAllText(Gui.SettingsFile));
                Assert.False(Gui.Field<Button>(toolbar, "selectTableArea").Visible);
            });
        }
    }
}
