using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace WinFormsOCR.Tests
{
    public class FormMainTests : IDisposable
    {
        private FormMain form;
        private Form number;

        public FormMainTests()
        {
            // StartOCR340 creates CanUnLoadClass from "WinFormsOCR.exe" in the working folder.
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            // Each test gets its own settings file, which doesn't exist yet, so tests never share
            // saved values.
            GlobalStatic.XmlConfigPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
        }

        public void Dispose()
        {
            form?.Close();
            number?.Close();
            File.Delete(GlobalStatic.XmlConfigPath);
        }

        private string Text(string name) => form.Controls[name].Text;

        private void Click(string name) => ((Button)form.Controls[name]).PerformClick();

        private void Open()
        {
            GlobalStatic.ReadXmlConfig();
            form = new FormMain();
            form.Show();
        }

        private void ShowNumber(string text)
        {
            // The window sits exactly where the recognition area is saved below, so the area
            // covers only the number.
            number = new Form { FormBorderStyle = FormBorderStyle.None, StartPosition = FormStartPosition.Manual, Bounds = new Rectangle(20, 20, 300, 100), BackColor = Color.White };
            number.Controls.Add(new Label { Text = text, Dock = DockStyle.Fill, Font = new Font("DejaVu Sans", 40), TextAlign = ContentAlignment.MiddleCenter });
            number.Show();
            // Reading first keeps the other settings as stored or defaulted; only the area is
            // overwritten.
            GlobalStatic.ReadXmlConfig();
            GlobalStatic.OCRX = 20;
            GlobalStatic.OCRY = 20;
            GlobalStatic.OCRWidth = 300;
            GlobalStatic.OCRHeight = 100;
            GlobalStatic.SaveXmlConfig();
        }

        /// <summary>
        /// Messages are pumped here so the form's timers and label updates run on this thread. The
        /// last check also counts a success that arrives just at the timeout.
        /// </summary>
        private static bool WaitFor(Func<bool> done, int milliseconds = 30000)
        {
            var watch = Stopwatch.StartNew();
            while (!done() && watch.ElapsedMilliseconds < milliseconds)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
            return done();
        }

        [Fact]
        public void SettingsFileMissingBadOrValid()
        {
            GlobalStatic.ReadXmlConfig();
            // A missing file yields these defaults and is written out at once.
            Assert.Equal(new[] { 100, 10, 10, 200, 200 }, new[] { GlobalStatic.OCRMillSecond, GlobalStatic.OCRX, GlobalStatic.OCRY, GlobalStatic.OCRWidth, GlobalStatic.OCRHeight });
            Assert.Contains("<OCRWidth>200</OCRWidth>", File.ReadAllText(GlobalStatic.XmlConfigPath));

            // Width and height are both 200, so both become 300.
            File.WriteAllText(GlobalStatic.XmlConfigPath, File.ReadAllText(GlobalStatic.XmlConfigPath).Replace(">200<", ">300<"));
            GlobalStatic.ReadXmlConfig();
            Assert.Equal(300, GlobalStatic.OCRWidth);
            Assert.Equal(300, GlobalStatic.OCRHeight);

            // X and Y become unparsable. Every field then falls back to its default, including
            // width, and the file is rewritten.
            File.WriteAllText(GlobalStatic.XmlConfigPath, File.ReadAllText(GlobalStatic.XmlConfigPath).Replace(">10<", ">1.5<"));
            GlobalStatic.ReadXmlConfig();
            Assert.Equal(10, GlobalStatic.OCRX);
            Assert.Equal(200, GlobalStatic.OCRWidth);
            Assert.Contains("<OCRX>10</OCRX>", File.ReadAllText(GlobalStatic.XmlConfigPath));
        }

        [Fact]
        public void StartShowsSavedArea()
        {
            Open();
            Assert.Equal("图像识别区:Size{Width=200,Height=200},Location{X=10,Y=10}", Text("label1"));
        }

        [Fact]
        public void SetAreaSavesFrameOnlyOnOk()
        {
            Open();
            SetArea(frame => frame.Close());
            Assert.Equal(10, GlobalStatic.OCRX);

            SetArea(frame =>
            {
                frame.SetBounds(60, 70, 250, 120);
                ((Button)frame.Controls[0]).PerformClick();
            });
            Assert.Equal("图像识别区:Size{Width=250,Height=120},Location{X=60,Y=70}", Text("label1"));
            GlobalStatic.ReadXmlConfig();
            Assert.Equal(new[] { 60, 70, 250, 120 }, new[] { GlobalStatic.OCRX, GlobalStatic.OCRY, GlobalStatic.OCRWidth, GlobalStatic.OCRHeight });
        }

        private void SetArea(Action<Form> act)
        {
            // The area window has to open at the saved bounds.
            var saved = new Rectangle(GlobalStatic.OCRX, GlobalStatic.OCRY, GlobalStatic.OCRWidth, GlobalStatic.OCRHeight);
            Rectangle opened = Rectangle.Empty;
            // The timer starts before the click, so it can act on the area window while the click
            // is still running.
            using (var timer = new Timer { Interval = 200 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (Form open in Application.OpenForms)
                    {
                        if (open is Window)
                        {
                            timer.Stop();
                            opened = open.Bounds;
                            act(open);
                            return;
                        }
                    }
                };
                timer.Start();
                Click("button1");
            }
            Assert.Equal(saved, opened);
        }

        [Fact]
        public void StartFollowsAmountOnScreen()
        {
            ShowNumber("123.45");
            Open();
            Click("button2");
            // Choosing the area stays disabled while recognition runs.
            Assert.False(form.Controls["button1"].Enabled);
            Assert.True(WaitFor(() => Text("lblMoney") == "123.45"), Text("lblMoney"));
            number.Controls[0].Text = "678.90";
            Assert.True(WaitFor(() => Text("lblMoney") == "678.90"), Text("lblMoney"));
        }

        [Fact]
        public void StopLeavesAmountAndStartsAgain()
        {
            var log = new StringWriter();
            var console = Console.Out;
            Console.SetOut(log);
            try
            {
                ShowNumber("123.45");
                Open();
                Click("button2");
                Assert.True(WaitFor(() => Text("lblMoney") == "123.45"), Text("lblMoney"));
                Click("button3");
                Assert.True(form.Controls["button1"].Enabled);
                number.Controls[0].Text = "678.90";
                // After stopping, the label must keep the old amount for the full three seconds.
                Assert.False(WaitFor(() => Text("lblMoney") != "123.45", 3000));

                Click("button2");
                Assert.True(WaitFor(() => Text("lblMoney") == "678.90"), Text("lblMoney"));
                form.Close();
                form = null;
                // Two start cycles, the second ended by closing the form, must log the unload
                // marker exactly twice. Splitting gives one piece more than there are matches.
                Assert.Equal(2, log.ToString().Split(new[] { "卸载应用程序域:" }, StringSplitOptions.None).Length - 1);
            }
            finally
            {
                Console.SetOut(console);
            }
        }

        private class AmountForm : FormMain
        {
            public string Receive(int cents)
            {
                // The amount in cents goes in lParam. Calling DefWndProc directly updates the
                // label before it is read.
                var m = Message.Create(Handle, 0x0104, IntPtr.Zero, (IntPtr)cents);
                DefWndProc(ref m);
                return Controls["lblMoney"].Text;
            }
        }

        [Fact]
        public void AmountRules()
        {
            using (var amount = new AmountForm())
            {
                Assert.Equal("123.45", amount.Receive(12345));
                // A negative amount is shown without its sign, and anything above 99999.99 shows
                // 0.00.
                Assert.Equal("5.00", amount.Receive(-500));
                Assert.Equal("99999.99", amount.Receive(9999999));
                Assert.Equal("0.00", amount.Receive(10000000));
                Font font = amount.Controls["lblMoney"].Font;
                // Zero must leave the label's font object unchanged.
                amount.Receive(0);
                Assert.Same(font, amount.Controls["lblMoney"].Font);
            }
        }
    }
}
