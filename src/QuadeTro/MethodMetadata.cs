/*
 * A modal dialog that creates or edits the metadata of one entry in a dictionary of methods and
 * pre-methods owned by a ScriptEditor. The caller opens it through the three-argument ShowDialog,
 * which stores the dictionary and key, fills the controls from an existing entry or resets them
 * for a new one, and then shows the form. Checking a type radio button makes ShowHideForMethod
 * show only the fields that type uses, and every edit handler sets SomethingChanged. OK runs
 * EvaluateMethodData and closes; on closing, a changed and valid form builds the entry in
 * WndDataToDict and writes it into the dictionary and the owner's method combo box. FormClosed
 * resets the controls, so the same instance can be shown again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace QuadeTro
{
	public class MethodMetadata : Form
	{
		/// <summary>
		/// Letters, digits, space, parentheses, dot, comma, slash, plus, hyphen and underscore; an
		/// empty string also matches. Line breaks are not in the set, so edXmlTypeInput_TextChanged
		/// strips them from the multiline description too.
		/// </summary>
		private const string REGEXMATCHSTRINGCREATOR = @"^[a-zA-Z0-9 ()\.,/+\-_]*$";
		/// <summary>
		/// Length limit that edXmlTypeInput_TextChanged applies to all three text fields it
		/// handles, not only the creator.
		/// </summary>
		private const int MAXZEICHENCREATOR = 100;
		/// <summary>
		/// Inclusive bounds for the start or target block temperature, checked in
		/// EvaluateMethodData: 4 and 99 pass, 3.9 and 99.1 fail.
		/// </summary>
		private const double MinTargTemper = 4d;
		private const double MaxTargTemper = 99d;
		
		private Label bkgType;
		private Panel panel1;
		private RadioButton rbPreMethod;
		private RadioButton rbMethod;
		private Label bkgMethodName;
		private TextBox edMethodName;
		private Label bkgNameOfCreator;
		private TextBox edNameOfCreator;
		private Label bkgMethodDescription;
		private TextBox edmlMethodDescription;
		private Label bkgDateOfCreation;
		private DateTimePicker dateTimePickerCreated;
		private Label bkgWellType;
		private ComboBox cmbWellType;
		private Label bkgPlateType;
		private ComboBox cmbPlateType;
		private Label bkgFluidQuantity;
		private ComboBox cmbFluidQuantity;
		private Label bkgPostHeating;
		private Panel panel2;
		private RadioButton rbPostHeatingOn;
		private RadioButton rbPostHeatingOff;
		private Label bkgStartORTargetTemper;
		private TextBox edStartOrTargetTemper;
		private Button pbOk;
		private Label bkgLidTemper;
		private TextBox ed_LidTemper;
		/// <summary>
		/// The caller's dictionary, keyed by name, holding Method or PreMethod values; it is edited
		/// in place when the form closes with valid changes.
		/// </summary>
		private Dictionary<string, object> DictMeth;
		
		private System.ComponentModel.IContainer components = null;
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Only the designer container is disposed here; the tooltips created in SetTooltips
			// are not added to it.
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			
			base.Dispose(disposing);
		}
		
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MethodMetadata));
			this.bkgType = new System.Windows.Forms.Label();
			this.rbPreMethod = new System.Windows.Forms.RadioButton();
			this.panel1 = new System.Windows.Forms.Panel();
			this.rbMethod = new System.Windows.Forms.RadioButton();
			this.bkgMethodName = new System.Windows.Forms.Label();
			this.edMethodName = new System.Windows.Forms.TextBox();
			this.bkgNameOfCreator = new System.Windows.Forms.Label();
			this.edNameOfCreator = new System.Windows.Forms.TextBox();
			this.bkgMethodDescription = new System.Windows.Forms.Label();
			this.edmlMethodDescription = new System.Windows.Forms.TextBox();
			this.bkgDateOfCreation = new System.Windows.Forms.Label();
			this.dateTimePickerCreated = new System.Windows.Forms.DateTimePicker();
			this.bkgWellType = new System.Windows.Forms.Label();
			this.cmbWellType = new System.Windows.Forms.ComboBox();
			this.bkgPlateType = new System.Windows.Forms.Label();
			this.cmbPlateType = new System.Windows.Forms.ComboBox();
			this.bkgFluidQuantity = new System.Windows.Forms.Label();
			this.cmbFluidQuantity = new System.Windows.Forms.ComboBox();
			this.bkgPostHeating = new System.Windows.Forms.Label();
			this.panel2 = new System.Windows.Forms.Panel();
			this.rbPostHeatingOn = new System.Windows.Forms.RadioButton();
			this.rbPostHeatingOff = new System.Windows.Forms.RadioButton();
			this.bkgStartORTargetTemper = new System.Windows.Forms.Label();
			this.edStartOrTargetTemper = new System.Windows.Forms.TextBox();
			this.pbOk = new System.Windows.Forms.Button();
			this.bkgLidTemper = new System.Windows.Forms.Label();
			this.ed_LidTemper = new System.Windows.Forms.TextBox();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// bkgType
			// 
			this.bkgType.AutoSize = true;
			this.bkgType.Location = new System.Drawing.Point(21, 26);
			this.bkgType.Name = "bkgType";
			this.bkgType.Size = new System.Drawing.Size(30, 13);
			this.bkgType.TabIndex = 0;
			this.bkgType.Text = "type:";
			// 
			// rbPreMethod
			// 
			this.rbPreMethod.AutoCheck = false;
			this.rbPreMethod.Location = new System.Drawing.Point(24, 8);
			this.rbPreMethod.Name = "rbPreMethod";
			this.rbPreMethod.Size = new System.Drawing.Size(106, 38);
			this.rbPreMethod.TabIndex = 1;
			this.rbPreMethod.TabStop = true;
			this.rbPreMethod.Text = "temperature initialization step";
			this.rbPreMethod.UseVisualStyleBackColor = true;
			this.rbPreMethod.CheckedChanged += new System.EventHandler(this.rbPreMethod_CheckedChanged);
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.rbPreMethod);
			this.panel1.Controls.Add(this.rbMethod);
			this.panel1.Location = new System.Drawing.Point(156, 5);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(228, 55);
			this.panel1.TabIndex = 0;
			// 
			// rbMethod
			// 
			this.rbMethod.AutoCheck = false;
			this.rbMethod.AutoSize = true;
			this.rbMethod.Location = new System.Drawing.Point(136, 19);
			this.rbMethod.Name = "rbMethod";
			this.rbMethod.Size = new System.Drawing.Size(60, 17);
			this.rbMethod.TabIndex = 1;
			this.rbMethod.TabStop = true;
			this.rbMethod.Text = "method";
			this.rbMethod.UseVisualStyleBackColor = true;
			this.rbMethod.CheckedChanged += new System.EventHandler(this.rbMethod_CheckedChanged);
			// 
			// bkgMethodName
			// 
			this.bkgMethodName.AutoSize = true;
			this.bkgMethodName.Location = new System.Drawing.Point(22, 69);
			this.bkgMethodName.Name = "bkgMethodName";
			this.bkgMethodName.Size = new System.Drawing.Size(86, 13);
			this.bkgMethodName.TabIndex = 0;
			this.bkgMethodName.Text = "name of method:";
			this.bkgMethodName.Visible = false;
			// 
			// edMethodName
			// 
			this.edMethodName.Location = new System.Drawing.Point(156, 66);
			this.edMethodName.Name = "edMethodName";
			this.edMethodName.Size = new System.Drawing.Size(228, 20);
			this.edMethodName.TabIndex = 1;
			this.edMethodName.Visible = false;
			this.edMethodName.TextChanged += new System.EventHandler(this.edXmlTypeInput_TextChanged);
			// 
			// bkgNameOfCreator
			// 
			this.bkgNameOfCreator.AutoSize = true;
			this.bkgNameOfCreator.Location = new System.Drawing.Point(22, 211);
			this.bkgNameOfCreator.Name = "bkgNameOfCreator";
			this.bkgNameOfCreator.Size = new System.Drawing.Size(84, 13);
			this.bkgNameOfCreator.TabIndex = 0;
			this.bkgNameOfCreator.Text = "name of creator:";
			this.bkgNameOfCreator.Visible = false;
			// 
			// edNameOfCreator
			// 
			this.edNameOfCreator.Location = new System.Drawing.Point(156, 208);
			this.edNameOfCreator.Name = "edNameOfCreator";
			this.edNameOfCreator.Size = new System.Drawing.Size(228, 20);
			this.edNameOfCreator.TabIndex = 3;
			this.edNameOfCreator.Visible = false;
			this.edNameOfCreator.TextChanged += new System.EventHandler(this.edXmlTypeInput_TextChanged);
			// 
			// bkgMethodDescription
			// 
			this.bkgMethodDescription.AutoSize = true;
			this.bkgMethodDescription.Location = new System.Drawing.Point(22, 106);
			this.bkgMethodDescription.Name = "bkgMethodDescription";
			this.bkgMethodDescription.Size = new System.Drawing.Size(111, 13);
			this.bkgMethodDescription.TabIndex = 0;
			this.bkgMethodDescription.Text = "description of method:";
			this.bkgMethodDescription.Visible = false;
			// 
			// edmlMethodDescription
			// 
			this.edmlMethodDescription.Location = new System.Drawing.Point(156, 103);
			this.edmlMethodDescription.Multiline = true;
			this.edmlMethodDescription.Name = "edmlMethodDescription";
			this.edmlMethodDescription.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.edmlMethodDescription.Size = new System.Drawing.Size(228, 84);
			this.edmlMethodDescription.TabIndex = 2;
			this.edmlMethodDescription.Visible = false;
			this.edmlMethodDescription.TextChanged += new System.EventHandler(this.edXmlTypeInput_TextChanged);
			// 
			// bkgDateOfCreation
			// 
			this.bkgDateOfCreation.AutoSize = true;
			this.bkgDateOfCreation.Location = new System.Drawing.Point(22, 254);
			this.bkgDateOfCreation.Name = "bkgDateOfCreation";
			this.bkgDateOfCreation.Size = new System.Drawing.Size(84, 13);
			this.bkgDateOfCreation.TabIndex = 0;
			this.bkgDateOfCreation.Text = "date of creation:";
			this.bkgDateOfCreation.Visible = false;
			// 
			// dateTimePickerCreated
			// 
			this.dateTimePickerCreated.Location = new System.Drawing.Point(156, 248);
			this.dateTimePickerCreated.Name = "dateTimePickerCreated";
			this.dateTimePickerCreated.Size = new System.Drawing.Size(228, 20);
			this.dateTimePickerCreated.TabIndex = 4;
			this.dateTimePickerCreated.Visible = false;
			this.dateTimePickerCreated.ValueChanged += new System.EventHandler(this.dateTimePickerCreated_ValueChanged);
			// 
			// bkgWellType
			// 
			this.bkgWellType.AutoSize = true;
			this.bkgWellType.Location = new System.Drawing.Point(22, 290);
			this.bkgWellType.Name = "bkgWellType";
			this.bkgWellType.Size = new System.Drawing.Size(51, 13);
			this.bkgWellType.TabIndex = 0;
			this.bkgWellType.Text = "well type:";
			this.bkgWellType.Visible = false;
			// 
			// cmbWellType
			// 
			this.cmbWellType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbWellType.FormattingEnabled = true;
			this.cmbWellType.Items.AddRange(new object[] {
			"ODTC® 96",
			"ODTC® 384"});
			this.cmbWellType.Location = new System.Drawing.Point(156, 287);
			this.cmbWellType.Name = "cmbWellType";
			this.cmbWellType.Size = new System.Drawing.Size(228, 21);
			this.cmbWellType.TabIndex = 5;
			this.cmbWellType.Visible = false;
			this.cmbWellType.SelectedIndexChanged += new System.EventHandler(this.cmbWellType_SelectedIndexChanged);
			// 
			// bkgPlateType
			// 
			this.bkgPlateType.AutoSize = true;
			this.bkgPlateType.Location = new System.Drawing.Point(22, 332);
			this.bkgPlateType.Name = "bkgPlateType";
			this.bkgPlateType.Size = new System.Drawing.Size(56, 13);
			this.bkgPlateType.TabIndex = 0;
			this.bkgPlateType.Text = "plate type:";
			this.bkgPlateType.Visible = false;
			// 
			// cmbPlateType
			// 
			this.cmbPlateType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbPlateType.FormattingEnabled = true;
			this.cmbPlateType.Items.AddRange(new object[] {
			"Bio-Rad"});
			this.cmbPlateType.Location = new System.Drawing.Point(156, 329);
			this.cmbPlateType.Name = "cmbPlateType";
			this.cmbPlateType.Size = new System.Drawing.Size(228, 21);
			this.cmbPlateType.TabIndex = 6;
			this.cmbPlateType.Visible = false;
			this.cmbPlateType.SelectedIndexChanged += new System.EventHandler(this.cmbPlateType_SelectedIndexChanged);
			// 
			// bkgFluidQuantity
			// 
			this.bkgFluidQuantity.AutoSize = true;
			this.bkgFluidQuantity.Location = new System.Drawing.Point(22, 375);
			this.bkgFluidQuantity.Name = "bkgFluidQuantity";
			this.bkgFluidQuantity.Size = new System.Drawing.Size(69, 13);
			this.bkgFluidQuantity.TabIndex = 0;
			this.bkgFluidQuantity.Text = "fluid quantity:";
			this.bkgFluidQuantity.Visible = false;
			// 
			// cmbFluidQuantity
			// 
			this.cmbFluidQuantity.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbFluidQuantity.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.cmbFluidQuantity.FormattingEnabled = true;
			this.cmbFluidQuantity.Items.AddRange(new object[] {
			" 10 -  29 µl\"",
			" 30 -  74 µl\"",
			" 75 - 100 µl\""});
			this.cmbFluidQuantity.Location = new System.Drawing.Point(156, 372);
			this.cmbFluidQuantity.Name = "cmbFluidQuantity";
			this.cmbFluidQuantity.Size = new System.Drawing.Size(228, 23);
			this.cmbFluidQuantity.TabIndex = 7;
			this.cmbFluidQuantity.Visible = false;
			this.cmbFluidQuantity.SelectedIndexChanged += new System.EventHandler(this.cmbFluidQuantity_SelectedIndexChanged);
			// 
			// bkgPostHeating
			// 
			this.bkgPostHeating.Location = new System.Drawing.Point(21, 409);
			this.bkgPostHeating.Name = "bkgPostHeating";
			this.bkgPostHeating.Size = new System.Drawing.Size(101, 29);
			this.bkgPostHeating.TabIndex = 0;
			this.bkgPostHeating.Text = "keep temperature after method:";
			this.bkgPostHeating.Visible = false;
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.rbPostHeatingOn);
			this.panel2.Controls.Add(this.rbPostHeatingOff);
			this.panel2.Location = new System.Drawing.Point(156, 401);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(228, 47);
			this.panel2.TabIndex = 8;
			// 
			// rbPostHeatingOn
			// 
			this.rbPostHeatingOn.AutoCheck = false;
			this.rbPostHeatingOn.AutoSize = true;
			this.rbPostHeatingOn.Location = new System.Drawing.Point(24, 20);
			this.rbPostHeatingOn.Name = "rbPostHeatingOn";
			this.rbPostHeatingOn.Size = new System.Drawing.Size(37, 17);
			this.rbPostHeatingOn.TabIndex = 1;
			this.rbPostHeatingOn.TabStop = true;
			this.rbPostHeatingOn.Text = "on";
			this.rbPostHeatingOn.UseVisualStyleBackColor = true;
			this.rbPostHeatingOn.Visible = false;
			this.rbPostHeatingOn.CheckedChanged += new System.EventHandler(this.rbPostHeatingOn_CheckedChanged);
			// 
			// rbPostHeatingOff
			// 
			this.rbPostHeatingOff.AutoCheck = false;
			this.rbPostHeatingOff.AutoSize = true;
			this.rbPostHeatingOff.Location = new System.Drawing.Point(136, 20);
			this.rbPostHeatingOff.Name = "rbPostHeatingOff";
			this.rbPostHeatingOff.Size = new System.Drawing.Size(37, 17);
			this.rbPostHeatingOff.TabIndex = 1;
			this.rbPostHeatingOff.TabStop = true;
			this.rbPostHeatingOff.Text = "off";
			this.rbPostHeatingOff.UseVisualStyleBackColor = true;
			this.rbPostHeatingOff.Visible = false;
			this.rbPostHeatingOff.CheckedChanged += new System.EventHandler(this.rbPostHeatingOff_CheckedChanged);
			// 
			// bkgStartORTargetTemper
			// 
			this.bkgStartORTargetTemper.AutoSize = true;
			this.bkgStartORTargetTemper.Location = new System.Drawing.Point(22, 457);
			this.bkgStartORTargetTemper.Name = "bkgStartORTargetTemper";
			this.bkgStartORTargetTemper.Size = new System.Drawing.Size(101, 13);
			this.bkgStartORTargetTemper.TabIndex = 0;
			this.bkgStartORTargetTemper.Text = "_..._temperature °C:";
			this.bkgStartORTargetTemper.Visible = false;
			// 
			// edStartOrTargetTemper
			// 
			this.edStartOrTargetTemper.Location = new System.Drawing.Point(156, 454);
			this.edStartOrTargetTemper.Name = "edStartOrTargetTemper";
			this.edStartOrTargetTemper.Size = new System.Drawing.Size(228, 20);
			this.edStartOrTargetTemper.TabIndex = 9;
			this.edStartOrTargetTemper.Text = "25";
			this.edStartOrTargetTemper.Visible = false;
			this.edStartOrTargetTemper.TextChanged += new System.EventHandler(this.edStartOrTargetTemper_TextChanged);
			// 
			// pbOk
			// 
			this.pbOk.Enabled = false;
			this.pbOk.Location = new System.Drawing.Point(156, 527);
			this.pbOk.Name = "pbOk";
			this.pbOk.Size = new System.Drawing.Size(228, 23);
			this.pbOk.TabIndex = 10;
			this.pbOk.Text = "OK";
			this.pbOk.UseVisualStyleBackColor = true;
			this.pbOk.Click += new System.EventHandler(this.pbOk_Click);
			// 
			// bkgLidTemper
			// 
			this.bkgLidTemper.AutoSize = true;
			this.bkgLidTemper.Location = new System.Drawing.Point(22, 494);
			this.bkgLidTemper.Name = "bkgLidTemper";
			this.bkgLidTemper.Size = new System.Drawing.Size(121, 13);
			this.bkgLidTemper.TabIndex = 0;
			this.bkgLidTemper.Text = "_..._LID-temperature °C:";
			this.bkgLidTemper.Visible = false;
			// 
			// ed_LidTemper
			// 
			this.ed_LidTemper.Location = new System.Drawing.Point(156, 491);
			this.ed_LidTemper.Name = "ed_LidTemper";
			this.ed_LidTemper.Size = new System.Drawing.Size(228, 20);
			this.ed_LidTemper.TabIndex = 9;
			this.ed_LidTemper.Text = "110";
			this.ed_LidTemper.Visible = false;
			this.ed_LidTemper.TextChanged += new System.EventHandler(this.edStartOrTargetTemper_TextChanged);
			// 
			// MethodMetadata
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(414, 563);
			this.Controls.Add(this.pbOk);
			this.Controls.Add(this.cmbFluidQuantity);
			this.Controls.Add(this.cmbPlateType);
			this.Controls.Add(this.cmbWellType);
			this.Controls.Add(this.dateTimePickerCreated);
			this.Controls.Add(this.edmlMethodDescription);
			this.Controls.Add(this.edNameOfCreator);
			this.Controls.Add(this.ed_LidTemper);
			this.Controls.Add(this.edStartOrTargetTemper);
			this.Controls.Add(this.edMethodName);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.bkgMethodDescription);
			this.Controls.Add(this.bkgFluidQuantity);
			this.Controls.Add(this.bkgPlateType);
			this.Controls.Add(this.bkgWellType);
			this.Controls.Add(this.bkgDateOfCreation);
			this.Controls.Add(this.bkgLidTemper);
			this.Controls.Add(this.bkgNameOfCreator);
			this.Controls.Add(this.bkgStartORTargetTemper);
			this.Controls.Add(this.bkgMethodName);
			this.Controls.Add(this.bkgPostHeating);
			this.Controls.Add(this.bkgType);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "MethodMetadata";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Initial Method Setup";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MethodMetadata_FormClosing);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MethodMetadata_FormClosed);
			this.Load += new System.EventHandler(this.MethodMetadata_Load);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.panel2.ResumeLayout(false);
			this.panel2.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		
		// here we add variables that wont be overwritten by the windows forms designer
		ToolTip ttTemper = new ToolTip();
		/// <summary>
		/// Set by ShowDialog from its owner argument; ShowHideForMethod, the well-type helpers and
		/// the closing handler all read it, so the form must be opened through that overload.
		/// </summary>
		ScriptEditor MyOwnerScriptEditor = null;
		/// <summary>
		/// Null or empty means a new entry is being created; otherwise it is the key of the entry
		/// being edited. After a new entry is saved, it holds the new name.
		/// </summary>
		public string MethKey = null;
		/// <summary>
		/// Kept across showings of this instance, unlike the text boxes that FormClosed clears.
		/// </summary>
		private string CreatorUser = "";
		/// <summary>
		/// Written only by pbOk_Click; FormClosing uses it to choose between saving and asking
		/// before discarding.
		/// </summary>
		public bool InputValid = false;
		/// <summary>
		/// Cleared by ShowDialog after its own programmatic filling and set by every edit handler;
		/// without it set, closing neither saves nor asks.
		/// </summary>
		private bool SomethingChanged = false;

		// here comes the code that works
		public MethodMetadata()
		{
			// The InitializeComponent() call is required for Windows Forms designer support.
			InitializeComponent();
			
			SetTooltips();
		}
		
		// note: here we replace the default ShowDialog which has no parameter
		public DialogResult ShowDialog(IWin32Window owner, Dictionary<string, object> pDictMeth, string KeyInDict)
		{
			// save variables
			MyOwnerScriptEditor = (ScriptEditor) owner;
			DictMeth = pDictMeth;
			MethKey = KeyInDict;
			
			// stuff that needs to be different in case of ADD a new one or CHANGING an existing one
			double LidTemper = 0;
			if (! string.IsNullOrEmpty(MethKey)) {
				edMethodName.Text = MethKey;
				edMethodName.Select(0, 0);
				
				// The key must be present; the Dictionary indexer throws KeyNotFoundException
				// otherwise.
				object oMet = DictMeth[MethKey];
				// Exact type test: any value whose type is not exactly Method goes to the else
				// branch and is cast to PreMethod.
				if (oMet.GetType() == typeof(Method)) {
					Method m = (Method) oMet;
					ShowHideForMethod(false);
					// AutoCheck is false here, so the user cannot change the type, but setting
					// Checked still raises rbMethod_CheckedChanged, which repeats the layout and
					// enables OK.
					rbMethod.Checked = true;
					edmlMethodDescription.Text = m.description;
					edNameOfCreator.Text = m.creator;
					// Setting the well type raises cmbWellType_SelectedIndexChanged, which writes
					// 110 or 115 into the lid box; that is overwritten later by the stored value.
					SetCmbSelection(m.Variant);
					// The stored indexes go straight into SelectedIndex, so a value beyond the
					// items throws ArgumentOutOfRangeException, while -1 leaves the combo empty.
					cmbPlateType.SelectedIndex = m.PlateTyp;
					cmbFluidQuantity.SelectedIndex = m.FluidQuantity;
					rbPostHeatingOn.Checked = m.PostHeating;
					rbPostHeatingOff.Checked = !m.PostHeating;
					edStartOrTargetTemper.Text = m.StartBlockTemperature.ToString();
					LidTemper = m.StartLidTemperature;
					dateTimePickerCreated.Value = m.date;
				} else { // type=PreMethod
					PreMethod pm = (PreMethod) oMet;
					ShowHideForMethod(true);
					rbPreMethod.Checked = true;
					edmlMethodDescription.Text = pm.description;
					edNameOfCreator.Text = pm.creator;
					edStartOrTargetTemper.Text = pm.TargetBlockTemperature.ToString();
					LidTemper = pm.TargetLidTemp;
					dateTimePickerCreated.Value = pm.date;
					// A pre-method stores no well type, only the lid temperature that the well
					// type gave it: 115 °C is the 384 well type, any other the 96 well type.
					SetCmbSelection(MyOwnerScriptEditor.VARIANT[LidTemper == 115 ? 1 : 0]);
				}
				// Once an existing entry is loaded, its type is fixed, but the post-heating
				// buttons become clickable.
				rbMethod.Enabled = false;
				rbPreMethod.Enabled = false;
				rbPostHeatingOn.AutoCheck = true;
				rbPostHeatingOff.AutoCheck = true;
			} else {
				// Hides every field and lets the type buttons auto-check; OK stays disabled until
				// a type is picked.
				ShowHideForMethod(null);
				dateTimePickerCreated.Value = DateTime.Now;
				// Only a combo with exactly one item gets preselected. With the designer items,
				// that is the plate type only: the well type has two items and the fluid quantity
				// three.
				UsefulCmbSelection(cmbWellType);
				UsefulCmbSelection(cmbPlateType);
				UsefulCmbSelection(cmbFluidQuantity);
			}
			// Runs after the well-type selection so the stored lid temperature wins. For a new
			// entry, it shows 0 until a well type is chosen and writes 110 or 115.
			ed_LidTemper.Text = LidTemper.ToString();
			
			// The assignments above raised change handlers, so both flags are reset before the
			// user gets the form.
			InputValid = false;
			SomethingChanged = false;
			// Prefill the edNameOfCreator with last used name
			if (string.IsNullOrEmpty(MethKey) && (!string.IsNullOrEmpty(CreatorUser))) {
				edNameOfCreator.Text = CreatorUser;
				SomethingChanged = true;
			}
			// Blocks until the form closes; by then FormClosing has written any saved entry into
			// DictMeth and updated MethKey.
			return ShowDialog(owner);
		}
		
		#region Tooltips
		/// <summary>
		/// Each of these tooltips is fixed. The temperature tooltip lives in the ttTemper field
		/// because ShowHideForMethod replaces its text when the type changes.
		/// </summary>
		private void SetTooltips()
		{
			ToolTip ttType = new ToolTip();
			ttType.SetToolTip(this.bkgType, "Choose what type of method you want to define.");
			ToolTip ttRbPreMethod = new ToolTip();
			ttRbPreMethod.SetToolTip(this.rbPreMethod, "This method has to run before any other\n in order to set a required exactly defined start temperature (see text box below).");
			
			ToolTip ttRbMethod = new ToolTip();
			ttRbMethod.SetToolTip(this.rbMethod, "This is a \"normal\" method to process any temperature curve.");
			
			ToolTip ttName = new ToolTip();
			ttName.SetToolTip(this.edMethodName, "Enter a short and distinctive name for your mehtod.\nThe name has to be unique.");
			
			ToolTip ttDescription = new ToolTip();
			ttDescription.SetToolTip(this.edmlMethodDescription, "Enter a SHORT but clear description for your method if you like.");
			
			ToolTip ttCreator = new ToolTip();
			ttCreator.SetToolTip(this.edNameOfCreator, "Your name or ID if needed.");
			
			ToolTip ttFluid = new ToolTip();
			ttFluid.SetToolTip(this.cmbFluidQuantity, "Select the approximate quantity of the probes to analyze.");
			
			ToolTip ttPostHeatingOn = new ToolTip();
			ttPostHeatingOn.SetToolTip(this.rbPostHeatingOn, "Hold current end teperature after the method is finished.");
			
			ToolTip ttPostHeatingOff = new ToolTip();
			ttPostHeatingOff.SetToolTip(this.rbPostHeatingOff, "Stop any temperating after this method is finished and if its the last.");
			
		}
		#endregion
		
		#region Part for each Method type
		/// <summary>
		/// true lays the form out for a pre-method, false for a method, and null hides all fields
		/// for a fresh new entry. It also sets the caption and whether the well type may be
		/// changed.
		/// </summary>
		private void ShowHideForMethod(bool? IsPreMethod) // null means first call
		{
			//--- here we handle the visability depend if expert or normal user
			if (MyOwnerScriptEditor.expertToolStripMenuItem.Checked) {
				ed_LidTemper.Visible = true;
				bkgLidTemper.Visible = true;
			} else {
				ed_LidTemper.Visible = false;
				bkgLidTemper.Visible = false;
			}
			
			// dynamic captions for form situation
			if (string.IsNullOrEmpty(MethKey)) {
				this.Text = "Initial Method Setup / NEW method";
				cmbWellType.Enabled = true;
			} else {
				this.Text = "Initial Method Setup / Change metadata for EXISTING method.";
				// When editing, only a pre-method may change its well type; an existing method
				// keeps its well type locked.
				if ((IsPreMethod != null) && IsPreMethod==true) {
					cmbWellType.Enabled = true;
				} else {
					cmbWellType.Enabled = false;
				}
			}
			
			if (IsPreMethod == null) { // first invocation with no method in it
				rbPreMethod.AutoCheck = true;
				rbMethod.AutoCheck = true;
				rbPostHeatingOn.AutoCheck = true;
				rbPostHeatingOff.AutoCheck = true;
				
				// These resets raise the text and selection handlers, which set SomethingChanged;
				// ShowDialog clears the flag afterwards.
				edMethodName.Text = "";
				edmlMethodDescription.Text = "";
				cmbWellType.SelectedIndex = -1;
				cmbPlateType.SelectedIndex = -1;
				cmbFluidQuantity.SelectedIndex = -1;
				
				bkgMethodName.Visible = false;
				edMethodName.Visible = false;
				bkgNameOfCreator.Visible = false;
				edNameOfCreator.Visible = false;
				bkgMethodDescription.Visible = false;
				edmlMethodDescription.Visible = false;
				bkgDateOfCreation.Visible = false;
				dateTimePickerCreated.Visible = false;
				
				bkgWellType.Visible = false;
				cmbWellType.Visible = false;
				bkgPlateType.Visible = false;
				cmbPlateType.Visible = false;
				bkgFluidQuantity.Visible = false;
				cmbFluidQuantity.Visible = false;
				bkgPostHeating.Visible = false;
				rbPostHeatingOn.Visible = false;
				rbPostHeatingOff.Visible = false;
				bkgStartORTargetTemper.Visible = false;
				edStartOrTargetTemper.Visible = false;
				
				bkgLidTemper.Visible = false;
				ed_LidTemper.Visible = false;
			} else {
				//--- here we handle visability dependend of method type
				bool IsPreMeth = IsPreMethod.Value;
				if (IsPreMeth==true) {
					// only caption are different for pre and normal temp initialization
					bkgMethodName.Visible = true;
					edMethodName.Visible = true;
					bkgNameOfCreator.Visible = true;
					edNameOfCreator.Visible = true;
					bkgMethodDescription.Visible = true;
					edmlMethodDescription.Visible = true;
					bkgDateOfCreation.Visible = true;
					dateTimePickerCreated.Visible = true;
					
					bkgWellType.Visible = true;
					cmbWellType.Visible = true;
					bkgPlateType.Visible = false;
					cmbPlateType.Visible = false;
					bkgFluidQuantity.Visible = false;
					cmbFluidQuantity.Visible = false;
					bkgPostHeating.Visible = false;
					rbPostHeatingOn.Visible = false;
					rbPostHeatingOff.Visible = false;
					
					bkgStartORTargetTemper.Text = "target temperature °C:";
					bkgStartORTargetTemper.Visible = true;
					edStartOrTargetTemper.Visible = true;
					
					bkgLidTemper.Text = "target temperature LID °C:";
					
					// Clears the default name "Method" that the method layout inserts, so
					// switching a new entry to pre-method does not keep it; any other name is left
					// alone.
					if (string.IsNullOrEmpty(edMethodName.Text)) {
					} else if (edMethodName.Text=="Method") {
						edMethodName.Text = "";
						SomethingChanged = false;
					}
					
					// RemoveAll drops the earlier text, so only the tooltip for the current type
					// remains.
					ttTemper.RemoveAll();
					ttTemper.SetToolTip(this.edStartOrTargetTemper, "Required temperature before to start any method. Might need some minutes.");
				} else {
					// only caption are different for pre and normal temp initialization
					bkgMethodName.Visible = true;
					edMethodName.Visible = true;
					bkgNameOfCreator.Visible = true;
					edNameOfCreator.Visible = true;
					bkgMethodDescription.Visible = true;
					edmlMethodDescription.Visible = true;
					bkgDateOfCreation.Visible = true;
					dateTimePickerCreated.Visible = true;
					
					bkgPostHeating.Visible = true;
					rbPostHeatingOn.Visible = true;
					rbPostHeatingOff.Visible = true;
					
					bkgWellType.Visible = true;
					cmbWellType.Visible = true;
					bkgPlateType.Visible = true;
					cmbPlateType.Visible = true;
					bkgFluidQuantity.Visible = true;
					cmbFluidQuantity.Visible = true;
					
					bkgStartORTargetTemper.Text = "start temperature °C:";
					bkgStartORTargetTemper.Visible = true;
					edStartOrTargetTemper.Visible = true;
					
					bkgLidTemper.Text = "start temperature LID °C:";
					
					if (string.IsNullOrEmpty(edMethodName.Text)) {
						// Reset after the assignment, because setting Text raises
						// edXmlTypeInput_TextChanged, which sets the flag.
						edMethodName.Text = "Method";
						// changing by program should not count for saving
						SomethingChanged = false;
					} else if (edMethodName.Text=="") {
						edMethodName.Text = "Method";
						SomethingChanged = false;
					}
					
					ttTemper.RemoveAll();
					ttTemper.SetToolTip(this.edStartOrTargetTemper, "Exact start temperature to begin this method.");
				}
			}
		}
		
		/// <summary>
		/// Maps the well-type combo index to the owner's VARIANT array: index 1 gives VARIANT[1].
		/// No selection, or an index past the array, gives -1.
		/// </summary>
		private int GetVariantFromCmbSelection()
		{
			int Ret = -1;
			int i = cmbWellType.SelectedIndex; // should correspond to variant
			if (i >= 0 && i < MyOwnerScriptEditor.VARIANT.Length) {
				Ret = MyOwnerScriptEditor.VARIANT[i];
			}
			return Ret;
		}
		/// <summary>
		/// Inverse of GetVariantFromCmbSelection: the first array position holding the variant
		/// becomes the combo index. No match gives -1, which clears the selection.
		/// </summary>
		private void SetCmbSelection(int VariantNumber)
		{
			int SetSelectedIndexTo = -1;
			for (int i = 0; i < MyOwnerScriptEditor.VARIANT.Length; i++) {
				if (MyOwnerScriptEditor.VARIANT[i] == VariantNumber) {
					SetSelectedIndexTo = i;
					break;
				}
			}
			cmbWellType.SelectedIndex = SetSelectedIndexTo;
		}
		/// <summary>
		/// Checks fields in a fixed order and stops at the first failure, showing a modal message
		/// and focusing the field. The red back color is restored as soon as the message box
		/// returns, so it is only visible while the message is open.
		/// </summary>
		private bool EvaluateMethodData()
		{
			double dblTemp;
			
			// Method Nname is required
			if (string.IsNullOrEmpty(edMethodName.Text)) {
				edMethodName.BackColor = Color.Red;
				MessageBox.Show(this,"Method Name is required!", "Validation error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				edMethodName.Focus();
				edMethodName.BackColor = SystemColors.Window;
				return false;
			} else {
				// check for unique Method Name
				if (string.IsNullOrEmpty(MethKey)) {
					// The last non-empty creator of a new entry is remembered, and it prefills
					// later new entries.
					if (!string.IsNullOrEmpty(edNameOfCreator.Text)) {
						CreatorUser = edNameOfCreator.Text;
					}
					if (!string.IsNullOrEmpty(CreatorUser)) {
						edNameOfCreator.Text = CreatorUser;
						SomethingChanged = true;
					}
					
					// Uses the dictionary's own key comparison; a new entry may not reuse any
					// existing name.
					if (DictMeth.ContainsKey(edMethodName.Text)) {
						edMethodName.BackColor = Color.Red;
						MessageBox.Show(this,@"Method Name already exist! In case you want to change some method data of an EXISTING Method, close this window and then select Menu: ""Initial Method Setup"".", "Validation error",
						                MessageBoxButtons.OK, MessageBoxIcon.Error);
						edMethodName.Focus();
						edMethodName.BackColor = SystemColors.Window;
						return false;
					}
				} else {
					// only if new Name is given for a method, we have to check if this Name is in use
					if (MethKey != edMethodName.Text) {
						if (DictMeth.ContainsKey(edMethodName.Text)) {
							edMethodName.BackColor = Color.Red;
							MessageBox.Show(this,"Name already exist for another Pre-/Method! Enter another name!", "Validation error", MessageBoxButtons.OK, MessageBoxIcon.Error);
							edMethodName.Focus();
							edMethodName.BackColor = SystemColors.Window;
							return false;
						}
					}
				}
				
				// Start-/Target-Temperature is required
				if (string.IsNullOrEmpty(edStartOrTargetTemper.Text)) {
					edStartOrTargetTemper.BackColor = Color.Red;
					MessageBox.Show(this,"Start-/Target-Temperature is missing!", "Validation error", MessageBoxButtons.OK, MessageBoxIcon.Error);
					edStartOrTargetTemper.Focus();
					edStartOrTargetTemper.BackColor = SystemColors.Window;
					return false;
				} else {
					dblTemp = -999;
					try {
						dblTemp = Convert.ToDouble(edStartOrTargetTemper.Text);
					} catch {
						edStartOrTargetTemper.BackColor = Color.Red;
						MessageBox.Show(this,"Start-/Target-Temperature is invalid: " + edStartOrTargetTemper.Text, "Validation error", MessageBoxButtons.OK, MessageBoxIcon.Error);
						edStartOrTargetTemper.Focus();
						edStartOrTargetTemper.BackColor = SystemColors.Window;
						return false;
					}
					
					// Start-/Target-Temperature must be in allowed range
					if ((dblTemp < MinTargTemper) | (dblTemp > MaxTargTemper)) {
						//in manual: 4.0..99.0°C; 0.1°C resolution
						edStartOrTargetTemper.BackColor = Color.Red;
						MessageBox.Show(this,"Start-/Target-Temperature is out of range: " + dblTemp.ToString(), "Validation error", MessageBoxButtons.OK, MessageBoxIcon.Error);
						edStartOrTargetTemper.Focus();
						edStartOrTargetTemper.BackColor = SystemColors.Window;
						return false;
					} else if (!double.TryParse(ed_LidTemper.Text, out dblTemp)) {
						// LID temperature must be a number
						ed_LidTemper.BackColor = Color.Red;
						MessageBox.Show(this,"LID-Temperature is invalid: " + ed_LidTemper.Text, "Validation error", MessageBoxButtons.OK, MessageBoxIcon.Error);
						ed_LidTemper.Focus();
						ed_LidTemper.BackColor = SystemColors.Window;
						return false;
					} else if (cmbWellType.SelectedIndex < 0) {
						// Well Type is required
						cmbWellType.BackColor = Color.Red;
						MessageBox.Show(this,"Well Type has to be selected!", "Validation error", MessageBoxButtons.OK, MessageBoxIcon.Error);
						cmbWellType.Focus();
						cmbWellType.BackColor = SystemColors.Window;
						return false;
					} else {
						if (rbMethod.Checked) {
							// Plate Type is required
							if (cmbPlateType.SelectedIndex < 0) {
								cmbPlateType.BackColor = Color.Red;
								MessageBox.Show(this,"Plate Type has to be selected!", "Validation error", MessageBoxButtons.OK, MessageBoxIcon.Error);
								cmbPlateType.Focus();
								cmbPlateType.BackColor = SystemColors.Window;
								return false;
							}
							
							// Fluid Quantity is required if variant 96
							if (cmbFluidQuantity.SelectedIndex < 0) {
								// Fluid quantity is required only for well-type index 0. For index
								// 1, cmbWellType_SelectedIndexChanged hides that combo, so an
								// empty selection passes.
								if (cmbWellType.SelectedIndex == 0) {
									cmbFluidQuantity.BackColor = Color.Red;
									MessageBox.Show(this,"Fluid Quantity has to be selected!", "Validation error", MessageBoxButtons.OK, MessageBoxIcon.Error);
									cmbFluidQuantity.Focus();
									cmbFluidQuantity.BackColor = SystemColors.Window;
									return false;
								}
							}
							
							// Keep temp after Method? is required
							if ( ! ((rbPostHeatingOn.Checked) | (rbPostHeatingOff.Checked)) ) {
								MessageBox.Show(this,"Select if temperature after method should be kept!", "Validation error", MessageBoxButtons.OK, MessageBoxIcon.Error);
								return false;
							}
						}
						
						return true;
					}
				}
			}
		}
		private object WndDataToDict()
		{
			object Ret = null;
			
			//--- here we handle common variables
			Method m = new Method();
			m.MethodName = edMethodName.Text;
			if (!string.IsNullOrEmpty(edNameOfCreator.Text)) {
				m.creator = edNameOfCreator.Text;
			}
			if (! string.IsNullOrEmpty(edmlMethodDescription.Text)) {
				m.description = edmlMethodDescription.Text;
			}
			m.date = dateTimePickerCreated.Value;
			
			// handle differing variables
			if (rbPreMethod.Checked) {
				// The common values are collected in the Method first and copied over, so both
				// types get the same name, creator, description and date.
				PreMethod pm = new PreMethod();
				pm.MethodName = m.MethodName;
				pm.description = m.description;
				pm.creator = m.creator;
				pm.date = m.date;
				pm.description = m.description;
				
				pm.TargetBlockTemperature = Convert.ToDouble(edStartOrTargetTemper.Text);
				pm.TargetLidTemp = Convert.ToDouble(ed_LidTemper.Text);
				
				Ret = pm;
			} else {
				m.StartBlockTemperature = Convert.ToDouble(edStartOrTargetTemper.Text);
				m.Variant = GetVariantFromCmbSelection();
				m.PlateTyp = cmbPlateType.SelectedIndex;
				m.FluidQuantity = cmbFluidQuantity.SelectedIndex;
				m.PostHeating = rbPostHeatingOn.Checked;
				
				m.StartLidTemperature = Convert.ToDouble(ed_LidTemper.Text);
				// transferring data only possible when method will be changed
				if (! string.IsNullOrEmpty(MethKey)) {
					// When editing, the type buttons are disabled, so the stored entry reached
					// here is the Method the form was filled from. Its PID set and steps carry
					// over, since this form does not edit them.
					m.PidSet = ((Method) DictMeth[MethKey]).PidSet;
					m.Steps = ((Method) DictMeth[MethKey]).Steps;
				}
				Ret = m;
			}
			
			return Ret;
		}
		#endregion
		
		/// <summary>
		/// Preselects the only item of a combo that has nothing shown; a combo with two or more
		/// items is left for the user.
		/// </summary>
		private void UsefulCmbSelection(ComboBox cmb)
		{
			if (cmb==null) {
				return;
			}
			
			if (string.IsNullOrEmpty(cmb.Text)) {
				if (cmb.Items.Count==1) {
					cmb.SelectedIndex=0;
				}
			}
		}
		
		#region Events
		/// <summary>
		/// Unchecking the other button also raises its handler, so only the button that became
		/// checked acts. This is what enables OK for a new entry.
		/// </summary>
		private void rbPreMethod_CheckedChanged(object sender, EventArgs e)
		{
			if ((sender as RadioButton).Checked) {
				ShowHideForMethod(true);
				pbOk.Enabled = true;
			}
		}
		private void rbMethod_CheckedChanged(object sender, EventArgs e)
		{
			if ((sender as RadioButton).Checked) {
				ShowHideForMethod(false);
				pbOk.Enabled = true;
			}
		}
		
		/// <summary>
		/// Shared by the name, creator and description text boxes; an empty text passes without
		/// marking a change.
		/// </summary>
		private void edXmlTypeInput_TextChanged(object sender, EventArgs e)
		{
			string AktString = (sender as TextBox).Text;
			if (!string.IsNullOrEmpty(AktString)) {
				// Removing a character raises this handler again. A failing text therefore loses
				// the character before the caret, the one just typed (the last one when the caret
				// stands at the start, as after setting Text), per pass until it matches or is
				// empty. At 100 characters one is dropped, so at most 99 remain.
				if ((!Regex.Match(AktString, REGEXMATCHSTRINGCREATOR).Success) | (AktString.Length >= MAXZEICHENCREATOR)) {
					(sender as TextBox).Select(((sender as TextBox).SelectionStart > 0) ? (sender as TextBox).SelectionStart - 1 : AktString.Length - 1, 1);
					(sender as TextBox).SelectedText = "";
				} else {
					SomethingChanged = true;
				}
			}
		}
		
		/// <summary>
		/// Index 0 shows the fluid-quantity row only for a method and sets the lid default to 110.
		/// Index 1 hides that row and sets 115. Index -1 only marks the change.
		/// </summary>
		private void cmbWellType_SelectedIndexChanged(object sender, EventArgs e)
		{
			SomethingChanged = true;
			int i = cmbWellType.SelectedIndex;
			if (i == 0) {
				// ComboBox96
				if (rbMethod.Checked) {
					cmbFluidQuantity.Show();
					bkgFluidQuantity.Show();
				}
				ed_LidTemper.Text = "110";
			}
			if (i == 1) {
				// ComboBox384
				cmbFluidQuantity.Hide();
				bkgFluidQuantity.Hide();
				ed_LidTemper.Text = "115";
			}
		}
		
		private void cmbPlateType_SelectedIndexChanged(object sender, EventArgs e)
		{
			SomethingChanged = true;
		}
		
		private void cmbFluidQuantity_SelectedIndexChanged(object sender, EventArgs e)
		{
			SomethingChanged = true;
		}
		
		private void rbPostHeatingOn_CheckedChanged(object sender, EventArgs e)
		{
			SomethingChanged = true;
		}
		private void rbPostHeatingOff_CheckedChanged(object sender, EventArgs e)
		{
			SomethingChanged = true;
		}
		
		/// <summary>
		/// Also wired to the lid temperature box, so edits to either temperature mark the form as
		/// changed.
		/// </summary>
		private void edStartOrTargetTemper_TextChanged(object sender, EventArgs e)
		{
			SomethingChanged = true;
		}
		
		private void dateTimePickerCreated_ValueChanged(object sender, EventArgs e)
		{
			SomethingChanged = true;
		}
		
		/// <summary>
		/// Close raises FormClosing, which saves only if something changed; an unchanged form
		/// closes without writing anything.
		/// </summary>
		private void pbOk_Click(object sender, EventArgs e)
		{
			InputValid = EvaluateMethodData();
			if (InputValid) {
				// A pre-method has no step table, which would otherwise stay shown (and fail the
				// table check on saving) after its setup.
				ScriptEditor.EnableDataGridView(!rbPreMethod.Checked);
				Close();
			}
		}
		#endregion

		#region Window Events
		private void MethodMetadata_Load(object sender, EventArgs e)
		{
			
		}
		
		/// <summary>
		/// The message box result is stored in the form's DialogResult. Cancel keeps the form open;
		/// OK closes it without saving.
		/// </summary>
		private void MethodMetadata_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (SomethingChanged) {
				if (!InputValid) {
					DialogResult = MessageBox.Show("Close without saving?","Method Data", MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2);
					if (DialogResult == DialogResult.Cancel) {
						e.Cancel = true;
						return;
					} else if (DialogResult == DialogResult.OK) {
						e.Cancel = false;
						return;
					}
				}
				
				// something changed and accepted, lets save
				MyOwnerScriptEditor.bgHasToSave = true;
				object entry = WndDataToDict();
				
				if (string.IsNullOrEmpty(MethKey)) {
					// create new method
					DictMeth.Add(edMethodName.Text, entry);
					
					// The owner's DisableCmbFluidEvents flag is set only while its method combo
					// box is changed here and cleared right after.
					MyOwnerScriptEditor.DisableCmbFluidEvents = true;
					MyOwnerScriptEditor.cB_method.Items.Add(edMethodName.Text);
					// Index of the item just appended: with three items, it is 2.
					int NewIndex = MyOwnerScriptEditor.cB_method.Items.Count - 1; // 0-Index Überlauf durch -1
					MyOwnerScriptEditor.activMethod = NewIndex;
					MyOwnerScriptEditor.cB_method.SelectedIndex = NewIndex;
					MyOwnerScriptEditor.DisableCmbFluidEvents = false;
					
					// Lets callers reading MethKey after the dialog find the new entry.
					MethKey = edMethodName.Text;
				} else {
					// update existing one
					DictMeth.Remove(MethKey);
					DictMeth.Add(edMethodName.Text, entry);
					MyOwnerScriptEditor.cB_method.Items[MyOwnerScriptEditor.cB_method.SelectedIndex] = edMethodName.Text;
				}
			}
		}
		
		/// <summary>
		/// Returns the controls to the state InitializeComponent gives them, with AutoCheck off and
		/// nothing checked. The next ShowDialog can then set the type programmatically without the
		/// user changing it. CreatorUser is kept.
		/// </summary>
		private void MethodMetadata_FormClosed(object sender, FormClosedEventArgs e)
		{
			// reset radioButtons, so they have no groundstate
			rbPreMethod.Enabled = true;
			rbMethod.Enabled = true;
			rbPreMethod.AutoCheck = false;
			rbMethod.AutoCheck = false;
			// Unchecking raises the type handlers, which ignore unchecked buttons, so OK stays
			// disabled.
			rbPreMethod.Checked = false;
			rbMethod.Checked = false;
			rbPostHeatingOn.AutoCheck = false;
			rbPostHeatingOff.AutoCheck = false;
			rbPostHeatingOn.Checked = false;
			rbPostHeatingOff.Checked = false;
			
			pbOk.Enabled = false;
			
			// clear existing data from former Wnd usage
			edMethodName.Text = "";
			edmlMethodDescription.Text = "";
			edNameOfCreator.Text = "";
			// Setting -1 raises the selection handlers, whose SomethingChanged is cleared again by
			// the next ShowDialog.
			cmbWellType.SelectedIndex = -1;
			cmbPlateType.SelectedIndex = -1;
			cmbFluidQuantity.SelectedIndex = -1;
		}
		#endregion
	}
}
