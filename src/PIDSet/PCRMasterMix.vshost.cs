/*
 * Defines the classes that XmlSerializer maps to and from XML: PID gain entries, name/value
 * parameter sets, and method sets built from pre-methods, methods and their steps. A MethodSet
 * holds lists of PreMethod and Method. Each Method holds its Step list and a PIDSet.PIDSet, and
 * each Step carries an integer written as PIDNumber. Read-only *Specified properties decide which
 * optional members get written. A modal dialog hashes a typed password with SHA-512 and sets PwOk
 * by comparing the digest against PwHash.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace PIDSet
{
    public class PID
    {
        [XmlAttribute(AttributeName = "number")] public int number { get; set; }
        [XmlElement(ElementName = "PHeating", IsNullable = false)] public int PHeating { get; set; }
        [XmlElement(ElementName = "PCooling", IsNullable = false)] public int PCooling { get; set; }
        [XmlElement(ElementName = "IHeating", IsNullable = false)] public int IHeating { get; set; }
        [XmlElement(ElementName = "ICooling", IsNullable = false)] public int ICooling { get; set; }
        [XmlElement(ElementName = "DHeating", IsNullable = false)] public int DHeating { get; set; }
        [XmlElement(ElementName = "DCooling", IsNullable = false)] public int DCooling { get; set; }
        [XmlElement(ElementName = "PLid", IsNullable = false)] public int PLid { get; set; }
        [XmlElement(ElementName = "ILid", IsNullable = false)] public int ILid { get; set; }
    }
}

namespace QuadeTro
{
    /// <summary>
    /// Root of a name/value parameter document; each Parameter becomes a repeated &lt;Parameter&gt;
    /// element directly under &lt;ParameterSet&gt;, with no wrapping list element.
    /// </summary>
    [Serializable]
    [XmlRoot("ParameterSet")]
    public class ParameterSet
    {
        [XmlElement("Parameter")] public List<Parameter> Parameters { get; set; }
    }

    public class Parameter
    {
        /// <summary>
        /// Name is a plain string, so the serializer does not restrict it to these enum values.
        /// </summary>
        public enum Parametername
        {
            MethodsXML,
            PIDXML
        }
        [XmlAttribute("parameterType")] public string ParameterType { get; set; }
        [XmlAttribute("name")] public string Name { get; set; }
        /// <summary>
        /// The value is written as &lt;String&gt;text&lt;/String&gt;, because Strings maps
        /// ElementText to the element's text content rather than to a child element.
        /// </summary>
        [XmlElement("String")] public Strings String { get; set; }
    }

    public class Strings
    {
        [System.Xml.Serialization.XmlText()] public string ElementText { get; set; }
    }

    public class ExpertModePwDlg : Form
    {
        private IContainer components = null;
        private TextBox textBox1;
        private Button pbOk;

        // SHA-512 hash of the expert mode password
        readonly byte[] PwHash = new byte[64];
        /// <summary>
        /// Starts false and is set only in pbOk_Click, so closing with Escape or the window frame
        /// leaves it false; callers read it after the dialog closes.
        /// </summary>
        public bool PwOk = false;
        public ExpertModePwDlg()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// AcceptButton is pbOk, so pressing Enter in the text box runs the same hash check as
        /// clicking OK; UseSystemPasswordChar masks the typed characters.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(ExpertModePwDlg));
            this.textBox1 = new TextBox();
            this.pbOk = new Button();
            this.SuspendLayout();
            //
            // textBox1
            //
            this.textBox1.Location = new Point(26, 34);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new Size(222, 20);
            this.textBox1.TabIndex = 0;
            this.textBox1.UseSystemPasswordChar = true;
            this.textBox1.KeyPress += new KeyPressEventHandler(this.textBox1_KeyPress);
            //
            // pbOk
            //
            this.pbOk.Location = new Point(254, 32);
            this.pbOk.Name = "pbOk";
            this.pbOk.Size = new Size(47, 23);
            this.pbOk.TabIndex = 1;
            this.pbOk.Text = "OK";
            this.pbOk.UseVisualStyleBackColor = true;
            this.pbOk.Click += new EventHandler(this.pbOk_Click);
            //
            // ExpertModePwDlg
            //
            this.AcceptButton = this.pbOk;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(313, 99);
            this.Controls.Add(this.pbOk);
            this.Controls.Add(this.textBox1);
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ExpertModePwDlg";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Password for Expert Mode";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private string GetPassword()
        {
            return textBox1.Text.ToString();
        }

        private void textBox1_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Character 27 is Escape; the dialog closes without touching PwOk.
            if (e.KeyChar == 27)
                Close();
        }

        private void pbOk_Click(object sender, EventArgs e)
        {
            // UTF-8 bytes of the exact text are hashed, so case and any leading or trailing spaces
            // change the digest.
            var input = System.Text.Encoding.UTF8.GetBytes(GetPassword());
            var sha512hashstring = System.Security.Cryptography.SHA512.Create();
            var result = sha512hashstring.ComputeHash(input);

            var bOk = true;
            // SHA-512 yields 64 bytes, which matches PwHash's length, so every index is in range.
            // The loop stops at the first differing byte: if byte 5 differs, bOk becomes false and
            // bytes 6 to 63 are never checked.
            for (var i = 0; i < result.Length; i++)
            {
                if (result[i] == PwHash[i])
                    continue;
                bOk = false;
                break;
            }

            // Close runs whether or not the password matched; the outcome is passed back only
            // through PwOk.
            PwOk = bOk;
            Close();
        }
    }

    /// <summary>
    /// Holds one PreMethod and one Method, both created up front so callers can fill them in
    /// without null checks; it carries no XML attributes.
    /// </summary>
    class TempMethodSet
    {
        public enum Methodtyp
        {
            PreMethod, Method
        }
        public PreMethod PreMethod = new PreMethod();
        public Method Method = new Method();
    }

    [XmlRoot]
    public class MethodSet
    {
        /// <summary>
        /// Both lists start empty rather than null, so callers can Add at once; an empty list
        /// writes no elements.
        /// </summary>
        public MethodSet()
        {
            PreMethods = new List<PreMethod>();
            Methods = new List<Method>();
        }

        [System.Xml.Serialization.XmlElement(ElementName = "DeleteMethods", IsNullable = true)]
        public DeleteMethods DeleteMethods { get; set; }


        [System.Xml.Serialization.XmlElement(ElementName = "DeleteAllMethods", IsNullable = true)]
        public bool? DeleteAllMethods;

        /// <summary>
        /// XmlSerializer writes DeleteMethods only when this is true, so a DeleteMethods list is
        /// left out whenever DeleteAllMethods is true, and also when it is null.
        /// </summary>
        [XmlIgnore] public bool DeleteMethodsSpecified => !(DeleteAllMethods == true) && this.DeleteMethods != null;
        /// <summary>
        /// DeleteAllMethods appears in the output only when true; false and null both leave the
        /// element out.
        /// </summary>
        [XmlIgnore] public bool DeleteAllMethodsSpecified => DeleteAllMethods == true;

        /// <summary>
        /// PreMethod and Method entries are written as repeated elements directly under the root,
        /// with no wrapper element.
        /// </summary>
        [System.Xml.Serialization.XmlElement(ElementName = "PreMethod", IsNullable = false)]
        public List<PreMethod> PreMethods { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "Method", IsNullable = false)]
        public List<Method> Methods { get; set; }
    }

    public class PreMethod
    {
        public PreMethod()
        {
        }
        public PreMethod(string methodName)
        {
            MethodName = methodName;
        }

        [System.Xml.Serialization.XmlAttribute(AttributeName = "methodName")]
        public string MethodName { get; set; }

        [System.Xml.Serialization.XmlAttribute(AttributeName = "creator")]
        public string creator { get; set; }

        [System.Xml.Serialization.XmlAttribute(AttributeName = "description")]
        public string description { get; set; }

        /// <summary>
        /// The creator attribute is left out when creator is null or empty.
        /// </summary>
        [XmlIgnore]
        public bool creatorSpecified => !string.IsNullOrEmpty(creator);

        /// <summary>
        /// DateTime is not nullable, so dateTime is always written, as default(DateTime) if it was
        /// never set.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute(AttributeName = "dateTime")]
        public DateTime date { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "TargetBlockTemperature", IsNullable = false)]
        public double TargetBlockTemperature { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "TargetLidTemp", IsNullable = false)]
        public double TargetLidTemp { get; set; }
    }

    public class Method
    {
        /// <summary>
        /// Both constructors create an empty Steps list and a fresh PIDSet.PIDSet, so neither is
        /// null on a newly built Method.
        /// </summary>
        public Method()
        {
            Steps = new List<Step>();
            PidSet = new PIDSet.PIDSet();
        }
        public Method(string methodName)
        {
            Steps = new List<Step>();
            PidSet = new PIDSet.PIDSet();
            MethodName = methodName;
        }

        [System.Xml.Serialization.XmlAttribute(AttributeName = "methodName")]
        public string MethodName { get; set; }

        [System.Xml.Serialization.XmlAttribute(AttributeName = "creator")]
        public string creator { get; set; }

        [System.Xml.Serialization.XmlAttribute(AttributeName = "description")]
        public string description { get; set; }

        [XmlIgnore]
        public bool creatorSpecified => !string.IsNullOrEmpty(creator);

        [System.Xml.Serialization.XmlAttribute(AttributeName = "dateTime")]
        public DateTime date { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "Variant", IsNullable = false)]
        public int Variant { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "PlateType", IsNullable = false)]
        public int PlateTyp { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "FluidQuantity", IsNullable = false)]
        public int FluidQuantity { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "PostHeating", IsNullable = false)]
        public bool PostHeating { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "StartBlockTemperature", IsNullable = false)]
        public double StartBlockTemperature { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "StartLidTemperature", IsNullable = false)]
        public double StartLidTemperature { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "Step", IsNullable = false)]
        public List<Step> Steps { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "PIDSet", IsNullable = false)]
        public PIDSet.PIDSet PidSet { get; set; }
    }

    public class Step
    {
        [System.Xml.Serialization.XmlElement("Number")]
        public int Number { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "Slope", IsNullable = false)]
        public double Slope { get; set; }

        /// <summary>
        /// The XML name PlateauTemperature maps to BlockTemperature; changing the element name
        /// would stop existing files from filling this property.
        /// </summary>
        [System.Xml.Serialization.XmlElement("PlateauTemperature")]
        public double BlockTemperature { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "PlateauTime", IsNullable = false)]
        public double PlateauTime { get; set; }

        //***************** Overshoot******************
        [System.Xml.Serialization.XmlElement(ElementName = "OverShootSlope1", IsNullable = false)]
        public double OverShootSlope1 { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "OverShootTemperature", IsNullable = false)]
        public double OverShootTemperature { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "OverShootTime", IsNullable = false)]
        public double OverShootTime { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "OverShootSlope2", IsNullable = false)]
        public double OverShootSlope2 { get; set; }

        //************* flow control *********

        [System.Xml.Serialization.XmlElement("GotoNumber")]
        public int GotoNumber { get; set; }
        [System.Xml.Serialization.XmlElement("LoopNumber")]
        public int LoopNumber { get; set; }

        /// <summary>
        /// Written as PIDNumber even though the property is named PIDSet.
        /// </summary>
        [System.Xml.Serialization.XmlElement("PIDNumber")]
        public int PIDSet { get; set; }

        [System.Xml.Serialization.XmlElement("LidTemp")]
        public int LidTemp { get; set; }
    }

    public class DeleteMethods
    {
        /// <summary>
        /// Each name becomes its own repeated &lt;MethodName&gt; element inside
        /// &lt;DeleteMethods&gt;.
        /// </summary>
        [System.Xml.Serialization.XmlElement(ElementName = "MethodName", IsNullable = true)]
        public List<string> MethodName;

    }

    /// <summary>
    /// Plain public fields with no XML attributes. Type is an int, so OvershootType values must be
    /// cast to store them there.
    /// </summary>
    public class OverShoot
    {
        public enum OvershootType
        {
            HeatUp,
            CoolDown
        }

        public int Type;
        public double FluidQuantity;
        public double Slope1;
        public double Temper;
        public double Time;
        public double OsAreaFix;

        public double xCalcAreaCurve;
        public double bCalcAreaCurve;
        public double cCalcAreaCurve;
        public double Slope2;
        public string Name;
    }
}
