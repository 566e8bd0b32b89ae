using System;
using System.Drawing;
using System.Windows.Forms;

namespace WinFormsOCR
{
    public partial class FormMain : Form
    {
        private AppDomain tmpAppDomain = null;
        private CanUnLoadClass ocrLoader = null;
        public FormMain()
        {
            InitializeComponent();
            GlobalStatic.MainWindowHandle = this.Handle;
        }
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            //显示识别区域
            ShowLabel();
            button1.Click += (sender, args) =>
            {
                Window frm = new Window();
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    if (GlobalStatic.OCRX != frm.Location.X || GlobalStatic.OCRY != frm.Location.Y || GlobalStatic.OCRWidth != frm.Width || GlobalStatic.OCRHeight != frm.Height)
                    {
                        GlobalStatic.OCRX = frm.Location.X;
                        GlobalStatic.OCRY = frm.Location.Y;
                        GlobalStatic.OCRWidth = frm.Width;
                        GlobalStatic.OCRHeight = frm.Height;
                        GlobalStatic.SaveXmlConfig();
                        ShowLabel();
                    }
                }
                frm.Dispose();
            };
            button2.Click += (sender, args) =>
            {
                this.button1.Enabled = false;
                StartOCR340();
            };
            button3.Click += (sender, args) =>
            {
                this.button1.Enabled = true;
                StopOCR340();
            };
        }
        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            StopOCR340();
        }
        private void StartOCR340()
        {
            // Unloads any earlier domain first, so only one recognition domain exists at a time.
            StopOCR340();
            // The tick count in the name keeps domains from successive starts distinguishable in
            // the log.
            tmpAppDomain = AppDomain.CreateDomain("Ocr340Domain" + Environment.TickCount.ToString());
            ocrLoader = (CanUnLoadClass)tmpAppDomain.CreateInstanceFromAndUnwrap("WinFormsOCR.exe", "WinFormsOCR.CanUnLoadClass");
            // Passes the main window handle so recognition results can come back as window
            // messages handled in DefWndProc.
            ocrLoader.LoadAssembly(GlobalStatic.OCRMillSecond, GlobalStatic.OCRX, GlobalStatic.OCRY, GlobalStatic.OCRWidth, GlobalStatic.OCRHeight, GlobalStatic.MainWindowHandle);
            Console.WriteLine("加载应用程序域:" + tmpAppDomain.FriendlyName);
        }

        private void StopOCR340()
        {
            try
            {
                if (tmpAppDomain != null)
                {
                    string friendlyName = tmpAppDomain.FriendlyName;
                    ocrLoader.Close();
                    // Unloading the domain drops the loaded OCR assembly; any failure is swallowed
                    // so closing the form never throws.
                    AppDomain.Unload(tmpAppDomain);
                    tmpAppDomain = null;
                    GC.Collect();
                    Console.WriteLine("卸载应用程序域:" + friendlyName);
                }
            }
            catch
            { }
        }
        protected override void DefWndProc(ref Message m)
        {
            // Recognition messages carry the amount in LParam as a whole number of cents and leave
            // WParam 0; a system key message with the same number carries its key code there.
            if (m.Msg == 0x0104 && m.WParam == IntPtr.Zero)
            {
                // A fixed result value is set before the early returns so it is returned for every
                // recognition message.
                m.Result = (IntPtr)333;
                Console.WriteLine("主窗体收到金额识别消息:WParam=" + m.WParam.ToString() + ";LParam=" + m.LParam.ToString());
                // Example: LParam 12345 gives 123.45.
                decimal money = (int)m.LParam / 100M;
                if (money == decimal.MinValue)
                {
                    return;
                }
                money = Math.Abs(money);
                // Amounts beyond the five-digit display are shown as 0.00.
                if (money > 99999.99M) money = 0M;
                string moneyText = money.ToString("0.00");
                // Skipping an unchanged value avoids resetting the text and font for repeated
                // results.
                if (lblMoney.Text == moneyText)
                {
                    return;
                }
                lblMoney.Text = moneyText;
                float fontSize;
                // Example: 12345.67 is 8 characters and gets 28 px.
                if (moneyText.Length > 8)
                {
                    fontSize = 36;
                }
                else
                {
                    fontSize = 28;
                }
                Font old = lblMoney.Font;
                lblMoney.Font = new Font("DS-Digital", fontSize, FontStyle.Bold, GraphicsUnit.Pixel);
                // The first font is the form's own and stays; later ones were made here.
                if (old != this.Font) old.Dispose();
            }
            base.DefWndProc(ref m);
        }
        private void ShowLabel()
        {
            label1.Text = "图像识别区:Size{Width=" + GlobalStatic.OCRWidth.ToString() + ",Height=" + GlobalStatic.OCRHeight.ToString() + "},Location{X=" + GlobalStatic.OCRX.ToString() + ",Y=" + GlobalStatic.OCRY.ToString() + "}";
        }
    }
}
