using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;


namespace QuadeTro 
{
    /// <summary>
    /// validation of the entered text: returns an error message, or "" to accept the input
    /// </summary>
    public delegate string InputBoxValidation(string text);

    /// <summary>
    /// template for input (for renaming methods) and methodlist configuration
    /// </summary>
    class InputBox
    {
        /// <summary>
        /// input template for renaming methods
        /// </summary>
        /// <param name="title">Window title / name of the dialogbox</param>
        /// <param name="promptText">text to be shown if the input box appears</param>
        /// <param name="value">the string object to be returned with the user's input</param>
        /// <returns>a dialog resutl (cancel or accept)</returns>
        public static DialogResult Show(string title, string promptText, ref string value)
        {
            // Delegates with no validation, so any input, including empty, closes the dialog with
            // OK.
            return InputBox.Show(title, promptText, ref value, null);
        }

        /// <summary>
        /// input template for renaming methods with a validation delegate
        /// </summary>
        /// <param name="title">Window title / name of the dialogbox</param>
        /// <param name="promptText">text to be shown if the input box appears</param>
        /// <param name="value">the string object to be returned with the user's input</param>
        /// <param name="validation">validation delegate</param>
        /// <returns>a dialog resutl (cancel or accept)</returns>
        public static DialogResult Show(string title, string promptText, ref string value, InputBoxValidation validation)
        {
            Form form = new Form();
            Label label = new Label();
            TextBox textBox = new TextBox();
            Button buttonOk = new Button();
            Button buttonCancel = new Button();

            form.Text = title;
            label.Text = promptText;
            textBox.Text = value;

            buttonOk.Text = "OK";
            buttonCancel.Text = "Cancel";
            buttonOk.DialogResult = DialogResult.OK;
            buttonCancel.DialogResult = DialogResult.Cancel;

            label.SetBounds(9, 20, 372, 13);
            textBox.SetBounds(12, 36, 372, 20);
            buttonOk.SetBounds(228, 72, 75, 23);
            buttonCancel.SetBounds(309, 72, 75, 23);

            label.AutoSize = true;
            textBox.Anchor |= AnchorStyles.Right;
            buttonOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;

            form.ClientSize = new Size(396, 107);
            form.Controls.AddRange(new Control[] { label, textBox, buttonOk, buttonCancel });
            // Widens the dialog to fit a long prompt, but never below 300 pixels; label.Right is
            // known only after AutoSize applies.
            form.ClientSize = new Size(Math.Max(300, label.Right + 10), form.ClientSize.Height);
            form.FormBorderStyle = FormBorderStyle.FixedDialog;
            form.StartPosition = FormStartPosition.CenterParent;
            form.MinimizeBox = false;
            form.MaximizeBox = false;
            form.ShowInTaskbar = false;

            form.AcceptButton = buttonOk;
            form.CancelButton = buttonCancel;

            if (validation != null)
            {
                // Validation runs only when closing with OK; Cancel and the close box always
                // close.
                form.FormClosing += delegate(object sender, FormClosingEventArgs e)
                {
                    if (form.DialogResult == DialogResult.OK)
                    {
                        string message = validation(textBox.Text);
                        // Any non-empty message cancels the close and keeps the dialog open; an
                        // empty string accepts the input.
                        if ((e.Cancel = (message != "")))
                        {
                            MessageBox.Show(form, message, "Validation Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            textBox.Focus();
                        }
                    }
                };
            }

            DialogResult dialogResult = form.ShowDialog();
            // The text is written back even on Cancel, so callers must check the returned result
            // before using value.
            value = textBox.Text;
            form.Dispose();
            return dialogResult;
        }

        /// <summary>
        /// input and configuration template for the listbox to show the script names
        /// </summary>
        /// <param name="title">Window title / name of the dialogbox</param>
        /// <param name="promptText">text to be shown if the input box appears</param>
        /// <param name="value">the string list object to be returned with the user's input</param>
        /// <param name="validation">the validation delegate</param>
        /// <returns>a dialog resutl (cancel or accept)</returns>
        public static DialogResult ShowList(string title, string promptText, ref List<string> value, InputBoxValidation validation)
        {
            Form form = new Form();
            Label label = new Label();
            ListBox lBox = new ListBox();
            Button buttonOk = new Button();
            Button buttonCancel = new Button();
            Button buttonAdd = new Button();

            lBox.SelectionMode = SelectionMode.One;
            // Callers must pass a non-null list; it is only read here and rewritten after the
            // dialog closes with OK.
            if (value.Count > 0) lBox.Items.AddRange(value.ToArray());

            form.Text = title;
            label.Text = promptText;
            buttonOk.Text = "OK";
            buttonCancel.Text = "Cancel";
            buttonAdd.Text = "Add";
            buttonOk.DialogResult = DialogResult.OK;
            buttonCancel.DialogResult = DialogResult.Cancel;

            buttonAdd.Click += delegate(object sender, EventArgs args)
            {
                string temp = "";
                // Cancel in the inner dialog adds nothing.
                DialogResult res = InputBox.Show("Add new value", "Delete method:", ref temp);
                if (res == DialogResult.OK) lBox.Items.Add(temp);
            };

            lBox.MouseDoubleClick += delegate(object sender, MouseEventArgs args)
            {
                if (lBox.SelectedIndex == -1) return;
                string temp = lBox.SelectedItem.ToString();
                DialogResult res = InputBox.Show("Add new value", "Delete method:", ref temp);
                // Replaces the selected entry with the edited text on OK only.
                if (res == DialogResult.OK) lBox.Items[lBox.SelectedIndex] = temp;
            };

            lBox.KeyDown += delegate(object sender, KeyEventArgs args) 
            {
                if (args.KeyCode == Keys.Delete)
                {
                    int SelInd = lBox.SelectedIndex;
                    if (lBox.SelectedIndex != -1)
                    {
                        lBox.Items.RemoveAt(lBox.SelectedIndex);
                        // After removal the same index now points at the following item; if the
                        // last item was removed, selection moves up one, becoming -1 when the list
                        // is empty.
                        if (SelInd >= 0 && SelInd < lBox.Items.Count)
                        {
                            lBox.SelectedIndex = SelInd;
                        }
                        else
                        {
                            lBox.SelectedIndex = SelInd - 1;
                        }
                    }
                }
            };

            ContextMenuStrip ctms = new ContextMenuStrip();
            ctms.Items.Add("Rename");
            ctms.Items.Add("Delete");

            ctms.Items[0].Click += delegate(object sender, EventArgs args) 
            {
                if (lBox.SelectedIndex == -1) return;
                string temp = lBox.SelectedItem.ToString();
                DialogResult res = InputBox.Show("Add new value", "Delete method:", ref temp);
                if (res == DialogResult.OK) lBox.Items[lBox.SelectedIndex] = temp;
            };

            ctms.Items[1].Click += delegate(object sender, EventArgs args)
            {
                int SelInd = lBox.SelectedIndex;
                if (lBox.SelectedIndex != -1)
                {
                    lBox.Items.RemoveAt(lBox.SelectedIndex);
                    if (SelInd >= 0 && SelInd < lBox.Items.Count)
                    {
                        lBox.SelectedIndex = SelInd;
                    }
                    else
                    {
                        lBox.SelectedIndex = SelInd - 1;
                    }
                }
            };

            lBox.MouseDown += delegate(object sender, MouseEventArgs args)
            {
                // Selects the item under the cursor before the context menu opens, so Rename and
                // Delete act on the clicked row; a click on empty space gives -1 and clears the
                // selection.
                lBox.SelectedIndex = lBox.IndexFromPoint(args.X, args.Y);

            };

            lBox.ContextMenuStrip = ctms;

            label.SetBounds(9, 20, 372, 13);
            lBox.SetBounds(12, 36, 372, 120);
            buttonOk.SetBounds(228, 170, 75, 23);
            buttonCancel.SetBounds(309, 170, 75, 23);
            buttonAdd.SetBounds(114, 170, 55, 23);

            label.AutoSize = true;
            lBox.Anchor |= AnchorStyles.Right;
            buttonOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonAdd.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;

            form.ClientSize = new Size(396, 207);
            form.Controls.AddRange(new Control[] { label, lBox, buttonOk, buttonCancel, buttonAdd });
            form.ClientSize = new Size(Math.Max(300, label.Right + 10), form.ClientSize.Height);
            form.FormBorderStyle = FormBorderStyle.FixedDialog;
            form.StartPosition = FormStartPosition.CenterParent;
            form.MinimizeBox = false;
            form.MaximizeBox = false;
            form.ShowInTaskbar = false;

            form.AcceptButton = buttonOk;
            form.CancelButton = buttonCancel;

            if (validation != null)
            {
                form.FormClosing += delegate(object sender, FormClosingEventArgs e)
                {
                    if (form.DialogResult == DialogResult.OK)
                    {
                        // Validates lBox.Text, the selected item text, not the whole list.
                        string message = validation(lBox.Text);
                        if ((e.Cancel = (message != "")))
                        {
                            MessageBox.Show(form, message, "Validation Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            lBox.Focus();
                        }
                    }
                };
            }

            DialogResult dialogResult = form.ShowDialog();
            // On OK the caller's list is cleared and refilled in the list box order; Cancel keeps
            // it as it was.
            if (dialogResult == DialogResult.OK)
            {
                value.Clear();
                for (int i = 0; i < lBox.Items.Count; i++) value.Add(lBox.Items[i].ToString());
            }
            form.Dispose();
            return dialogResult;
        }
    }
}
