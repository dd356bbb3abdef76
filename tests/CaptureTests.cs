using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Newtonsoft.Json;
using Xunit;

namespace OCR_Capture.Tests
{
    /// <summary>
    /// The jobs that go through the server stand-in: log in, the capture overlay, extract,
    /// translate, table, copy, hotkeys, session refresh, server errors and logout.
    /// </summary>
    public class CaptureTests
    {
        private static TokenInfo SavedTokens()
        {
            return new RsaCredentialManager().LoadTokenInfoFromFile();
        }

        private static void LogIn(login form, string password, string user = "demo")
        {
            Gui.Field<TextBox>(form, "userName").Text = user;
            Gui.Field<TextBox>(form, "password").Text = password;
            Gui.Click(form, "loginButtonNew");
        }

        private static void AssertButtonsBack(OCR_Capture toolbar)
        {
            Assert.True(Gui.Field<Button>(toolbar, "SelectArea").Visible);
            Assert.False(Gui.Field<Button>(toolbar, "Loading").Visible);
        }

        [Fact]
        public void Login_refuses_a_wrong_password_and_opens_the_toolbar_on_the_right_one()
        {
            using (new Server())
                Gui.Sta(() =>
                {
                    Gui.Reset();
                    var form = new login();
                    form.Show();
                    Gui.Pump();

                    Assert.Equal("Invalid user credentials", Gui.ClosingMessageBox(() => LogIn(form, "wrong")));
                    Assert.Equal("Invalid user credentials", Gui.ClosingMessageBox(() => LogIn(form, "", "nobody")));
                    Assert.True(form.Visible);
                    Assert.Null(SavedTokens());

                    LogIn(form, "demo123");
                    Assert.False(form.Visible);
                    Assert.True(Gui.Open<OCR_Capture>() != null);
                    Assert.Equal("copycat", SavedTokens().Realm);
                    Assert.NotEmpty(SavedTokens().RefreshToken);
                });
        }

        [Fact]
        public void Overlay_drag_puts_the_words_on_the_clipboard_and_click_or_escape_sends_nothing()
        {
            using (new Server())
                Gui.Sta(() =>
                {
                    Gui.Reset();
                    Gui.SignIn();
                    OCR_Capture toolbar = Gui.Toolbar();
                    Rectangle words = Gui.ShowWords("HELLO WORLD");

                    Gui.Click(toolbar, "SelectArea");
                    Assert.False(toolbar.Visible);
                    Gui.Mouse(Gui.Open<SelectedArea>(), "OnMouseDown", new Point(400, 300));
                    Gui.Mouse(Gui.Open<SelectedArea>(), "OnMouseUp", new Point(400, 300));
                    Gui.Pump();
                    Assert.Null(Gui.Open<SelectedArea>());
                    Assert.True(toolbar.Visible);

                    Gui.Click(toolbar, "SelectArea");
                    var escape = new object[] { new Message(), Keys.Escape };
                    typeof(SelectedArea).GetMethod("ProcessCmdKey", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Gui.Open<SelectedArea>(), escape);
                    Gui.Pump();
                    Assert.Null(Gui.Open<SelectedArea>());
                    Assert.True(toolbar.Visible);
                    Assert.False(Clipboard.ContainsText());
                    Assert.False(Gui.Field<Button>(toolbar, "Copy").Visible);

                    Gui.Click(toolbar, "SelectArea");
                    Gui.Drag(words);
                    Assert.True(toolbar.Visible);
                    Assert.Equal("HELLO WORLD", Clipboard.GetText());
                    Assert.True(Gui.Field<Button>(toolbar, "Copy").Visible);
                });
        }

        [Fact]
        public void Translate_puts_the_text_marked_with_the_saved_target_language()
        {
            using (new Server())
                Gui.Sta(() =>
                {
                    Gui.Reset(new Settings_Data { Enable_Translate = true, LanguageName = "French", LanguageCode = "fr" });
                    Gui.SignIn();
                    OCR_Capture toolbar = Gui.Toolbar();
                    Rectangle words = Gui.ShowWords("HELLO WORLD");

                    Gui.Click(toolbar, "SelectTransArea");
                    Gui.Drag(words);
                    Assert.Equal("[fr] HELLO WORLD", Clipboard.GetText());
                });
        }

        [Fact]
        public void Table_puts_cells_joined_by_tabs_and_rows_by_newlines()
        {
            using (new Server())
                Gui.Sta(() =>
                {
                    Gui.Reset(new Settings_Data { Enable_TableExtract = true });
                    Gui.SignIn();
                    OCR_Capture toolbar = Gui.Toolbar();
                    Rectangle table = Gui.ShowWords("Name              Price", "Apple              1.20");

                    Gui.Click(toolbar, "selectTableArea");
                    Gui.Drag(table);
                    Assert.Equal("Name\tPrice\nApple\t1.20", Clipboard.GetText());
                });
        }

