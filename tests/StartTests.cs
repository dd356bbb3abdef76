/*
 * Starts the program through Program.Main and checks which form it opens first, with and without a
 * saved token, and which toolbar buttons show when translation is on. A separate test round-trips
 * an encrypted token through the credential store. RunMain runs Main on an STA thread of its own,
 * waits for the login or toolbar form, reads that form on Main's thread and closes it so that Main
 * returns.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace OCR_Capture.Tests
{
    public class StartTests
    {
        // Runs Program.Main until its first form shows, reads that form on its own thread, closes it.
        private static T RunMain<T>(Func<Form, T> inspect)
        {
            Exception failure = null;
            var main = new Thread(() =>
            {
                try { typeof(Program).GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null); }
                catch (Exception e) { failure = e; }
            });
            main.SetApartmentState(ApartmentState.STA);
            main.Start();
            Form form = null;
            // Polls every 50 ms, at most 200 times (about 10 seconds), for the first login or
            // toolbar form.
            for (int i = 0; i < 200 && form == null; i++)
            {
                Thread.Sleep(50);
                form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f is login || f is OCR_Capture);
            }
            // If Main threw before any form showed, its exception becomes the assertion message.
            Assert.True(form != null, failure?.ToString());
            Thread.Sleep(500);
            // The form belongs to Main's thread, so it is read and closed through Invoke.
            T seen = (T)form.Invoke(new Func<T>(() => inspect(form)));
            form.Invoke(new Action(form.Close));
            Assert.True(main.Join(10000));
            return seen;
        }

        [Fact]
        public void Start_opens_login_without_token_and_toolbar_with_the_enabled_buttons()
        {
            // Reset deletes the token file and turns translation on, so Main must open login.
            Gui.Sta(() => Gui.Reset(new Settings_Data { Enable_Translate = true }));
            Assert.Equal("login", RunMain(form => form.GetType().Name));

            // Once a token file exists, Main opens the toolbar, and only the select and translate
            // buttons show.
            new RsaCredentialManager().SaveTokenInfoAsFile(new TokenInfo { AccessToken = "a", RefreshToken = "r", Realm = "copycat" });
            string shown = RunMain(form => form.GetType().Name + ":" + string.Join(",",
                new[] { "SelectArea", "SelectTransArea", "selectTableArea", "Copy", "Loading" }
                    .Where(button => Gui.Field<Button>(form, button).Visible)));
            Assert.Equal("OCR_Capture:SelectArea,SelectTransArea", shown);
        }

        [Fact]
        public void Credential_store_saves_reads_replaces_and_deletes_an_encrypted_token()
        {
            var manager = new RsaCredentialManager();
            manager.SaveEncryptedTokenToCredentialManager("CopyCatTest", "token-1");
            Assert.NotEqual("token-1", manager.RetrieveFromWindowsCredentialManager("CopyCatTest"));
            Assert.Equal("token-1", manager.RetrieveAndDecryptTokenFromCredentialManager("CopyCatTest"));

            manager.ModifyEncryptedTokenInCredentialManager("CopyCatTest", "token-2");
            Assert.Equal("token-2", manager.RetrieveAndDecryptTokenFromCredentialManager("CopyCatTest"));

            // A 300-character token, read back by a new manager instance, checks that longer
            // values round-trip too.
            string signedToken = new string('t', 300);
            manager.ModifyEncryptedTokenInCredentialManager("CopyCatTest", signedToken);
            Assert.Equal(signedToken, new RsaCredentialManager().RetrieveAndDecryptTokenFromCredentialManager("CopyCatTest"));

            // After deletion both reads give an empty string.
            manager.DeleteCredentialFromCredentialManager("CopyCatTest");
            Assert.Equal("", manager.RetrieveFromWindowsCredentialManager("CopyCatTest"));
            Assert.Equal("", manager.RetrieveAndDecryptTokenFromCredentialManager("CopyCatTest"));
        }
    }
}
