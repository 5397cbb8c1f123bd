using CefSharp.WinForms;
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using WebApp;
using Xunit;

namespace ppw.Tests
{
    // Needs a display with a window manager and HOME set to a fresh folder: see the README.
    public class JobTests
    {
        /// <summary>
        /// Must match the port given to the server below, because expected addresses are built from
        /// this string.
        /// </summary>
        const string Site = "http://127.0.0.1:8931/";
        static readonly string Downloads = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "Downloads");
        /// <summary>
        /// The tests expect ppw to read its saved login from this file, which the static
        /// constructor writes.
        /// </summary>
        static readonly string SettingsFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Sample Vendor", "ppw.xml");
        /// <summary>
        /// The name the update is expected to be saved under, whatever the link's file name; the
        /// installer served from Files writes NAME.exe.log beside itself.
        /// </summary>
        static readonly string Installer = Path.Combine(Downloads, "SetupGartaLin.exe");
        /// <summary>
        /// The default offered version, 000101, is lower than 230331, which the report test treats
        /// as the app's own version, so no update starts. Files is the test output folder, from
        /// which Installer.exe and the test data are served.
        /// </summary>
        static readonly Server server = new Server(8931) { Number = "000101", Files = AppDomain.CurrentDomain.BaseDirectory };

        static JobTests()
        {
            // HOME is expected to be a fresh folder, so Downloads and the settings folder may not
            // exist yet.
            Directory.CreateDirectory(Downloads);
            Directory.CreateDirectory(Path.GetDirectoryName(SettingsFile));
            // These values reappear in the expected addresses; for example, anna, C0 and orders
            // give login?CMP=C0&USER=anna&PL=P0&LANG=EN&START=orders.
            File.WriteAllText(SettingsFile, "<SettingsData><Username>anna</Username><Password>secret</Password><Start>orders</Start><Cmp>C0</Cmp></SettingsData>");
            server.Start();
        }

        // Starts Form1 as Program does and, after the job, lets its pending login attempt end before closing it.
        static void Run(Action<Form1, ChromiumWebBrowser> job, params string[] args)
        {
            var form = new Form1(args);
            form.Show();
            form.Activate();
            try
            {
                // Single() fails the test if Form1 holds no browser directly in Controls, or more
                // than one.
                job(form, form.Controls.OfType<ChromiumWebBrowser>().Single());
            }
            finally
            {
                // A condition that is never true makes Pump wait the full second.
                Pump(() => false, 1);
                form.Dispose();
            }
        }

        /// <summary>
        /// Processes window messages every 20 ms until done holds or the time passes. It returns
        /// done checked once more, so a condition met at the deadline still counts. Browser events
        /// fire on pool threads, and the repaint goes through BeginInvoke, so nothing happens on
        /// the form without DoEvents.
        /// </summary>
        static bool Pump(Func<bool> done, int seconds = 10)
        {
            var until = DateTime.Now.AddSeconds(seconds);
            while (!done() && DateTime.Now < until)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return done();
        }

        /// <summary>
        /// Matches by prefix of the raw URL, so /kontroll.php also matches /kontroll.php?query. The
        /// lock is needed because the server thread appends to the list.
        /// </summary>
        static bool Requested(string path)
        {
            lock (server.Requests)
                return server.Requests.Any(r => r.StartsWith(path));
        }

        [Fact]
        public void OpensTheWebAppAtTheAddressFromSettingsConfigAndArguments()
        {
            // The arguments cmp=C1 and lang=SV override the saved CMP C0 and the default language
            // EN; the user and start page still come from the settings file.
            Run((form, browser) =>
            {
                var icon = form.Controls.OfType<PictureBox>().Single();
                Assert.True(Pump(() => browser.Address != null));
                Assert.Equal(Site + "login?CMP=C1&USER=anna&PL=P0&LANG=SV&START=orders", browser.Address);
                browser.Load(Site + "start");
                // The settings icon is expected to hide on a page that is not the login page and
                // to show again on the login page.
                Assert.True(Pump(() => !icon.Visible));
                // Leaving the login page must open no other form within a second.
                Assert.False(Pump(() => Application.OpenForms.Count > 1, 1));
                browser.Load(Site + "login");
                Assert.True(Pump(() => icon.Visible));
            }, "cmp=C1", "lang=SV");
        }

