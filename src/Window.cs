using System;
using System.Drawing;
using System.Windows.Forms;

namespace WinFormsOCR
{
    /// <summary>
    /// A resizable, always-on-top frame the user drags over the screen; its bounds on OK become the
    /// recognition area.
    /// </summary>
    public class Window : Form
    {
        private Button btn;
        private ToolTip toolTip;
        public Window()
        {
            this.TopMost = true;
            this.FormBorderStyle = FormBorderStyle.SizableToolWindow;

			btn=new Button()
			{
				Text="确定",
				Size = new Size(75, 23)
			};
            // Keeps the OK button at the bottom-left corner, 5 px from the edges.
            btn.Location = new Point(5, this.ClientSize.Height - btn.Height-5);
            btn.Click += (sender, args) =>
            {
                this.DialogResult = DialogResult.OK;
            };
            toolTip = new ToolTip() { UseAnimation=true,ShowAlways=true };
            this.Controls.Add(btn);
            toolTip.SetToolTip(this, "截图区域");
            this.Disposed += (sender, args) => toolTip.Dispose();
        }
        private void ShowToolTip()
        {
            toolTip.Show("Size:" + Size.ToString() + "Location:" + Location.ToString(), this, 80, 30);
            
        }
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
			// Bounds are applied in OnLoad so the frame opens over the saved area.
			this.Size = new Size(GlobalStatic.OCRWidth,GlobalStatic.OCRHeight);
			this.Location = new Point(GlobalStatic.OCRX, GlobalStatic.OCRY);  
            ShowToolTip();
        }
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            ShowToolTip();
            // Recomputed on every resize to keep the button pinned to the bottom edge.
            btn.Location = new Point(5, this.ClientSize.Height - btn.Height-5);
        }
        protected override void OnLocationChanged(EventArgs e)
        {
            base.OnLocationChanged(e);
            ShowToolTip();
        }

    }
}
