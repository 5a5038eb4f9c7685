using System.Drawing;
using System.Windows.Forms;

namespace QuadeTro
{
    /// <summary>
    /// window that lists the input limits of the step table for the variant set last
    /// </summary>
    class WndLimits : Form
    {
        public enum Variant { v96, v384 }

        // the one limits window of the editor; SetText is static and writes into it
        private static WndLimits limitsWnd;
        private static Variant variant = Variant.v96;
        private Label l_limits = new Label();

        public WndLimits()
        {
            limitsWnd = this;
            l_limits.Dock = DockStyle.Fill;
            l_limits.Padding = new Padding(8);
            Controls.Add(l_limits);
            ClientSize = new Size(420, 300);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            Text = "Limits";
            SetText(variant);
        }

        /// <summary>
        /// shows the limits of the given variant (heating slope 4.4 K/s for 96 wells, 5.0 K/s for 384 wells)
        /// </summary>
        public static void SetText(Variant v)
        {
            variant = v;
            if (limitsWnd == null) return;
            limitsWnd.l_limits.Text = "limits for the " + (v == Variant.v96 ? "96" : "384") + "-well variant:\n\n" +
                "heating slope: 0.01 to " + (v == Variant.v96 ? 4.4 : 5.0).ToString("0.0") + " K/s\n" +
                "cooling slope: at most 2.2 K/s\n" +
                "plateau temperature: 4 to 99 °C\n" +
                "plateau time: up to 99999.9 s\n" +
                "ramp time + plateau time: at least 1 s\n" +
                "overshoot temperature: at most 12 K\n" +
                "overshoot time: at most 9 s\n" +
                "go to step: a step before its own\n" +
                "loops: at most 100\n" +
                "PID set: 1 to 9\n" +
                "LID temperature: 30 to 115 °C\n" +
                "start temperature: 4 to 99 °C\n" +
                "runtime: at most 12 hours";
        }

        /// <summary>
        /// the close box only hides the window, so the menu can show it again
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Hide();
            }
            base.OnFormClosing(e);
        }
    }
}