        [Fact]
        public void Copy_puts_the_last_result_again_and_an_empty_result_clears_the_clipboard()
        {
            using (new Server())
                Gui.Sta(() =>
                {
                    Gui.Reset();
                    Gui.SignIn();
                    OCR_Capture toolbar = Gui.Toolbar();
                    Rectangle words = Gui.ShowWords("HELLO WORLD");

                    Gui.Extract(toolbar, words);
                    Clipboard.SetText("something else");
                    Gui.Click(toolbar, "Copy");
                    Assert.Equal("HELLO WORLD", Clipboard.GetText());

                    Gui.Extract(toolbar, new Rectangle(words.Right - 60, words.Bottom - 30, 50, 20));
                    Clipboard.SetText("something else");
                    Gui.Click(toolbar, "Copy");
                    Assert.False(Clipboard.ContainsText());
                });
        }

        [Fact]
        public void Hotkeys_open_the_overlay_for_copy_and_for_translate()
        {
            Gui.Sta(() =>
            {
                Gui.Reset(new Settings_Data { Enable_Translate = true });
                OCR_Capture toolbar = Gui.Toolbar();
                MethodInfo wndProc = typeof(Form).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic);
                foreach (int id in new[] { 1, 2 })
                {
                    wndProc.Invoke(toolbar, new object[] { Message.Create(toolbar.Handle, 0x0312, (System.IntPtr)id, System.IntPtr.Zero) });
                    Gui.Pump();
                    Assert.NotNull(Gui.Open<SelectedArea>());
                    Assert.False(toolbar.Visible);
                    Assert.Equal(id == 2, Gui.Field<bool>(toolbar, "transSelected"));
                    Gui.Open<SelectedArea>().Close();
                    Gui.Pump();
                }
            });
        }

        [Fact]
        public void An_expired_token_is_refreshed_and_a_second_401_or_a_refused_refresh_opens_login()
        {
            Gui.Sta(() =>
            {
                Gui.Reset();
                OCR_Capture toolbar = Gui.Toolbar();
                Rectangle words = Gui.ShowWords("HELLO WORLD");

                using (new Server("--token-lifetime 1"))
                {
                    Gui.SignIn();
                    string expired = SavedTokens().AccessToken;
                    System.Threading.Thread.Sleep(1500);
                    Gui.Extract(toolbar, words);
                    Assert.Equal("HELLO WORLD", Clipboard.GetText());
                    Assert.NotEqual(expired, SavedTokens().AccessToken);

                    new RsaCredentialManager().SaveTokenInfoAsFile(new TokenInfo { AccessToken = "x", RefreshToken = "y", Realm = "copycat" });
                    Clipboard.Clear();
                    Gui.Extract(toolbar, words);
                    Assert.False(toolbar.Visible);
                    Assert.False(Clipboard.ContainsText());
                    Gui.Open<login>().Close();
                }

                using (new Server("--token-lifetime 0"))
                {
                    Gui.Reset();
                    Gui.SignIn();
                    Gui.Extract(toolbar, words);
                    Assert.False(toolbar.Visible);
                    Assert.False(Clipboard.ContainsText());
                }

                using (new Server())
                {
                    LogIn(Gui.Open<login>(), "demo123");
                    Assert.True(toolbar.Visible);
                    AssertButtonsBack(toolbar);
                    Gui.Extract(toolbar, words);
                    Assert.Equal("HELLO WORLD", Clipboard.GetText());
                }
            });
        }

        [Fact]
        public void Quota_failure_and_no_server_each_show_their_message_and_bring_the_buttons_back()
        {
            Gui.Sta(() =>
            {
                Gui.Reset();
                OCR_Capture toolbar = Gui.Toolbar();
                Rectangle words = Gui.ShowWords("HELLO WORLD");

                using (new Server("--quota 1"))
                {
                    Gui.SignIn();
                    Gui.Extract(toolbar, words);
                    Assert.Equal("Request quota used up", Gui.ClosingMessageBox(() => Gui.Extract(toolbar, words)));
                    AssertButtonsBack(toolbar);
                }

                using (new Server(path: "/nonexistent"))
                {
                    Gui.SignIn();
                    Assert.Equal("Error: Extraction Error Contact Support", Gui.ClosingMessageBox(() => Gui.Extract(toolbar, words)));
                    AssertButtonsBack(toolbar);
                }

                Assert.Equal("Error: Check Your Internet Connections", Gui.ClosingMessageBox(() => Gui.Extract(toolbar, words)));
                AssertButtonsBack(toolbar);
            });
        }

        [Fact]
        public void Logout_ends_the_session_deletes_the_tokens_and_opens_login()
        {
            using (new Server())
                Gui.Sta(() =>
                {
                    Gui.Reset();
                    Gui.SignIn();
                    TokenInfo tokens = SavedTokens();
                    OCR_Capture toolbar = Gui.Toolbar();

                    Gui.Click(toolbar, "logout");
                    Assert.False(File.Exists(Gui.TokenFile));
                    Assert.False(toolbar.Visible);
                    login form = Gui.Open<login>();
                    Assert.NotNull(form);

                    new RsaCredentialManager().SaveTokenInfoAsFile(tokens);
                    Assert.False(new API_helper().ValidateToken());

                    form.Close();
                    Gui.Pump();
                    Assert.True(toolbar.IsDisposed);
                });
        }
    }
}
