/*
 * Builds a modal about box in code and shows it: a logo on top, one line of text below it and a
 * centred OK button, on a fixed 250 x 197 client area that cannot be resized.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;


namespace QuadeTro
{
    /// <summary>
    /// dialog box for ? menu -> logo, version etc.
    /// </summary>
    class AboutSelnovikDialogbox
    {
        /// <summary>
        /// sets and shows the dialog
        /// </summary>
        /// <param name="title">dialog title</param>
        /// <param name="promptText">text to be shown</param>
        /// <param name="picture">image (logo)</param>
        /// <returns></returns>
        public static DialogResult Show(string title, string promptText, Image picture)
        {
            //width
            int w = 250;

            Form form = new Form();
            Label label = new Label();
            Button buttonOk = new Button();
            PictureBox pictureBox = new PictureBox();

            // Zoom fits the logo into the 175 x 72 box and keeps its aspect ratio.
            pictureBox.SizeMode = PictureBoxSizeMode.Zoom;

            form.Text = title;
            label.Text = promptText;

            buttonOk.Text = "OK";
            buttonOk.DialogResult = DialogResult.OK;
            pictureBox.Image = picture;

            buttonOk.Size = new Size(120, 23);
            // Centres the button: (250 - 120) / 2 = 65 pixels from the left.
            buttonOk.Location = new Point((w-buttonOk.Width)/2, 148);
            pictureBox.Size = new Size(175, 72);
            pictureBox.Location = new Point(40, 30);
            label.TextAlign = ContentAlignment.MiddleCenter;
            label.Size = new Size(w, 13);
            label.Location = new Point(59, 115);
            // With AutoSize the text sets the label's width, so the width of w is not kept; the
            // left edge stays at 59 for any text length.
            label.AutoSize = true;

            form.ClientSize = new Size(w, 197);
            form.Controls.AddRange(new Control[] { label, pictureBox, buttonOk });
            form.FormBorderStyle = FormBorderStyle.FixedDialog;
            form.StartPosition = FormStartPosition.CenterParent;
            form.MinimizeBox = false;
            form.MaximizeBox = false;
            // Enter presses OK; closing with the title bar button makes ShowDialog return Cancel.
            form.AcceptButton = buttonOk;
            form.ShowInTaskbar = false;

            return form.ShowDialog();
        }
    }
}