        [Fact]
        public void LogsInWithTheSavedPassword()
        {
            Run((form, browser) =>
            {
                // The saved password is expected to be typed into the control, followed by Enter
                // (\r), after the password field pwd12 has been focused.
                Assert.True(Pump(() => browser.Typed == "secret\r"));
                Assert.Contains("document.getElementById(\"pwd12\").focus();", browser.Scripts);
            });
        }

        [Fact]
        public void WithoutSavedPasswordOrStartTypesNothingAndTriesThreeTimes()
        {
            // Settings is static and shared, so the finally block below restores these values for
            // the other tests.
            Settings.Password = null;
            Settings.Start = null;
            try
            {
                Run((form, browser) =>
                {
                    for (var tries = 1; tries <= 3; tries++)
                    {
                        // Each load of the login page adds two scripts, so after the nth try the
                        // count is 2n; each reload starts the next try.
                        Assert.True(Pump(() => browser.Scripts.Count == 2 * tries));
                        browser.Load(browser.Address);
                    }
                    // The third reload adds no scripts within two seconds, so the count stays at
                    // 6: a fourth attempt must not happen.
                    Pump(() => false, 2);
                    Assert.Equal(6, browser.Scripts.Count);
                    Assert.Equal("", browser.Typed);
                    // Without a start page, the address ends at LANG=EN and carries no START
                    // parameter.
                    Assert.EndsWith("&LANG=EN", browser.Address);
                });
            }
            finally
            {
                Settings.Password = "secret";
                Settings.Start = "orders";
            }
        }

        /// <summary>
        /// Clicking the icon is expected to open the dialog modally, which blocks the Invoke below.
        /// The 100 ms timer still ticks inside the dialog's message loop: it records the shown user
        /// and URL as "user url", enters bert and login2, and presses OK or Cancel, which lets
        /// Invoke return.
        /// </summary>
        static string ChangeSettings(Form1 form, DialogResult result)
        {
            string shown = null;
            var timer = new System.Windows.Forms.Timer { Interval = 100, Enabled = true };
            timer.Tick += (sender, e) =>
            {
                var dialog = Application.OpenForms.OfType<frmSettings>().FirstOrDefault();
                // Waits until the dialog exists and is visible, so its fields already hold the
                // loaded settings.
                if (dialog == null || !dialog.Visible)
                    return;
                timer.Stop();
                shown = dialog.txtUser.Text + " " + dialog.txtUrl.Text;
                dialog.txtUser.Text = "bert";
                dialog.txtUrl.Text = Site + "login2";
                (result == DialogResult.OK ? dialog.AcceptButton : dialog.CancelButton).PerformClick();
            };
            var icon = form.Controls.OfType<PictureBox>().Single();
            // OnClick is protected, so reflection raises the icon's Click as a user's click would.
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(icon, new object[] { EventArgs.Empty });
            return shown;
        }

        [Fact]
        public void SettingsDialogChangesTheLogin()
        {
            try
            {
                Run((form, browser) =>
                {
                    Assert.True(Pump(() => browser.Address != null));
                    var address = browser.Address;
                    var saved = File.ReadAllText(SettingsFile);
                    Assert.Equal("anna " + Site + "login", ChangeSettings(form, DialogResult.Cancel));
                    // Cancel must leave the settings file and the page untouched.
                    Assert.Equal(saved, File.ReadAllText(SettingsFile));
                    Assert.Equal(address, browser.Address);
                    ChangeSettings(form, DialogResult.OK);
                    Assert.Contains("<Username>bert</Username>", File.ReadAllText(SettingsFile));
                    // The word "secret" must not appear in the written file, yet Settings.Password
                    // still holds it in memory.
                    Assert.DoesNotContain("secret", File.ReadAllText(SettingsFile));
                    Assert.Equal("secret", Settings.Password);
                    // The new base URL and user take effect, while CMP C0 and START orders are
                    // kept from the saved settings.
                    Assert.True(Pump(() => browser.Address == Site + "login2?CMP=C0&USER=bert&PL=P0&LANG=EN&START=orders"));
                });
            }
            finally
            {
                Settings.Username = "anna";
                Settings.Url = null;
            }
        }

