using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace OCR_Capture.Tests
{
    /// <summary>
    /// Drives the program's forms as a user would, under Mono on an X display (with a window
    /// manager and a compositor, see tests/run.sh), against the server stand-in in stubs/.
    /// </summary>
    static class Gui
    {
        public static readonly string ConfigFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "CopyCat");
        public static readonly string TokenFile = Path.Combine(ConfigFolder, "tokenInfo.json");
        public static readonly string SettingsFile = Path.Combine(ConfigFolder, "settings.json");

        // Runs a test body on an STA thread of its own, as Main does, and closes what it left open.
        public static void Sta(Action body)
        {
            Exception failure = null;
            var thread = new Thread(() =>
            {
                try { body(); }
                catch (Exception e) { failure = e; }
                finally
                {
                    foreach (Form form in Application.OpenForms.Cast<Form>().ToList()) form.Dispose();
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            if (failure != null) throw new Exception(failure.Message, failure);
        }

        public static void Pump(int milliseconds = 300)
        {
            var watch = Stopwatch.StartNew();
            while (watch.ElapsedMilliseconds < milliseconds)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
        }

        public static void Click(object form, string button)
        {
            Field<Button>(form, button).PerformClick();
            Pump(100);
        }

        public static T Open<T>() where T : Form
        {
            return Application.OpenForms.OfType<T>().FirstOrDefault(form => form.Visible);
        }

        // A fresh start of the program: no tokens, the given settings, an empty clipboard, and the
        // toolbar's retry counter as a new process has it.
        public static void Reset(Settings_Data settings = null)
        {
            typeof(OCR_Capture).GetField("extractTextAttempts", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, 0);
            if (Directory.Exists(ConfigFolder)) Directory.Delete(ConfigFolder, true);
            new App_Settings().SaveSettingsDataAsFile(settings ?? new Settings_Data());
            Clipboard.Clear();
        }

        public static void SignIn(string user = "demo", string password = "demo123")
        {
            TokenInfo tokenInfo = new API_helper().Send_login_request(user, password, out string error);
            Assert.True(tokenInfo != null, error);
            new RsaCredentialManager().SaveTokenInfoAsFile(tokenInfo);
        }

        // The toolbar as Main opens it for a signed-in user.
        public static OCR_Capture Toolbar()
        {
            var toolbar = new OCR_Capture(new Bitmap(1, 1));
            toolbar.Show();
            Pump();
            return toolbar;
        }

        // What SelectedArea does with a dragged area: hand it to the toolbar and extract it.
        public static void Extract(OCR_Capture toolbar, Rectangle area)
        {
            var bitmap = new Bitmap(area.Width, area.Height);
            using (Graphics g = Graphics.FromImage(bitmap)) g.CopyFromScreen(area.Location, Point.Empty, area.Size);
            toolbar.bmp = bitmap;
            toolbar.boolSelectionStatus = true;
            toolbar.extract_text();
        }

        // A borderless white window showing the lines in a large font; returns the text's area on
        // the screen.
        public static Rectangle ShowWords(params string[] lines)
        {
            var window = new Form
            {
                FormBorderStyle = FormBorderStyle.None,
                StartPosition = FormStartPosition.Manual,
                Location = new Point(300, 250),
                Size = new Size(700, 90 + 60 * lines.Length),
                BackColor = Color.White,
                ShowInTaskbar = false
            };
            window.Controls.Add(new Label
            {
                Text = string.Join("\n", lines),
                Font = new Font(FontFamily.GenericSansSerif, 28f),
                ForeColor = Color.Black,
                Location = new Point(20, 20),
                AutoSize = true
            });
            window.Show();
            Pump(800);
            return window.RectangleToScreen(window.ClientRectangle);
        }

        // The user's drag over the open overlay, from one corner of the area to the other.
        public static void Drag(Rectangle area)
        {
            SelectedArea overlay = Open<SelectedArea>();
            Assert.NotNull(overlay);
            Point start = overlay.PointToClient(area.Location);
            Point end = overlay.PointToClient(new Point(area.Right, area.Bottom));
            Mouse(overlay, "OnMouseDown", start);
            Mouse(overlay, "OnMouseMove", new Point((start.X + end.X) / 2, (start.Y + end.Y) / 2));
            Mouse(overlay, "OnMouseMove", end);
            Pump(100);
            Mouse(overlay, "OnMouseUp", end);
            Pump(100);
        }

        public static void Mouse(Form form, string handler, Point point)
        {
            typeof(Control).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(form, new object[] { new MouseEventArgs(MouseButtons.Left, 1, point.X, point.Y, 0) });
        }

        // Runs an action that ends in a message box, closes the box and returns its text.
        public static string ClosingMessageBox(Action action)
        {
            string text = null;
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm");
                if (box == null) return;
                timer.Stop();
                text = (string)box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(box);
                box.Close();
            };
            timer.Start();
            action();
            timer.Stop();
            return text;
        }
    }

    /// <summary>
    /// The server stand-in (stubs/server.py) on the port that App.config names, started with the
    /// arguments a test needs and stopped at its end.
    /// </summary>
    sealed class Server : IDisposable
    {
        public const int Port = 8765;
        private readonly Process process;

        public Server(string arguments = "", string path = null)
        {
            string root = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "stubs", "server.py"))) root = Path.GetDirectoryName(root);
            var start = new ProcessStartInfo("/usr/bin/python3", $"\"{Path.Combine(root, "stubs", "server.py")}\" {Port} {arguments}")
            {
                UseShellExecute = false,
                RedirectStandardError = true
            };
            if (path != null) start.EnvironmentVariables["PATH"] = path;
            process = Process.Start(start);
            process.ErrorDataReceived += (s, e) => { };
            process.BeginErrorReadLine();
            for (int i = 0; i < 100 && !process.HasExited; i++)
            {
                try { new TcpClient("127.0.0.1", Port).Close(); Thread.Sleep(100); }
                catch (SocketException) { Thread.Sleep(100); continue; }
                if (!process.HasExited) return;
            }
            throw new Exception($"the server stand-in did not start on port {Port}");
        }

        public void Dispose()
        {
            process.Kill();
            process.WaitForExit();
        }
    }
}
