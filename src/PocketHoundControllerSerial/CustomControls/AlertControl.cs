/*
 * Fills its whole client area with one of two colours: the alert brush while On is true, the
 * button-face background otherwise. Setting On invalidates the control, so the next paint shows
 * the new state. Both brushes are built once in the constructor and reused on every paint. The
 * border is set through BorderStyle and CreateParams.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PocketHoundControllerSerial
{
    public class AlertControl : System.Windows.Forms.Control
    {
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Read only when the constructor builds alertBrush, so changing it later does not change
        /// the fill.
        /// </summary>
        public Color AlertColor;

        private System.Windows.Forms.BorderStyle borderStyle;

        private bool alertOn;

        // Cached GDI+ objects
        private Brush bgrBrush;
        private Brush alertBrush;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }



        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.ResumeLayout(false);

        }

        public bool On
        {
            get
            {
                return alertOn;
            }
            set
            {
                alertOn = value;
                // Invalidate queues a repaint, which is what makes a new On value visible.
                Invalidate();
            }
        }

        public BorderStyle BorderStyle
        {
            get
            {
                return borderStyle;
            }
            set
            {
                borderStyle = value;
                // Re-reads CreateParams so the chosen border applies to the current window.
                UpdateStyles();
            }
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams parentParams = base.CreateParams;
                if (borderStyle == System.Windows.Forms.BorderStyle.Fixed3D)
                {
                    parentParams.ExStyle |= Win32Wrap.WS_EX_CLIENTEDGE;
                }
                if (borderStyle == System.Windows.Forms.BorderStyle.FixedSingle)
                {
                    parentParams.Style |= Win32Wrap.WS_BORDER;
                }

                return parentParams;
            }
        }

        public AlertControl()
        {
            InitializeComponent();
            AlertColor = Color.FromArgb(255, 255, 64, 64);
            alertOn = false;
            alertBrush = new SolidBrush(AlertColor);
            bgrBrush = new SolidBrush(SystemColors.ButtonFace);
        }

        /// <summary>
        /// Covers the entire client rectangle each time, so no older content shows through.
        /// </summary>
        protected override void OnPaint(PaintEventArgs pe)
        {
            if (alertOn)
            {
                pe.Graphics.FillRectangle(alertBrush, this.ClientRectangle);
            }
            else
            {
                pe.Graphics.FillRectangle(bgrBrush, this.ClientRectangle);
            }
        }
    }
}