        // Runs Form1 while the update server offers the given version, then an older one again.
        static void RunWithUpdate(string number, string link, Action<Form1, ChromiumWebBrowser> job, params string[] args)
        {
            server.Number = number;
            server.Link = Site + link;
            // Clearing the log lets Requested see only this run's requests.
            lock (server.Requests)
                server.Requests.Clear();
            try
            {
                Run(job, args);
            }
            finally
            {
                // Restores the default that is lower than the app's version, so later tests start
                // no update.
                server.Number = "000101";
            }
        }

        [Fact]
        public void DownloadsAndStartsANewerInstaller()
        {
            // Deletes the old log, so only an installer started in this run can create it.
            File.Delete(Installer + ".log");
            // No page, so no login attempt outlives the form that the update closes.
            RunWithUpdate("991231", "files/Installer.exe", (form, browser) =>
            {
                // After the newer version is offered, the main form is expected to stop showing.
                Assert.True(Pump(() => !form.Visible));
                Assert.True(Pump(() => File.Exists(Installer + ".log")));
            }, "url=" + Site + "files/none");
        }

        [Fact]
        public void ABrokenUpdateLinkLeavesNoFileAndGoesOn()
        {
            File.Delete(Installer);
            RunWithUpdate("991231", "files/missing.exe", (form, browser) =>
            {
                // The server answers the missing file with a 404 that is still marked as an
                // attachment. Afterwards no file may be saved, no progress dialog may stay open,
                // and the main form must still show.
                Assert.True(Pump(() => Requested("/files/missing.exe")));
                Pump(() => false, 1);
                Assert.False(File.Exists(Installer));
                Assert.Empty(Application.OpenForms.OfType<frmProgress>());
                Assert.True(form.Visible);
            });
        }

        [Fact]
        public void ReportsItsUseAndStaysOnTheSameVersion()
        {
            // Offering 230331 must not download the installer.
            RunWithUpdate("230331", "files/Installer.exe", (form, browser) =>
            {
                Assert.True(Pump(() => Requested("/kontroll.php") && Requested("/version.xml")));
                Pump(() => false, 1);
                // The report carries the escaped site followed by login, the parameters with PL=P1
                // from the argument, and the Windows user name.
                Assert.Contains("/kontroll.php?" + Uri.EscapeDataString(Site) + "login&CMP=C0&USER=anna&PL=P1&LANG=EN&username=" + Environment.UserName, server.Requests);
                Assert.False(Requested("/files/"));
            }, "pl=P1");
        }

        [Fact]
        public void SavesTheFilesThatThePageSends()
        {
            // The server sends the files in its Files folder as attachments at /files/NAME.
            File.WriteAllText(Path.Combine(server.Files, "report.txt"), "report");
            File.WriteAllBytes(Path.Combine(server.Files, "data.bin"), new byte[] { 0, 1, 2 });
            Run((form, browser) =>
            {
                Assert.True(Pump(() => File.Exists(Path.Combine(Downloads, "report.txt"))));
                browser.Load(Site + "files/data.bin");
                Assert.True(Pump(() => File.Exists(Path.Combine(Downloads, "data.bin"))));
                Assert.Equal("report", File.ReadAllText(Path.Combine(Downloads, "report.txt")));
                Assert.Equal(new byte[] { 0, 1, 2 }, File.ReadAllBytes(Path.Combine(Downloads, "data.bin")));
                // Only attachments were loaded, so the browser never set Address.
                Assert.Null(browser.Address);
            }, "url=" + Site + "files/report.txt");
        }
    }
}
