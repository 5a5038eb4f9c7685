/*
 * Edits a PIDSet's list of PID parameter records in a modal dialog. ShowDialog(ref, name) keeps
 * the caller's set, fills the combo box with one "PID n" entry per record and selects the first,
 * whose handler copies that record's eight integer values into the text boxes. Every text change
 * passes through NumVerifyEvent, which strips non-digits and writes the value straight into the
 * selected record, so edits land in the passed set while the dialog is open. Add and Delete only
 * append or remove at the end of the list, capped at nine entries. GetPIDSetString serializes the
 * set to XML and escapes it as entity text.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;

namespace PIDSet
{
    public class fPIDSet : Form
    {
        #region Deklaration

        // Erforderliche Designervariable.
        private IContainer components = null;
        /// <summary>
        /// Only cleared here: NumVerifyEvent removes any error shown on a box as soon as its text
        /// changes.
        /// </summary>
        private ErrorProvider errPro = new ErrorProvider();
        private ComboBox comboBox;
        private Label lPHeating;
        private Label lPCooling;
        private Label lIHeating;
        private Label lICooling;
        private Label lDHeating;
        private TextBox tB_PHeating;
        private TextBox tB_IHeating;
        private TextBox tB_PCooling;
        private TextBox tB_ICooling;
        private TextBox tB_DHeating;
        /// <summary>
        /// Set in ShowDialog; every handler indexes PIDs by comboBox.SelectedIndex, so combo entry
        /// i must stay paired with PIDs[i].
        /// </summary>
        private PIDSet pSet;
        private Button bAdd;
        private Button bDelete;
        private TextBox tB_DCooling;
        private Label lDCooling;
        private Button bSaveQuit;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem toolStripMenuItem1;
        /// <summary>
        /// Shown as the window title while the dialog is open.
        /// </summary>
        private string sMethodName;
        private ToolStripMenuItem saveAsXMLToolStripMenuItem;
        private ToolStripMenuItem loadToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem exitToolStripMenuItem;
        private Label label1;
        private TextBox tB_PLid;
        private Label label2;
        private TextBox tB_ILid;

        #endregion Deklaration

        #region Dispose, InitializeComponent

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Each of the eight value boxes gets TextChanged wired to NumVerifyEvent and KeyPress to
        /// NumVerifyEvent_KeyPress. NumVerifyEvent picks the record field by the box's Name, so
        /// renaming a box here stops its value being stored. Delete starts disabled and the menu
        /// strip is hidden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(fPIDSet));
            this.comboBox = new System.Windows.Forms.ComboBox();
            this.lPHeating = new System.Windows.Forms.Label();
            this.lPCooling = new System.Windows.Forms.Label();
            this.lIHeating = new System.Windows.Forms.Label();
            this.lICooling = new System.Windows.Forms.Label();
            this.lDHeating = new System.Windows.Forms.Label();
            this.tB_PHeating = new System.Windows.Forms.TextBox();
            this.tB_IHeating = new System.Windows.Forms.TextBox();
            this.tB_PCooling = new System.Windows.Forms.TextBox();
            this.tB_ICooling = new System.Windows.Forms.TextBox();
            this.tB_DHeating = new System.Windows.Forms.TextBox();
            this.bAdd = new System.Windows.Forms.Button();
            this.bDelete = new System.Windows.Forms.Button();
            this.tB_DCooling = new System.Windows.Forms.TextBox();
            this.lDCooling = new System.Windows.Forms.Label();
            this.bSaveQuit = new System.Windows.Forms.Button();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.saveAsXMLToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.loadToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.label1 = new System.Windows.Forms.Label();
            this.tB_PLid = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.tB_ILid = new System.Windows.Forms.TextBox();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // comboBox
            // 
            this.comboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox.FormattingEnabled = true;
            this.comboBox.Location = new System.Drawing.Point(102, 45);
            this.comboBox.Name = "comboBox";
            this.comboBox.Size = new System.Drawing.Size(121, 21);
            this.comboBox.TabIndex = 9;
            this.comboBox.SelectedIndexChanged += new System.EventHandler(this.comboBox_SelectedIndexChanged);
            // 
            // lPHeating
            // 
            this.lPHeating.AutoSize = true;
            this.lPHeating.Location = new System.Drawing.Point(55, 120);
            this.lPHeating.Name = "lPHeating";
            this.lPHeating.Size = new System.Drawing.Size(51, 13);
            this.lPHeating.TabIndex = 144;
            this.lPHeating.Text = "PHeating";
            // 
            // lPCooling
            // 
            this.lPCooling.AutoSize = true;
            this.lPCooling.Location = new System.Drawing.Point(55, 149);
            this.lPCooling.Name = "lPCooling";
            this.lPCooling.Size = new System.Drawing.Size(49, 13);
            this.lPCooling.TabIndex = 2;
            this.lPCooling.Text = "PCooling";
            // 
            // lIHeating
            // 
            this.lIHeating.AutoSize = true;
            this.lIHeating.Location = new System.Drawing.Point(55, 175);
            this.lIHeating.Name = "lIHeating";
            this.lIHeating.Size = new System.Drawing.Size(47, 13);
            this.lIHeating.TabIndex = 3;
            this.lIHeating.Text = "IHeating";
            // 
            // lICooling
            // 
            this.lICooling.AutoSize = true;
            this.lICooling.Location = new System.Drawing.Point(55, 201);
            this.lICooling.Name = "lICooling";
            this.lICooling.Size = new System.Drawing.Size(45, 13);
            this.lICooling.TabIndex = 4;
            this.lICooling.Text = "ICooling";
            // 
            // lDHeating
            // 
            this.lDHeating.AutoSize = true;
            this.lDHeating.Location = new System.Drawing.Point(55, 227);
            this.lDHeating.Name = "lDHeating";
            this.lDHeating.Size = new System.Drawing.Size(52, 13);
            this.lDHeating.TabIndex = 5;
            this.lDHeating.Text = "DHeating";
            // 
            // tB_PHeating
            // 
            this.tB_PHeating.Location = new System.Drawing.Point(144, 120);
            this.tB_PHeating.Name = "tB_PHeating";
            this.tB_PHeating.Size = new System.Drawing.Size(100, 20);
            this.tB_PHeating.TabIndex = 0;
            this.tB_PHeating.TextChanged += new System.EventHandler(this.NumVerifyEvent);
            this.tB_PHeating.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.NumVerifyEvent_KeyPress);
            // 
            // tB_IHeating
            // 
            this.tB_IHeating.Location = new System.Drawing.Point(144, 172);
            this.tB_IHeating.Name = "tB_IHeating";
            this.tB_IHeating.Size = new System.Drawing.Size(100, 20);
            this.tB_IHeating.TabIndex = 2;
            this.tB_IHeating.TextChanged += new System.EventHandler(this.NumVerifyEvent);
            this.tB_IHeating.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.NumVerifyEvent_KeyPress);
            // 
            // tB_PCooling
            // 
            this.tB_PCooling.Location = new System.Drawing.Point(144, 146);
            this.tB_PCooling.Name = "tB_PCooling";
            this.tB_PCooling.Size = new System.Drawing.Size(100, 20);
            this.tB_PCooling.TabIndex = 1;
            this.tB_PCooling.TextChanged += new System.EventHandler(this.NumVerifyEvent);
            this.tB_PCooling.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.NumVerifyEvent_KeyPress);
            // 
            // tB_ICooling
            // 
            this.tB_ICooling.Location = new System.Drawing.Point(144, 198);
            this.tB_ICooling.Name = "tB_ICooling";
            this.tB_ICooling.Size = new System.Drawing.Size(100, 20);
            this.tB_ICooling.TabIndex = 3;
            this.tB_ICooling.TextChanged += new System.EventHandler(this.NumVerifyEvent);
            this.tB_ICooling.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.NumVerifyEvent_KeyPress);
            // 
            // tB_DHeating
            // 
            this.tB_DHeating.Location = new System.Drawing.Point(144, 224);
            this.tB_DHeating.Name = "tB_DHeating";
            this.tB_DHeating.Size = new System.Drawing.Size(100, 20);
            this.tB_DHeating.TabIndex = 4;
            this.tB_DHeating.TextChanged += new System.EventHandler(this.NumVerifyEvent);
            this.tB_DHeating.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.NumVerifyEvent_KeyPress);
            // 
            // bAdd
            // 
            this.bAdd.Location = new System.Drawing.Point(45, 80);
            this.bAdd.Name = "bAdd";
            this.bAdd.Size = new System.Drawing.Size(108, 23);
            this.bAdd.TabIndex = 10;
            this.bAdd.Text = "Add PID    Parameter Set";
            this.bAdd.UseVisualStyleBackColor = true;
            this.bAdd.Click += new System.EventHandler(this.bAdd_Click);
            // 
            // bDelete
            // 
            this.bDelete.Enabled = false;
            this.bDelete.Location = new System.Drawing.Point(172, 80);
            this.bDelete.Name = "bDelete";
            this.bDelete.Size = new System.Drawing.Size(108, 23);
            this.bDelete.TabIndex = 11;
            this.bDelete.Text = "Delete PID Paramter Set";
            this.bDelete.UseVisualStyleBackColor = true;
            this.bDelete.Click += new System.EventHandler(this.bDelete_Click);
            // 
            // tB_DCooling
            // 
            this.tB_DCooling.Location = new System.Drawing.Point(144, 251);
            this.tB_DCooling.Name = "tB_DCooling";
            this.tB_DCooling.Size = new System.Drawing.Size(100, 20);
            this.tB_DCooling.TabIndex = 5;
            this.tB_DCooling.TextChanged += new System.EventHandler(this.NumVerifyEvent);
            this.tB_DCooling.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.NumVerifyEvent_KeyPress);
            // 
            // lDCooling
            // 
            this.lDCooling.AutoSize = true;
            this.lDCooling.Location = new System.Drawing.Point(55, 254);
            this.lDCooling.Name = "lDCooling";
            this.lDCooling.Size = new System.Drawing.Size(50, 13);
            this.lDCooling.TabIndex = 13;
            this.lDCooling.Text = "DCooling";
            // 
            // bSaveQuit
            // 
            this.bSaveQuit.Location = new System.Drawing.Point(45, 347);
            this.bSaveQuit.Name = "bSaveQuit";
            this.bSaveQuit.Size = new System.Drawing.Size(235, 23);
            this.bSaveQuit.TabIndex = 8;
            this.bSaveQuit.Text = "Close";
            this.bSaveQuit.UseVisualStyleBackColor = true;
            this.bSaveQuit.Click += new System.EventHandler(this.bSaveQuit_Click);
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem1});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(319, 24);
            this.menuStrip1.TabIndex = 145;
            this.menuStrip1.Text = "menuStrip1";
            this.menuStrip1.Visible = false;
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.saveAsXMLToolStripMenuItem,
            this.loadToolStripMenuItem,
            this.toolStripSeparator1,
            this.exitToolStripMenuItem});
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(53, 20);
            this.toolStripMenuItem1.Text = "PIDSet";
            // 
            // saveAsXMLToolStripMenuItem
            // 
            this.saveAsXMLToolStripMenuItem.Name = "saveAsXMLToolStripMenuItem";
            this.saveAsXMLToolStripMenuItem.Size = new System.Drawing.Size(100, 22);
            this.saveAsXMLToolStripMenuItem.Text = "Save";
            this.saveAsXMLToolStripMenuItem.Click += new System.EventHandler(this.saveAsXMLToolStripMenuItem_Click);
            // 
            // loadToolStripMenuItem
            // 
            this.loadToolStripMenuItem.Name = "loadToolStripMenuItem";
            this.loadToolStripMenuItem.Size = new System.Drawing.Size(100, 22);
            this.loadToolStripMenuItem.Text = "Load";
            this.loadToolStripMenuItem.Click += new System.EventHandler(this.loadToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(97, 6);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(100, 22);
            this.exitToolStripMenuItem.Text = "Exit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(55, 281);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(28, 13);
            this.label1.TabIndex = 13;
            this.label1.Text = "PLid";
            // 
            // tB_PLid
            // 
            this.tB_PLid.Location = new System.Drawing.Point(144, 278);
            this.tB_PLid.Name = "tB_PLid";
            this.tB_PLid.Size = new System.Drawing.Size(100, 20);
            this.tB_PLid.TabIndex = 6;
            this.tB_PLid.TextChanged += new System.EventHandler(this.NumVerifyEvent);
            this.tB_PLid.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.NumVerifyEvent_KeyPress);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(55, 310);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(24, 13);
            this.label2.TabIndex = 13;
            this.label2.Text = "ILid";
            // 
            // tB_ILid
            // 
            this.tB_ILid.Location = new System.Drawing.Point(144, 307);
            this.tB_ILid.Name = "tB_ILid";
            this.tB_ILid.Size = new System.Drawing.Size(100, 20);
            this.tB_ILid.TabIndex = 7;
            this.tB_ILid.TextChanged += new System.EventHandler(this.NumVerifyEvent);
            this.tB_ILid.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.NumVerifyEvent_KeyPress);
            // 
            // fPIDSet
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(319, 387);
            this.Controls.Add(this.bSaveQuit);
            this.Controls.Add(this.tB_ILid);
            this.Controls.Add(this.tB_PLid);
            this.Controls.Add(this.tB_DCooling);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lDCooling);
            this.Controls.Add(this.bDelete);
            this.Controls.Add(this.bAdd);
            this.Controls.Add(this.tB_DHeating);
            this.Controls.Add(this.tB_ICooling);
            this.Controls.Add(this.tB_PCooling);
            this.Controls.Add(this.tB_IHeating);
            this.Controls.Add(this.tB_PHeating);
            this.Controls.Add(this.lDHeating);
            this.Controls.Add(this.lICooling);
            this.Controls.Add(this.lIHeating);
            this.Controls.Add(this.lPCooling);
            this.Controls.Add(this.lPHeating);
            this.Controls.Add(this.comboBox);
            this.Controls.Add(this.menuStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "fPIDSet";
            this.Text = "PIDSet";
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion Dispose, InitializeComponent

        #region public method ShowDialog

        public fPIDSet()
        {
            InitializeComponent();
        }

        public void ShowDialog(ref PIDSet ppSet, string MethodName)
        {
            // Without a set or a method name the dialog is not opened at all; only the message is
            // shown.
            if (ppSet == null || string.IsNullOrEmpty(MethodName))
            {
                MessageBox.Show("PIDSet can only be defined per SELECTED Method!");
            }
            else
            {
                pSet = ppSet;
                sMethodName = MethodName;
                this.Text = sMethodName;

                comboBox.Items.Clear();

                // Labels are 1-based: three records give "PID 1", "PID 2", "PID 3".
                for (int i = 0; i < pSet.PIDs.Count; i++)
                {
                    comboBox.Items.Add("PID " + (i + 1).ToString());
                }

                if (pSet.PIDs.Count > 0)
                {
                    comboBox.SelectedIndex = 0;
                    // Called directly as well, so the boxes hold the first record's values before
                    // the dialog opens.
                    comboBox_SelectedIndexChanged(this, null);
                }

                // Parameterless Form.ShowDialog, which blocks until the form is closed.
                ShowDialog();
            }
        }

        #endregion public method ShowDialog

        #region private events

        private void bAdd_Click(object sender, EventArgs e)
        {
            if (!comboBox.Enabled)
            {
                comboBox.Enabled = true;
                tB_PHeating.Enabled = true;
                tB_PCooling.Enabled = true;
                tB_IHeating.Enabled = true;
                tB_ICooling.Enabled = true;
                tB_DCooling.Enabled = true;
                tB_DHeating.Enabled = true;
                tB_PLid.Enabled = true;
                tB_ILid.Enabled = true;
            }

            // Caps the list at nine entries; the count is checked on the combo items, which stay
            // in step with PIDs.
            if (comboBox.Items.Count < 9)
            {
                pSet.PIDs.Add(new PID());
                // The new record's number is its 1-based position, e.g. the third record gets 3.
                pSet.PIDs[pSet.PIDs.Count - 1].number = pSet.PIDs.Count;
                comboBox.Items.Add("PID " + (comboBox.Items.Count + 1).ToString());
                bDelete.Enabled = true;
                // Selecting the new last entry raises SelectedIndexChanged, which loads the new
                // record's values and enables Delete because it is now the last of several.
                comboBox.SelectedIndex = comboBox.Items.Count - 1;

                // Once the ninth entry exists Add is disabled; bDelete_Click enables it again.
                if (!(comboBox.Items.Count < 9))
                {
                    bAdd.Enabled = false;
                }
            }
            else
            {
                MessageBox.Show("Only 9 PIDSet allowed");
            }
        }

        private void bDelete_Click(object sender, EventArgs e)
        {
            bAdd.Enabled = true;

            // At least two entries are needed; the single remaining record cannot be removed.
            if (!(comboBox.Items.Count < 2))
            {
                // The selection moves back first so the handler loads the previous record before
                // the last one disappears. Delete is enabled only while the last entry is
                // selected, so with three entries index 2 becomes 1, then PIDs[2] and "PID 3" are
                // removed.
                comboBox.SelectedIndex = comboBox.SelectedIndex - 1;
                pSet.PIDs.RemoveAt(pSet.PIDs.Count - 1);
                comboBox.Items.RemoveAt(comboBox.Items.Count - 1);

                if (comboBox.Items.Count > 1)
                {
                    bDelete.Enabled = true;
                }
            }
            else
            {
                bDelete.Enabled = false;
                MessageBox.Show("Last PID can not be delete");
            }
        }

        /// <summary>
        /// Fills all eight boxes from the selected record; each assignment also runs
        /// NumVerifyEvent, which writes the same value back.
        /// </summary>
        private void comboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                tB_PHeating.Text = pSet.PIDs[comboBox.SelectedIndex].PHeating.ToString();
                tB_PCooling.Text = pSet.PIDs[comboBox.SelectedIndex].PCooling.ToString();
                tB_IHeating.Text = pSet.PIDs[comboBox.SelectedIndex].IHeating.ToString();
                tB_ICooling.Text = pSet.PIDs[comboBox.SelectedIndex].ICooling.ToString();
                tB_DHeating.Text = pSet.PIDs[comboBox.SelectedIndex].DHeating.ToString();
                tB_DCooling.Text = pSet.PIDs[comboBox.SelectedIndex].DCooling.ToString();
                tB_PLid.Text = pSet.PIDs[comboBox.SelectedIndex].PLid.ToString();
                tB_ILid.Text = pSet.PIDs[comboBox.SelectedIndex].ILid.ToString();

                // Delete is offered only for the last entry and only when more than one exists,
                // matching bDelete_Click, which always removes the tail.
                if ((pSet.PIDs.Count > 1) && ((comboBox.SelectedIndex + 1) == pSet.PIDs.Count))
                {
                    bDelete.Enabled = true;
                }
                else
                {
                    bDelete.Enabled = false;
                }
            }
            catch (Exception)
            {
                // Any exception while reading the record is shown here instead of propagating.
                MessageBox.Show("Probleme beim SelectedIndexChanged Event");
            }
        }

        private void bSaveQuit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        #endregion private events

        #region private Verify Event

        /// <summary>
        /// Runs on every text change, including when SelectedIndexChanged loads values. In that
        /// case the digits stay as they are. Non-digits are dropped, so a pasted "1a2" becomes
        /// "12".
        /// </summary>
        private void NumVerifyEvent(object sender, EventArgs e)
        {
            TextBox t = (TextBox)sender;
            string s = string.Empty;

            for (int j = 0; j < t.Text.Length; j++)
            {
                if (Char.IsDigit(t.Text[j]))
                {
                    s = s + t.Text[j];
                }
            }

            // Assigning a changed text raises TextChanged again. The second pass finds only
            // digits, so nothing changes and it stops. An unchanged text keeps the caret.
            if (t.Text != s)
            {
                t.Text = s;
                t.SelectionStart = t.Text.Length; // set cursor at the end of the string
            }

            // Clears the error marker of the box whose text changed.
            if (sender.GetType() == typeof(TextBox))
            {
                if (errPro.GetError((TextBox)sender) != "") errPro.SetError((TextBox)sender, "");
            }

            // nur Zahl in Text Abspeichern
            if (comboBox.SelectedIndex >= 0)
            {
                // An empty box makes Convert.ToInt32 throw a FormatException; it is caught and the
                // record keeps its previous value.
                try
                {
                    switch (t.Name)
                    {
                        case "tB_PHeating":
                            pSet.PIDs[comboBox.SelectedIndex].PHeating = Convert.ToInt32(tB_PHeating.Text);
                            break;

                        case "tB_PCooling":
                            pSet.PIDs[comboBox.SelectedIndex].PCooling = Convert.ToInt32(tB_PCooling.Text);
                            break;

                        case "tB_IHeating":
                            pSet.PIDs[comboBox.SelectedIndex].IHeating = Convert.ToInt32(tB_IHeating.Text);
                            break;

                        case "tB_ICooling":
                            pSet.PIDs[comboBox.SelectedIndex].ICooling = Convert.ToInt32(tB_ICooling.Text);
                            break;

                        case "tB_DHeating":
                            pSet.PIDs[comboBox.SelectedIndex].DHeating = Convert.ToInt32(tB_DHeating.Text);
                            break;

                        case "tB_DCooling":
                            pSet.PIDs[comboBox.SelectedIndex].DCooling = Convert.ToInt32(tB_DCooling.Text);
                            break;

                        case "tB_PLid":
                            pSet.PIDs[comboBox.SelectedIndex].PLid = Convert.ToInt32(tB_PLid.Text);
                            break;

                        case "tB_ILid":
                            pSet.PIDs[comboBox.SelectedIndex].ILid = Convert.ToInt32(tB_ILid.Text);
                            break;
                    }

                }
                catch (Exception)
                {

                }
            }
        }

        /// <summary>
        /// Rejects keys before they reach the text: any non-digit, non-control key, and any digit
        /// that would make the value exceed 255. A rejected key flashes the box Tomato for 100 ms.
        /// </summary>
        private void NumVerifyEvent_KeyPress(object sender, KeyPressEventArgs e)
        {
            Color color = Color.Tomato;

            if (sender.GetType() == typeof(TextBox))
            {
                var tempControl = (TextBox)sender;
                string strNumber = tempControl.Text;

                // A new timer per key press; its tick stops it and restores the white background.
                Timer timer = new Timer();
                timer.Interval = 100;
                timer.Tick += delegate(object sender_tick, EventArgs args)
                {
                    timer.Stop();
                    tempControl.BackColor = Color.White;
                };

                if (!Char.IsDigit(e.KeyChar) && !Char.IsControl(e.KeyChar))
                {
                    e.Handled = true;
                    tempControl.BackColor = color;
                    timer.Start();
                }

                else if (Char.IsControl(e.KeyChar))
                {
                    // Control keys such as Backspace pass without the range check.
                    return;
                }

                else
                {
                    // Builds the text as it would look after the key. With "200" and "00"
                    // selected, typing 9 gives "29"; with "25" and the caret at the end, 6 gives
                    // "256", which is rejected, while 5 gives "255", which is accepted.
                    if (tempControl.SelectedText.Length > 0)
                        strNumber = strNumber.Remove(tempControl.SelectionStart, tempControl.SelectionLength).Insert(tempControl.SelectionStart, Char.ToString(e.KeyChar));
                    else
                        strNumber = strNumber.Insert(tempControl.SelectionStart, Char.ToString(e.KeyChar));

                    if (!string.IsNullOrEmpty(strNumber))
                    {
                        if (Convert.ToDouble(strNumber) > 255.0)
                        {
                            e.Handled = true;
                            tempControl.BackColor = color;
                            timer.Start();
                        }
                    }
                }
            }
        }

        #endregion private Verify Event

        #region public GetPIDSetString

        // returned PIDSet
        public string GetPIDSetString()
        {
            // Serializes without an XML declaration and escapes the result, so it can be stored as
            // text. <PIDSet> becomes &lt;PIDSet&gt;.
            XmlSerializer serializer = new XmlSerializer(typeof(PIDSet));

            StringBuilder sb = new StringBuilder();
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.OmitXmlDeclaration = true;

            XmlWriter xWriter = XmlWriter.Create(sb, settings);

            // An empty prefix and namespace keep the serializer from adding its default namespace
            // declarations to the root element.
            XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
            ns.Add("", "");

            serializer.Serialize(xWriter, pSet, ns);

            return ReplaceXMLEntities(sb.ToString());
        }

        /// <summary>
        /// Returns the same set object held since ShowDialog, including the edits made in the
        /// dialog.
        /// </summary>
        public PIDSet GetPIDSet()
        {
            return pSet;
        }

        /// <summary>
        /// "&amp;" is replaced first so the entities produced by the later replacements are not
        /// escaped again; otherwise "&lt;" would end as "&amp;amp;lt;" instead of "&amp;lt;".
        /// </summary>
        private string ReplaceXMLEntities(string xml)
        {
            xml = xml.Replace("&", "&amp;");
            xml = xml.Replace(">", "&gt;");
            xml = xml.Replace("<", "&lt;");
            xml = xml.Replace("\"", "&quot;");
            xml = xml.Replace("'", "&apos;");
            return xml;
        }

        /// <summary>
        /// Maps the five entities written by ReplaceXMLEntities back to their characters.
        /// </summary>
        private string ResolveXMLEntities(string xml)
        {
            xml = xml.Replace("&amp;", "&");
            xml = xml.Replace("&gt;", ">");
            xml = xml.Replace("&lt;", "<");
            xml = xml.Replace("&quot;", "\"");
            xml = xml.Replace("&apos;", "'");
            return xml;
        }

        #endregion public GetPIDSetString

        private void saveAsXMLToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        private void loadToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Closes the form the same way as the Close button.
        /// </summary>
        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
