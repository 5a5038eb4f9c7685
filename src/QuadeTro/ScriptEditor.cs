/*
 * A Windows Forms editor for sets of temperature methods. Each set holds methods, whose steps are
 * edited in a bound grid and drawn on a chart, and pre-methods, which carry only target
 * temperatures. Sets are loaded from XML files or parameter-set strings, checked against a schema
 * from the resources and kept by name in dMethodSet, while the steps of each method live in their
 * own DataTable in Source_DataTable (index 0 is the column template; combo item i uses table i+1).
 * Changing the method combo writes the grid back into the method being left before it binds the
 * next table, and saving does the same for the current method before the whole set is serialized.
 * Cell, row and text-box handlers check typed and pasted input against patterns and limits; in
 * normal mode each validated row also gets overshoot values, computed from the fluid-quantity
 * models built in the constructor.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Schema;
using System.IO;
using System.Xml.Serialization;
using System.Text.RegularExpressions;
using System.Globalization;//ok
using System.Diagnostics;
using System.Drawing;//ok


namespace QuadeTro
{
    /// <summary>
    /// Hauptklasse Script-Editor
    /// </summary>
    public class ScriptEditor : Form
    {
        #region Felder
        //Methode vom Typ PreMethod oder Method
        public enum Methodtyp { PreMethod, Method }

        //beide User-Modi ("normal" und "expert")
        private enum Mode { Normal, Expert }

        //Liste mit überschussigen Methoden in dMethodSet (key)
        private static List<string> deleteList = new List<string>();



        //MaxZahlenWerte 
        const double PLATTEMP_MAX_INCL = 99;
        /// <summary>
        /// Upper limits, inclusive, for typed and pasted cell values: overshoot temperature 12,
        /// overshoot time 9, loops 100 and lid 115. PLATTEMP_MAX_INCL above (99) is read both by
        /// the paste checks and by ValidateDataTableCellInput.
        /// </summary>
        const int OVERSHOOTTEMP_MAX_INCL = 12;
        const int OVERSHOOTTIME_MAX_INCL = 9;
        const int LOOP_MAX_INCL = 100;
        /// <summary>
        /// Matches an empty text or a single digit from 1 to 9. A pid cell therefore takes at most
        /// one digit and never 0, and typing a second digit makes the predicted text fail, so the
        /// key is refused.
        /// </summary>
        const string PID_PATTERN = @"^[1-9]?$";
        const int LID_MAX_INCL = 115;

        //Attribute Data Grid View (für die Step-Tabelle)
        const string COLNAME_STEP = "step";
        /// <summary>
        /// Each name is used both as the DataTable column name and as the grid header, where \n
        /// splits the header over two lines. Code reaches the columns by these names and also by
        /// index, so the order of the Columns.Add calls in DataTableStyle must stay as it is: step
        /// 0, slope 1, plateau temp 2, plateau time 3, overshoot slope 1 4, overshoot temp 5,
        /// overshoot time 6, overshoot slope 2 7, go to 8, loops 9, pid 10, LID 11.
        /// </summary>
        const string COLNAME_SLOPE = "slope\nin K/s"; //\nin °C/sek
        const string COLNAME_PLAT_TEMP_LONG = "plateau temperature\nin °C";
        const string COLNAME_PLAT_TEMP = "plateau temp.\nin °C";
        const string COLNAME_PLAT_TIME = "plateau time\nin s";
        const string COLNAME_OVER_SLOPE1 = "overshoot slope 1\nin K/s";
        const string COLNAME_OVER_TIME = "overshoot time\nin s";
        const string COLNAME_OVER_TEMP = "overshoot temp\nin °C";
        const string COLNAME_OVER_SLOPE2 = "overshoot slope 2\nin K/s";//\nin °C/sek
        const string COLNAME_GOTO = "go to step";
        const string COLNAME_LOOPS = "loops";
        const string COLNAME_PID = "pid";
        const string COLNAME_LID = "LID";

        //Maximalwerte der Textfelder (Starttemperatur, Ersteller)
        const int INTSTARTTEMP = 99;
        /// <summary>
        /// Limits for the two start temperature boxes. The key-press and paste checks refuse block
        /// values above 99 and lid values above 115; tB_Validating sets the lower bounds, 4 and 30.
        /// </summary>
        const int INTSTARTTEMPLID = 115;
        /// <summary>
        /// Creator text may hold only letters, digits, spaces and the characters ( ) . , / + - _.
        /// tB_description_TextChanged applies the same pattern to the description box.
        /// </summary>
        const string REGEXMATCHSTRINGCREATOR = @"^[a-zA-Z0-9 ()\.,/+\-_]*$";
        const int MAXZEICHENCREATOR = 100;
        const double MinTemperDiff = 1;

        //Strings für input-methodetype zu Validieren (Setzen von Error-Provider)
        private string slopePattern = @"^[0-9]?[0-9]?(\" + CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator[0] + @"[0-9]?[0-9]?)?$";
        /// <summary>
        /// Not a constant. cB_method_SelectedIndexChanged sets it to 4.4 or 5.0 according to the
        /// selected method's variant, and both the paste checks and ValidateDataTableCellInput read
        /// the current value.
        /// </summary>
        private double SLOPE_MAX_INCL = 4.4;
        /// <summary>
        /// Plateau temperature allows up to three integer digits and one decimal, e.g. "95.5". The
        /// upper bound of 99 is checked separately.
        /// </summary>
        private string platTempPattern = @"^[0-9]?[0-9]?[0-9]?(\" + CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator[0] + @"[0-9]?)?$";
        /// <summary>
        /// Plateau time allows up to five integer digits and one decimal, e.g. "99999.9". No
        /// numeric maximum is applied to this column anywhere in the checks.
        /// </summary>
        private string platTimePattern = @"^[0-9]?[0-9]?[0-9]?[0-9]?[0-9]?(\" + CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator[0] + @"[0-9]?)?$";
        /// <summary>
        /// Overshoot temperature allows two integer digits and one decimal. Overshoot time, next,
        /// allows one integer digit and one decimal, e.g. "9.5". Both are also bounded by
        /// OVERSHOOTTEMP_MAX_INCL and OVERSHOOTTIME_MAX_INCL.
        /// </summary>
        private string overShootTempPattern = @"^[0-9]?[0-9]?(\" + CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator[0] + @"[0-9]?)?$";
        private string overShootTimePattern = @"^[0-9]?(\" + CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator[0] + @"[0-9]?)?$";

        //Clipboard
        private TempClipboard ClipboardTempCell = new TempClipboard();

        //Data Table (Dt-Liste: Quellen für Table-Eigenschaften aller Methodents im Methods-Set)
        private List<DataTable> Source_DataTable = new List<DataTable>();
        /// <summary>
        /// The grid is bound to this BindingSource rather than to a table. Switching methods only
        /// changes its DataSource, so the grid columns set up in DataTableStyle are kept.
        /// Source_DataTable above holds the template at index 0 and the steps of combo item i at
        /// index i+1.
        /// </summary>
        private BindingSource binding = new BindingSource();
        /// <summary>
        /// Index into Source_DataTable of the bound table. It starts at 1, the first method table,
        /// because index 0 is the template.
        /// </summary>
        private int activDataTable = 1;

        //Farbe für falsch-Input in xml-input-filed
        private Color failcolor = Color.Tomato;

        //Mouse-Position für KontextMenü (Insert Row)
        Point HitTestPoint = new Point();

        //Boolsche Felder 

        //für Berechnen und Erstellen der Chart berachten
        bool skipDraw = false;

        /// <summary>
        /// Set by ValidateDataTableCellInput whenever a non-empty cell passes CellValidating, and
        /// cleared by ToXML after serializing. FormClosing asks for confirmation while it is set.
        /// </summary>
        public bool bgHasToSave = false;  // variable flag for saving the data

        #endregion //Felder

        #region Eigenschaften
        // properties
        public int[] VARIANT = new int[] { 960000, 3840000 };     // variants of method data
        #endregion // Eigenschaften

        #region Attribute und Felder aus Methods.cs
        private System.ComponentModel.IContainer components = null;
        
        /// <summary>
        /// Checked first thing in DataCellVerify_KeyPress; while it is false, keys typed into grid
        /// cells go unchecked.
        /// </summary>
        private bool SecurityToken = true;
        /// <summary>
        /// The assembly version string. The constructor appends it to the window title, and the
        /// About box shows it.
        /// </summary>
        private string versionnr = System.Reflection.Assembly.GetAssembly(typeof(ScriptEditor)).GetName().Version.ToString();
        private string uName = "";
        private bool noSave = false;
        /// <summary>
        /// Every entry of the loaded set, keyed by name, holding a Method or a PreMethod object.
        /// The same names are the items of cB_method, so cB_method.Text serves as the key
        /// throughout. Load_MethodSet fills it and DeleteMethodAndReload removes from it.
        /// </summary>
        private Dictionary<string, object> dMethodSet = new Dictionary<string, object>(); 
        /// <summary>
        /// Set once the expert password dialog accepts. Later switches to expert mode in the same
        /// form skip the dialog.
        /// </summary>
        private bool ExpertPwSession = false;
        /// <summary>
        /// Raised by XmlValidationEvent during XmlDocument.Validate. Each loader reads it right
        /// after validating and resets it before returning, so the next load starts clean.
        /// </summary>
        private bool XmlError = false;
        /// <summary>
        /// Set by cB_method_SelectedIndexChanged when the table being left is incomplete. NewMethod
        /// and RenameMethod refuse to continue while it is set.
        /// </summary>
        private bool bCheckError = false;

        //Attribute
        private string fileDialog = "xml files (*.xml)|*.xml";
        /// <summary>
        /// Combo index of the method whose steps are in the bound table.
        /// cB_method_SelectedIndexChanged reads it as the previous method before updating it.
        /// </summary>
        public int activMethod = 0;

        //DefineMethod Dialogfenster
        private MethodMetadata MetaDataDlg = new MethodMetadata();

        /// <summary>
        /// When true, the next run of cB_method_SelectedIndexChanged skips its save-and-check part
        /// and clears the flag. It is set before a selection change that must not validate again,
        /// such as the jump back to the previous method.
        /// </summary>
        private bool bgIsCheckErrorHelper = false;
        public bool DisableCmbFluidEvents = false;  //notwendig weil der cmb.SeletedIndexChanged Event auch beim beladen des cmb-fluid ausgelöst wird, notwendig aber um zu verifizieren ob der index geändert wurde (by user) oder nur das Formular initialisiert wird.
        #endregion // Attribute und Felder aus Methods.cs

        #region attribute sonstige

        

        /// <summary>
        /// Estimated run time, in seconds, of the drawn method. DrawChartNew sets it and the reset
        /// paths set it to 0; chart_Paint and SetMethodGuiElements format it for the labels.
        /// </summary>
        private double totalseconds = 0;

        // tool tipps
        private ToolTip tt = new ToolTip();

        #endregion // attribute sonstige


        #region Methoden

        /// <summary>
        /// Builds the overshoot model list first, then the designer controls, then the step table
        /// and the chart, in that order. DataTableStyle and InitChart use controls that
        /// InitializeComponent creates, so it must run before them. The static scriptEditor is
        /// pointed at this instance for EnableDataGridView.
        /// </summary>
        public ScriptEditor()
        {
            //Erstellung eines Objektes von sich selber
            scriptEditor = this;

            System.Windows.Forms.ToolTip cb_TTip = new System.Windows.Forms.ToolTip();

            // Six models follow, one for each pair of ramp type (heat-up or cool-down) and fluid
            // quantity (20, 50 or 100); that pair is what GetOvershootByFluidSelectionEtc searches
            // by. For a temperature change d up to cCalcAreaCurve (60 K) the overshoot area is
            // xCalcAreaCurve·ln(d) + bCalcAreaCurve; above 60 K it is OsAreaFix. Slope2 is the
            // slope back down to the plateau.
            OverShoot os;

            //Heat up Overshoot 1
            os = new OverShoot();
            //context is method temperature incrimental from start/current to destination
            os.Type = (int)(OverShoot.OvershootType.HeatUp);
            // FluidQuantity must equal the value that GetOvershootByStepParams derives from the
            // fluid combo index (0→20, 1→50, 2→100), because the search compares the two exactly.
            os.FluidQuantity = 20;//10µl..20µl..<30µl
            os.Slope1 = -1;//optional - if not defined use method slope
            os.Temper = -1;//optional - if not define measure value depending on method settings
            os.Time = -1;//optional - if not defined measure value depending on method settings try to use a good value but dont try to be to perfect
            // Example for this model: a change of 30 K gives 5.1144·ln 30 − 6.6037 ≈ 10.79, and
            // any change above 60 K gives the fixed 14.9. At 60 K the curve gives about 14.34, so
            // the two parts nearly meet.
            os.OsAreaFix = 14.9;//area for plateau mode overshoot if moust be
            os.xCalcAreaCurve = 5.1144;
            os.bCalcAreaCurve = -6.6037;
            os.cCalcAreaCurve = 60;
            os.Slope2 = 2.2; // slope for reverting back down to good plate temperature
            os.Name = "10 -  29 µl";
            Overshoots.Add(os);

            //Heat up Overshoot 2
            os = new OverShoot();
            //context is method temperature incrimental from start/current to destination
            os.Type = (int)(OverShoot.OvershootType.HeatUp);
            // 50 µl heat-up: at 30 K the area is 19.469·ln 30 − 20.875 ≈ 45.34; above 60 K it is
            // the fixed 58.5.
            os.FluidQuantity = 50;//30µl..50µl..<75µl
            os.Slope1 = -1;//optional - if not defined use method slope
            os.Temper = -1;
            os.OsAreaFix = 58.5;//area for plateau mode overshoot if moust be
            os.xCalcAreaCurve = 19.469;
            os.bCalcAreaCurve = -20.875;
            os.cCalcAreaCurve = 60;
            os.Time = -1;//optional - if not defined measure value depending on method settings
            os.Slope2 = 2.2; // slope for reverting back down to good plate temperature
            os.Name = "30 -  74 µl";
            Overshoots.Add(os);

            //Heat up Overshoot 3
            os = new OverShoot();
            //context is method temperature incrimental from start/current to destination
            os.Type = (int)(OverShoot.OvershootType.HeatUp);
            // 100 µl heat-up: at 60 K the curve gives 22.829·ln 60 − 13.278 ≈ 80.19, close to the
            // fixed 80 used beyond that point.
            os.FluidQuantity = 100;//75µl..100µl..<101µl
            os.Slope1 = -1;//optional - if not defined use method slope
            os.Temper = -1;
            os.OsAreaFix = 80;//area for plateau mode overshoot if moust be
            os.xCalcAreaCurve = 22.829;
            os.bCalcAreaCurve = -13.278;
            os.cCalcAreaCurve = 60;
            os.Time = -1;//optional - if not defined measure value depending on method settings
            os.Slope2 = 2.2; // slope for reverting back down to good plate temperature
            os.Name = "75 - 100 µl";
            Overshoots.Add(os);

            //Cool down Overshoot 1
            os = new OverShoot();
            //context is method temperature incrimental from start/current to destination
            os.FluidQuantity = 20;//10µl..20µl..<30µl
            // Cool-down models are found only for ramps whose destination lies below the start.
            // GetOvershootByStepParams passes them only changes above 10 K, and there 4.0941·ln 10
            // − 6.1247 ≈ 3.30 is still positive.
            os.Type = (int)(OverShoot.OvershootType.CoolDown);
            os.Slope1 = -1;//optional - if not defined use method slope
            os.Temper = -1;//optional - if not define measure value depending on method settings
            os.Time = -1;//optional - if not defined measure value depending on method settings
            os.OsAreaFix = 10.5;//area for plateau mode overshoot if moust be
            os.xCalcAreaCurve = 4.0941;
            os.bCalcAreaCurve = -6.1247;
            os.cCalcAreaCurve = 60;
            os.Slope2 = 2.2; // slope for reverting back down to good plate temperature
            os.Name = "10 -  29 µl";
            Overshoots.Add(os);

            //Cool down Overshoot 2
            os = new OverShoot();
            //context is method temperature incrimental from start/current to destination
            os.FluidQuantity = 50;//30µl..50µl..<75µl
            // 50 µl cool-down: at 20 K the area is 4.9773·ln 20 − 8.0866 ≈ 6.82.
            os.Type = (int)(OverShoot.OvershootType.CoolDown);
            os.Slope1 = -1;//optional - if not defined use method slope
            os.Temper = -1;
            os.Time = -1;//optional - if not defined measure value depending on method settings
            os.OsAreaFix = 12.5;//area for plateau mode overshoot if moust be
            os.xCalcAreaCurve = 4.9773;
            os.bCalcAreaCurve = -8.0866;
            os.cCalcAreaCurve = 60;
            os.Slope2 = 2.2; // slope for reverting back down to good plate temperature
            os.Name = "30 -  74 µl";
            Overshoots.Add(os);

            //Cool down Overshoot 3
            os = new OverShoot();
            //context is method temperature incrimental from start/current to destination
            os.FluidQuantity = 100;//75µl..100µl..<101µl
            // 100 µl cool-down: at 20 K the area is 9.0513·ln 20 − 17.015 ≈ 10.10; beyond 60 K the
            // fixed 20 is used.
            os.Type = (int)(OverShoot.OvershootType.CoolDown);
            os.Slope1 = -1;//optional - if not defined use method slope
            os.Temper = -1;
            os.Time = -1;//optional - if not defined measure value depending on method settings
            os.OsAreaFix = 20;//area for plateau mode overshoot if moust be
            os.xCalcAreaCurve = 9.0513;
            os.bCalcAreaCurve = -17.015;
            os.cCalcAreaCurve = 60;
            os.Slope2 = 2.2; // slope for reverting back down to good plate temperature
            os.Name = "75 - 100 µl";
            Overshoots.Add(os);
            // Creates the controls that every following call touches: the tooltip, LimitsWnd,
            // DataTableStyle, InitChart and the menu renderer.
            InitializeComponent();

            cb_TTip.SetToolTip(cB_method, "Select the method you want to view/define.");

            //WndLimits
            LimitsWnd = new WndLimits();

            //methode zur erstellung aller Eigenschaften der Step-Tabelle
            DataTableStyle();

            //Create Chart
            InitChart();

            // radioButton back colour
            menuStrip1.Renderer = new CheckedItemRenderer();
            // Appends the assembly version to the designer's title text.
            Text += versionnr;
            PIDSetForm = new PIDSet.fPIDSet();
        }

        /// <summary>
        /// Decides whether a step gets an overshoot at all and, if so, which fluid model applies;
        /// GetOvershootByFluidSelectionEtc then works out the numbers. It returns null for the
        /// second model type, for ramps of 5 K or less when heating or 10 K or less when cooling,
        /// for a plateau time of 0 or less, for |slope| ≤ 0.5, for destinations of 35 °C or less,
        /// and when no fluid is selected. AbsoluteOverStepsTemperDiff replaces the direct
        /// difference when it is larger.
        /// </summary>
        public OverShoot GetOvershootByStepParams(double TemperStart, double TemperDest, double Slope, double PlateautimeS, double AbsoluteOverStepsTemperDiff)
        {
            // Stays -1 when no model type is selected; that passes the check below and leaves the
            // decision to the rules.
            int model = -1;
            if (cb_ModelType.SelectedIndex == 0)
            {
                model = VARIANT[0];//ODTC96
            }
            else if (cb_ModelType.SelectedIndex == 1)
            {
                model = VARIANT[1];//ODTC384
            }

            // No overshoot is computed for the second variant. SetOvershootByFluidQuantity then
            // writes zeros, and slopes of 0.1.
            if (model == VARIANT[1])
            {
                return null;
            }


            OverShoot os = null;

            //Small range a where overshoots wont make sence
            bool MeetsRules = true;
            bool CoolingRamp = false;
            double absoluteTemperDiff = 0;
            if (MeetsRules)
            {
                // Example: start 60 and destination 95 give 35. If the step before climbed from 25
                // to 60 without plateau time, the accumulated value passed in is 70, and it
                // replaces the 35.
                absoluteTemperDiff = Math.Abs(TemperDest - TemperStart);
                // Equal temperatures mean there is no ramp. This is tested before the accumulated
                // value can raise the difference.
                if (absoluteTemperDiff == 0)
                {
                    MeetsRules = false;
                }
                if (AbsoluteOverStepsTemperDiff > absoluteTemperDiff)
                {
                    absoluteTemperDiff = AbsoluteOverStepsTemperDiff;
                }

                // CoolingRamp is set when the destination is below the start. The thresholds that
                // follow depend on it: 5 K or less rejects the step while it is not set, and 10 K
                // or less while it is set.
                if(TemperDest < TemperStart)
                {
                    CoolingRamp = true;
                }

                // Because the accumulated value is used, a 4 K step that continues a longer
                // heating ramp still passes this threshold.
                if(absoluteTemperDiff <= 5 && !CoolingRamp)
                {
                    MeetsRules = false;
                }

                if(absoluteTemperDiff <= 10 && CoolingRamp)
                {
                    MeetsRules = false;
                }
            }

            if (MeetsRules)
            {
                // Steps without plateau time get no overshoot.
                // CalcContinousTemperDiffForSameCurveDirection instead counts their change into
                // the following step that holds a plateau.
                if(PlateautimeS <= 0)
                {
                    MeetsRules = false;
                }

                // Ramps of 0.5 K/s or slower, in either direction, get no overshoot.
                if((Math.Abs(Slope) <= 0.5 && !CoolingRamp) || (Math.Abs(Slope) <= 0.5 && CoolingRamp))
                {
                    MeetsRules = false;
                }
            }

            //Very low temperature has no Overshoot
            if (MeetsRules)
            {
                // Destinations of 35 °C or below never get an overshoot, whatever the ramp.
                if(TemperDest <= 35)
                {
                    MeetsRules = false;
                }
            }

            if (MeetsRules)//only apply for valid Overshoot with normal run
            {
                // The combo index selects the model quantity. An index above 2 leaves 0.0, which
                // matches no model, so null comes back.
                int fluidBoxSelected = cB_fluid.SelectedIndex;
                if (fluidBoxSelected >= 0)
                {
                    double FluidQuantity = 0.0;
                    if (fluidBoxSelected == 0)
                    {
                        FluidQuantity = 20.0;//10µl..20µl..<30µl
                    }
                    else if (fluidBoxSelected == 1)
                    {
                        FluidQuantity = 50.0;//30µl..50µl..<75µl
                    }
                    else if (fluidBoxSelected == 2)
                    {
                        FluidQuantity = 100.0;
                    }

                    os = this.GetOvershootByFluidSelectionEtc(TemperStart, TemperDest, Slope, PlateautimeS, FluidQuantity, AbsoluteOverStepsTemperDiff);
                }
            }

            return os;
        }

        /// <summary>
        /// Computes overshoot slope, height and extra plateau time for one step, from the model
        /// that matches the ramp direction and fluid quantity. The area above the plateau comes
        /// from the model's ln curve or its fixed value and is turned into a triangle height using
        /// the two slopes. On heating the peak is capped at 102 °C. Returns null when no model
        /// matches or the area is not positive. Example: heat-up, 20 µl, 25→95 °C at 4 K/s: the
        /// difference 70 is above 60, so the area is 14.9; h = sqrt(29.8/(0.25+0.4545)) ≈ 6.5, and
        /// 95+6.5 ≤ 102, giving Temper 6.5 and Time 0.
        /// </summary>
        public OverShoot GetOvershootByFluidSelectionEtc(double TemperStart, double TemperDest, double Slope, double PlateautimeS, double FluidQuantity, double AbsoluteOverStepsTemperDiff)
        {
            double calculatedArea = 0;
            double ResultingPlateauDuration = 0;

            //Only apply for difference
            double absoluteTemperDiff = Math.Abs(TemperDest - TemperStart);
            // A larger difference accumulated over several steps takes the place of this step's
            // own change.
            if (AbsoluteOverStepsTemperDiff > absoluteTemperDiff)
            {
                absoluteTemperDiff = AbsoluteOverStepsTemperDiff;
            }

            //With to models the heat up
            OverShoot osModel = null;//Search model depending on type FluidQuanty
            OverShoot os = null;
            int MTyp = -1;// (int)OverShoot.OvershootType.HeatUp, (int)OverShoot.OvershootType.CoolDown
            // A rising ramp takes a heat-up model, a falling one a cool-down model; MTyp stays -1
            // for equal temperatures. The search below compares each model's Type with this value.
            if (TemperDest > TemperStart)
            {
                MTyp = (int)OverShoot.OvershootType.HeatUp;
            }
            else if (TemperDest < TemperStart)
            {
                MTyp = (int)OverShoot.OvershootType.CoolDown;
            }

            //Search for model
            int i;
            // The first entry with the same type and exactly the same fluid quantity wins. After
            // the break, i still indexes that entry, and the Overshoots[i] reads below rely on it.
            for (i = 0; i < Overshoots.Count; i++)
            {
                if (Overshoots[i].Type == MTyp &&
                    Overshoots[i].FluidQuantity == FluidQuantity)
                {
                    osModel = Overshoots[i];
                    break;
                }
            }
            
            // Beyond cCalcAreaCurve kelvin (60 in every model) the fixed area is used; up to it
            // the logarithmic curve is used.
            if (osModel != null)
            {
                //Calculate the area needed around base temperature
                if (absoluteTemperDiff > osModel.cCalcAreaCurve)
                {
                    calculatedArea = Overshoots[i].OsAreaFix;
                }
                else
                {
                    // Example, 20 µl heat-up over 30 K: 5.1144·ln 30 − 6.6037 ≈ 10.79. Small
                    // changes can give zero or less (below about 3.6 K for this model), which the
                    // message below reports.
                    calculatedArea = Overshoots[i].xCalcAreaCurve * Math.Log(absoluteTemperDiff) + Overshoots[i].bCalcAreaCurve;

                    if (calculatedArea <= 0)
                    {
                        MessageBox.Show("Under-/Overshoot calculation error (ln-area)! Calculated area: " + calculatedArea);
                    }
                }

                // A triangle that rises at Slope and falls at Slope2 to height h has a base of
                // h/Slope + h/Slope2 and an area of h²(1/Slope + 1/Slope2)/2. Solving for h gives
                // the square root on the next line. Example: area 10.79 with slopes 3 and 2.2
                // gives h = sqrt(21.58/0.788) ≈ 5.23 K.
                if (calculatedArea > 0)
                {
                    //Calculate the overshooting temperature minimized to the plateau temperature
                    //Calc the correct simple "square-sitting-on-triangle" Minimized into the triangle and return both triangle base and height as nodes
                    //Because square sits on triangle and the corners are calculated from reverse-mathematical-point-to-edge
                    //the triangle can be calculated by x^2=h^2+(2h)^2 which can be placed into the trinangle area formula this results into:
                    //A=2h^3 or h=sqrt(A/2)
                    double calculatedOvershootTemper = Math.Sqrt(2 * calculatedArea / (1.0 / Slope + 1.0 / osModel.Slope2));

                    //Special hardware hack only allow temperatures lower as 102 !!!Must be de kept!!!
                    if (MTyp == (int)OverShoot.OvershootType.HeatUp)
                    {
                        // Heat-up peaks above 102 °C are cut. The triangle is limited to a height
                        // of 102 − TemperDest, and the rest of the area becomes a flat top held
                        // for ResultingPlateauDuration seconds. Example: destination 98, area
                        // 14.9, slope 4: h would be 6.5; the capped h is 4, the triangle area is
                        // (4/4·4 + 4/2.2·4)/2 ≈ 5.64, the square is 9.26, the time is 9.26/4 ≈ 2.3
                        // s, and Temper is 4.0.
                        if ((TemperDest + calculatedOvershootTemper) > 102)
                        {
                            //Because of the additional square on top of the triangle remove this area frm the calculcation
                            double MaxAllowedHeightOnlyTriangle = (102 - TemperDest);

                            //Calculate area previewly minimized to the allowed height
                            double calculatedAreaMinimized = (MaxAllowedHeightOnlyTriangle / Slope * MaxAllowedHeightOnlyTriangle + MaxAllowedHeightOnlyTriangle / osModel.Slope2 * MaxAllowedHeightOnlyTriangle) / 2;
                            double calculatedAreaSquare = calculatedArea - calculatedAreaMinimized;
                            if (calculatedAreaSquare < 0)
                            {
                                MessageBox.Show("Under-/Overshoot calculation error (ln-area)! Calculated area FOR OS-Plateau (square): " + calculatedAreaSquare);
                            }

                            //Calculate duration the normal way as area/height
                            ResultingPlateauDuration = calculatedAreaSquare / MaxAllowedHeightOnlyTriangle;
                            calculatedOvershootTemper = MaxAllowedHeightOnlyTriangle;//Results in 0-triangle area, means nur calculated duration on square
                        }
                    }

                    //Setup result
                    os = new OverShoot();
                    // Results are rounded to one decimal for the table cells. Time stays 0 unless
                    // the 102 °C cap applied.
                    os.Slope1 = Math.Round(Slope, 1);
                    os.Slope2 = Math.Round(osModel.Slope2, 1);
                    os.Temper = Math.Round(calculatedOvershootTemper, 1);
                    os.Time = Math.Round(ResultingPlateauDuration, 1);
                }
            }

            return os;
        }

        // Modelltyp (96 er oder 384er) wird am ComboBox cb_ModelType angezeigt/ausgewählt
        // gespeichert als int in den XML-Dateien (960000 oder 3840000)

        // Modeltyp == VARIANT[ i ], i=0,1
        // i-ter Eintrag im Feld Model entweder 96er oder 384er Typ
        // die Anwendung von cb_ModelType.SelectedIndex ist == VARIANT[ i ], i=0,1
        // ComboBox enthält in der Regel die Model zur Auswahl
        private int GetVariantFromCmbSelection()
        {
            // Maps the combo index to the stored variant number: index 0 gives 960000 and index 1
            // gives 3840000. No selection, or an index out of range, returns -1.
            int iVariant = -1;

            if (( cb_ModelType.SelectedIndex >= 0 ) 
                && ( cb_ModelType.SelectedIndex < VARIANT.Length ))
            {                
                iVariant = VARIANT[ cb_ModelType.SelectedIndex ];
            }

            return iVariant;
        }

        private void SetCmbSelection( int VariantNumber)
        {
            // The reverse of GetVariantFromCmbSelection. A number that is not in VARIANT, such as
            // the 0 that SetMethodElements passes for a pre-method, selects index -1 and so clears
            // the combo.
            int iCntIndex = -1;
            for (int i0 = 0; i0 < VARIANT.Length; i0++)
            {
                if ( VARIANT[ i0 ] == VariantNumber )
                {
                    iCntIndex = i0;
                    break;
                }
            }
            cb_ModelType.SelectedIndex = iCntIndex;
        }


        private void LayoutSwitchEvent(object sender, LayoutEventArgs e)
        {
        }
        #endregion // Methoden



        /// <summary>
        /// Writes the parameter-set string from GetXMLString into textBox1. The button and the box
        /// are both hidden in the designer.
        /// </summary>
        private void button1_Click_1(object sender, EventArgs e)
        {
            textBox1.Text = GetXMLString();
        }

        /// <summary>
        /// Loads a set back from textBox1's text through SetXMLString, the reverse of the button
        /// above.
        /// </summary>
        private void button5_Click(object sender, EventArgs e)
        {
            SetXMLString(textBox1.Text);
        }

        private void ScriptEditor_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing goes ahead unless the table is incomplete or unsaved edits exist and the
            // user then answers No. Check_Input_dvg(false) runs its test without coloring cells.
            e.Cancel = false;
            if (!Check_Input_dvg(false) || bgHasToSave)
            {
                DialogResult MsgResult = MessageBox.Show("Do you really want to leave?\nMethod(s) will not be saved!", "Closing Script Editor", MessageBoxButtons.YesNo);
                if (MsgResult == DialogResult.No)
                {
                    e.Cancel = true;
                }
                else // no erroroc, no save
                {
                    noSave = true;
                    e.Cancel = false;
                }
            }
        }

        private void ScriptEditor_Shown(object sender, EventArgs e)
        {
            //Clean errorprovider
            errorProvider1.Clear();
            // Clears the save-suppression flag and turns grid validation back on, which
            // ScriptEditor_Leave and the Exit item turn off.
            noSave = false;
            dataGridView.CausesValidation = true;
        }

        #region Methoden aus DataTable.cs

        /// <summary>
        /// Diagrammdarstellung der Heiz- und Plateauzeit und -werte auch für jeweils eine Methode des Methodensets
        /// </summary>
        private void DrawChartNew()
        {
            // The chart is drawn only when every row of the bound table has values in columns 0 to
            // 10. Any empty cell, or an exception while checking, sets error and leaves the chart
            // as it was.
            bool error = false;

            // Commits a pending cell edit so that the table holds the value being typed.
            dataGridView.EndEdit();
            try
            {
                // A single row that is the placeholder leaves nothing to draw. While the tables are
                // switched there is no placeholder, and a single row is a step.
                if (dataGridView.Rows.Count == 1 && dataGridView.Rows[0].IsNewRow) return;

                for (int i = 0; i < Source_DataTable[activDataTable].Rows.Count; i++)
                {
                    for (int j = 0; j < 11; j++)
                    {
                        if (Source_DataTable[activDataTable].Rows[i][j] == null || Source_DataTable[activDataTable].Rows[i][j].ToString() == "")
                            error = true;
                    }
                }
            }
            catch (System.Exception) { error = true; }

            if (!error)
            {
                //Berechne Zeit für Differenz
                //Berechne Zeit für Zeiten nach Differenz

                //Add series for Heating steps
                //Add series for plateau steps
                //root axis x is sum of both times

                int steps = 0;//e.g. 7
                MethSeries methodSeries = new MethSeries();
                try
                {
                    // TimeCalc runs first, and GetSeries then overwrites its total while building
                    // the series from the start temperature box. A start box that does not parse
                    // throws, and the message below shows the error.
                    totalseconds = StepsCalc.TimeCalc(out steps, Source_DataTable[activDataTable]);//only to set the totalseconds text label
                    Stopwatch sw = new Stopwatch();
                    sw.Start();
                    totalseconds = StepsCalc.GetSeries(out steps, out methodSeries, Source_DataTable[activDataTable], System.Convert.ToDouble(tB_startTemp.Text));
                    sw.Stop();
                    // 12 hours are 43200 s. A longer method is refused before the chart is
                    // replaced, so the previous curve stays on screen.
                    if (totalseconds > TimeSpan.FromHours(12).TotalSeconds)
                    {
                        throw new InvalidOperationException("runtime of more than 12 hours is not allowed");
                    }

                    chart.Series.Clear();
                    chart.Series.Add(methodSeries);

                    //Post temperature
                    if (rb_postTemper_on.Checked)
                    {
                        // The post-temperature series continues the last point horizontally; see
                        // AddPostTemper.
                        PostSeries postSeries = this.AddPostTemper(methodSeries);
                        chart.Series.Add(postSeries);
                    }

                    chart.ResetAutoValues();
                    chart.Update();

                    // l_debug is hidden in the designer. It holds the calculation time and the
                    // step count.
                    l_debug.Text = sw.ElapsedMilliseconds.ToString() + "ms / " + steps + "steps";
                }
                catch (Exception ex) { MessageBox.Show(ex.Message); }
            }
        }
        #endregion Methoden aus DataTable.cs

        #region Methoden aus ScriptEditor.cs
        /// <summary>
        /// Turns off grid validation when focus leaves the form; ScriptEditor_Shown turns it back
        /// on.
        /// </summary>
        private void ScriptEditor_Leave(object sender, EventArgs e)
        {
            dataGridView.CausesValidation = false;
        }

        private void tB_description_TextChanged(object sender, EventArgs e)
        {
            // Each change that leaves the text failing REGEXMATCHSTRINGCREATOR, or at 100 or more
            // characters, removes the last character and moves the caret to the end. Setting Text
            // raises this handler again, so characters keep coming off the end until the text
            // passes. Typing at the end therefore stops at 99 characters.
            string str = ((TextBox)sender).Text;
            if (!String.IsNullOrEmpty(str))
            {
                if (!Regex.Match(str, REGEXMATCHSTRINGCREATOR).Success | str.Length >= MAXZEICHENCREATOR)
                {
                    ((TextBox)sender).Text = str.Remove(str.Length - 1);
                    ((TextBox)sender).Select(((TextBox)sender).Text.Length, 0);
                }
            }
        }
         
        private void cB_method_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only character 3, which Ctrl+C produces, reaches the combo. Every other key is
            // swallowed, so method names cannot be typed into it.
            if (e.KeyChar != (char)3)
            {
                e.Handled = true;
            }
        }

        private void MenuHelpClick(object sender, EventArgs e)
        {
            // Each time the Help menu is clicked, the check mark of its item is made to mirror
            // whether the limits window is visible.
            if (LimitsWnd != null)
            {
                if (LimitsWnd.Visible)
                {
                    viewLimitsWindowToolStripMenuItem.Checked = true;
                }
                else
                {
                    viewLimitsWindowToolStripMenuItem.Checked = false;
                }
            }
        }

        /// <summary>
        /// Sichtbarkeit der Step-Tabelle umschalten
        /// </summary>
        /// <param name="visible">True - Tabelle sichtbar</param>
        internal static void EnableDataGridView(bool visible)
        {
            // A static entry point for other classes. It acts on the form stored in scriptEditor,
            // which is the most recently constructed one.
            scriptEditor.dataGridView.Visible = visible;
        }
        #endregion Methoden aus ScriptEditor.cs

        #region Methoden aus Methods.cs

        /// <summary>
        /// Generall Methode für Steuerung das Einträge der Methode-Drop-Down-Liste
        /// </summary>
        private void Method_ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // All items of the Method menu share this handler and are told apart by comparing the
            // sender's text with each item's Text, so no two items may carry the same text.
            // Focusing the grid's parent first ends cell editing; if the current cell is still
            // dirty, its value was refused and the action is skipped.
            if (sender.GetType() == typeof(ToolStripMenuItem))
            {
                if (sender.ToString() == newMethodToolStripMenuItem.Text)
                {
                    dataGridView.Parent.Focus();
                    if (!dataGridView.IsCurrentCellDirty)
                    {
                        NewMethod();
                    }
                }

                if (sender.ToString() == deleteMethodToolStripMenuItem.Text)
                {
                    DeleteMethodAndReload();
                }

                if (sender.ToString() == resetMethodToolStripMenuItem.Text)
                {
                    ResetMethod();
                }

                if (sender.ToString() == renameMethodToolStripMenuItem.Text)
                {
                    dataGridView.Parent.Focus();
                    if (!dataGridView.IsCurrentCellDirty)
                    {
                        RenameMethod();
                    }
                }

                if (sender.ToString() == loadMethodSetToolStripMenuItem.Text)
                {
                    LoadXML(true);
                }

                if (sender.ToString() == saveMethodSetToolStripMenuItem.Text)
                {
                    dataGridView.Parent.Focus();
                    if (!dataGridView.IsCurrentCellDirty)
                    {
                        SaveXML(true);
                    }

                    else
                    {
                        MessageBox.Show("Please correct temperature values in table first!");
                    }
                }

                if (sender.ToString() == EditDeleteMethodOnDeviceToolStripMenuItem.Text)
                {
                    // The list is edited on a copy and replaced only when the dialog returns OK,
                    // so Cancel keeps the old entries.
                    List<string> TempDeleteList = new List<string>(deleteList);

                    if (InputBox.ShowList("Delete methods", "deletelist:", ref TempDeleteList, null) == DialogResult.OK)
                        deleteList = TempDeleteList;
                }

                if (sender.ToString() == deleteAllMethodsAtTheDeviceToolStripMenuItem.Text)
                {
                    // CheckOnClick has already toggled the state when this handler runs. Checked
                    // means the user has just turned delete-all on and must confirm it; Cancel
                    // unchecks it again. While delete-all is on, editing the single delete list is
                    // disabled.
                    if (deleteAllMethodsAtTheDeviceToolStripMenuItem.CheckState == CheckState.Checked)
                    {
                        dataGridView.Parent.Focus();
                        if (!dataGridView.IsCurrentCellDirty)
                        {
                            //Save all existing methods on the device as temporary method
                            if (DialogResult.OK == MessageBox.Show("Do you really want to delete all the existing methods on the device?",
                                 "Delete Methods", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2))
                            {
                                EditDeleteMethodOnDeviceToolStripMenuItem.Enabled = false;
                            }
                            else
                            {
                                EditDeleteMethodOnDeviceToolStripMenuItem.Enabled = true;
                                deleteAllMethodsAtTheDeviceToolStripMenuItem.CheckState = CheckState.Unchecked;
                            }
                        }
                    }
                    else
                    {
                        EditDeleteMethodOnDeviceToolStripMenuItem.Enabled = true;
                    }
                }

                if (sender.ToString() == exitToolStripMenuItem.Text)
                {
                    // Validation is switched off so that a refused cell cannot stop the form from
                    // closing. FormClosing still asks when data is incomplete or unsaved.
                    dataGridView.CausesValidation = false;
                    Close();
                }
            }
        }

        /// <summary>
        /// Generall Methode für Steuerung das Einträge der Mode-Drop-Down-Liste
        /// </summary>
        private void Mode_ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Switching mode also needs a committed cell. Expert mode asks for the password once
            // per form; a wrong password forces normal mode and leaves ExpertPwSession false, so
            // the next attempt asks again.
            if (sender.GetType() == typeof(ToolStripMenuItem))
            {
                dataGridView.Parent.Focus();
                if (!dataGridView.IsCurrentCellDirty)
                {
                    ToolStripMenuItem tempClickedItem = new ToolStripMenuItem();
                    if (sender.ToString() == "Normal")
                    {
                        if (tempClickedItem.Checked)
                        {
                            tempClickedItem.Checked = false;
                            expertToolStripMenuItem.Checked = true;
                            SetMode(Mode.Expert);
                        }
                        else
                        {
                            normalToolStripMenuItem.Checked = true;
                            expertToolStripMenuItem.Checked = false;
                            SetMode(Mode.Normal);
                        }
                    }
                    if (sender.ToString() == "Expert")
                    {
                        if (!ExpertPwSession)
                        {
                            ExpertModePwDlg EditPwModeDlg = new ExpertModePwDlg();
                            EditPwModeDlg.ShowDialog(this);
                            if (!EditPwModeDlg.PwOk)
                            {
                                tempClickedItem.Checked = false;
                                expertToolStripMenuItem.Checked = false;
                                normalToolStripMenuItem.Checked = true;
                                SetMode(Mode.Normal);
                                ExpertPwSession = false;
                                return;
                            }
                            ExpertPwSession = true;
                        }
                        if (tempClickedItem.Checked)
                        {
                            tempClickedItem.Checked = false;
                            normalToolStripMenuItem.Checked = true;
                            SetMode(Mode.Normal);
                        }
                        else
                        {
                            expertToolStripMenuItem.Checked = true;
                            normalToolStripMenuItem.Checked = false;
                            SetMode(Mode.Expert);
                        }
                    }
                }
            }
        }

        private void viewLimitsWindowToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Toggles the limits window. Show(this) makes the editor its owner.
            if (!LimitsWnd.Visible)
            {
                LimitsWnd.Show(this);
            }
            else
            {
                LimitsWnd.Hide();
            }
        }

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (sender.GetType() == typeof(ToolStripMenuItem))
            {
                AboutSelnovikDialogbox.Show("Selnovik Script Editor", "Script Editor Version " + versionnr, QuadeTro.Properties.Resources.big_logo_transparent);
            }
        }

        private void definePIDSetToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Passes the PID set of the selected method to the PID dialog by reference. A
            // pre-method, or an empty set, passes null.
            PIDSet.PIDSet temp = null;
            if (dMethodSet != null)
            {
                if (dMethodSet.Count > 0)
                {
                    if (dMethodSet[cB_method.Text].GetType() == typeof(Method))
                    {
                        temp = ((Method)dMethodSet[cB_method.Text]).PidSet;
                    }
                }
            }
            PIDSetForm.ShowDialog(ref temp, cB_method.Text);
        }

        private void addNewToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Adds a name typed into the input box as a new combo item and clears the fields. A
            // blank name is refused, and so is a name found in deleteList or already in the combo.
            // The new name gets no dMethodSet entry here; ChangeDataTable binds a fresh table for
            // the new index.
            string newMethodName = "";
            if (InputBox.Show("Methodname", "Enter a unique method name:", ref newMethodName) != DialogResult.OK)
            {
                return;
            }
            if (string.IsNullOrWhiteSpace(newMethodName))
            {
                MessageBox.Show("Method must not be empty!");
            }
            else if (deleteList.Contains(newMethodName) || cB_method.FindStringExact(newMethodName) >= 0)
            {
                MessageBox.Show("Method name already exist!");
            }
            else
            {
                cB_method.Items.Add(newMethodName);
                cB_method.SelectedIndex = cB_method.Items.Count - 1;
                tB_creator.Text = "";
                cB_plateType.SelectedIndex = -1;
                rb_postTemper_on.Checked = false;
                rb_postTemper_off.Checked = false;
                cB_fluid.SelectedIndex = -1;
                l_PostHeating.Text = ChangeDataTable(cB_method.Items.Count - 1).ToString();
                errorProvider1.Clear();
            }
        }

        private void LoadXML(bool SaveFile)
        {
            // The chosen file is validated against the schema in the resources before it is
            // deserialized. With XmlResolver set to null, the document does not resolve external
            // resources. On a schema error the current set stays untouched.
            string FileName = string.Empty;
            OpenFileDialog OpenFileDialog = new OpenFileDialog();
            OpenFileDialog.Filter = fileDialog;
            OpenFileDialog.Title = "Open a XML File";
            if (OpenFileDialog.ShowDialog() == DialogResult.OK)
                FileName = OpenFileDialog.FileName;
            else
                return;
            // Any exception from reading, validating or deserializing, or from Load_MethodSet,
            // ends in the same message.
            try
            {
                XmlDocument XmlDoc = new XmlDocument();
                XmlDoc.XmlResolver = null;
                XmlDoc.Schemas.Add(null, XmlReader.Create(new StringReader(QuadeTro.Properties.Resources.MethodSet)));
                XmlDoc.Load(FileName);
                XmlDoc.Validate(XmlValidationEvent);
                if (XmlError)
                {
                    XmlError = false;
                    return;
                }
                // Selecting the first method runs cB_method_SelectedIndexChanged, which writes the
                // grid into the method being left before everything is cleared.
                if (cB_method.Items.Count > 0)
                {
                    cB_method.SelectedIndex = 0;        // damit die letzte Methode gespeichert wird
                }
                ResetMethod();
                cB_method.Items.Clear();         //  jetzt kann die neue Daten geladen werden
                Load_MethodSet(FromXMLFile(FileName),false);
               
            }
            catch
            {
                MessageBox.Show("Incorrect XML file");
            }

        }

        private string SaveXML (bool SaveFile)
        {
            // Returns the serialized set, or "" when the table is incomplete or the user cancels
            // the delete-all question or the file dialog. With SaveFile false no dialog opens,
            // FileName stays empty and ToXML only returns the string; GetXMLString uses it this
            // way.
            EndEdit();
            if (!Check_Input_dvg(true)) return "";//Wenn falscher Inhalt im InputTable, dann nicht speichern
            
            SaveFileDialog SaveFileDialog = new SaveFileDialog();
            string FileName = string.Empty;

            if (deleteAllMethodsAtTheDeviceToolStripMenuItem.CheckState == CheckState.Checked)
            {
                DialogResult MsgResult = MessageBox.Show("Do you really want to delete all methods at the device?", "Delete methods", MessageBoxButtons.YesNo);
                if (MsgResult == DialogResult.No)
                    return "";

            }

            if (SaveFile)
            {
                SaveFileDialog.Filter = fileDialog;
                SaveFileDialog.Title = "Save an XML File";
                if (SaveFileDialog.ShowDialog() == DialogResult.OK)
                    FileName = SaveFileDialog.FileName;
                else
                    return "";
            }

            // With SaveFile true the dialog's file name is non-empty once OK was chosen; with
            // SaveFile false the save always goes ahead.
            if ((SaveFileDialog.FileName != "") || (!SaveFile))
            {
                PIDSet.PIDSet tempPidSet;
                // Only a Method has steps. The grid is written back into it, and its PidSet is
                // kept in a local and restored after the Steps assignment, in the same order
                // cB_method_SelectedIndexChanged uses.
                if (dMethodSet[cB_method.Text].GetType() == typeof(Method))
                {
                    tempPidSet = ((Method)dMethodSet[cB_method.Text]).PidSet;
                    activMethod = cB_method.SelectedIndex;
                    ((Method)dMethodSet[cB_method.Text]).Steps = GetData_from_dgv();
                    ((Method)dMethodSet[cB_method.Text]).PidSet = tempPidSet;
                }
                MethodSet temp_methodSet = GetMethodSet();

                // Delete-all and the single delete list exclude each other in the output. With
                // delete-all on, the list is emptied and left out; otherwise the list is sent only
                // when it holds names.
                if (deleteAllMethodsAtTheDeviceToolStripMenuItem.CheckState == CheckState.Checked)
                {
                    temp_methodSet.DeleteAllMethods = true;
                    deleteList.Clear();                            //  nur wichtig im Debug Modus
                    temp_methodSet.DeleteMethods = null;
                }
                else
                {
                    temp_methodSet.DeleteAllMethods = null;
                    if (deleteList.Count != 0)
                    {
                        temp_methodSet.DeleteMethods = new DeleteMethods();
                        temp_methodSet.DeleteMethods.MethodName = deleteList;
                    }
                    else
                    {
                        deleteList.Clear();                        //  nur wichtig im Debug Modus
                        temp_methodSet.DeleteMethods = null;
                    }
                }
                return (ToXML(FileName, temp_methodSet));
           }
           else    return "";
        }

        private void NewMethod()
        {
            // Commits the current cell first so that the refresh below checks the value being
            // typed.
            EndEdit();

            // A set holds at most 100 methods and pre-methods together, counted by combo items.
            if (cB_method.Items.Count >= 100)
            {
                MessageBox.Show("You now have 100 methods designed, no more methods in this set allowed!");
                return;
            }

            //Refresh Checks
            int BackupMethodIndex = cB_method.SelectedIndex;
            // Deselecting and reselecting the current method runs the selection handler. Its table
            // check sets bCheckError when the table is incomplete.
            cB_method.SelectedIndex = -1;
            cB_method.SelectedIndex = BackupMethodIndex;

            // An incomplete table blocks a new method only while a method is selected; with an
            // empty set there is nothing to check.
            if (bCheckError && cB_method.SelectedIndex >= 0)
            {
                MessageBox.Show("Correct or add first the data within the table!", "Table evaluation error");
                return;
            }
            // The dialog receives the dictionary and null for a new entry. When it reports valid
            // input, MethKey is used below as the key of the new entry.
            MetaDataDlg.ShowDialog(this, dMethodSet, null);
            if (MetaDataDlg.InputValid)
            {
                deleteMethodToolStripMenuItem.Enabled = true;
                renameMethodToolStripMenuItem.Enabled = true;
                resetMethodToolStripMenuItem.Enabled = true;

                // Only a Method gets a default PID number 1, and its gains depend on the variant.
                // For a variant that matches neither VARIANT entry, PID 1 is added without any
                // gains set here.
                if (dMethodSet[MetaDataDlg.MethKey].GetType() == typeof(Method))
                {
                    //Add default pid settings
                    PIDSet.PID PID = new PIDSet.PID();
                    PID.number = 1;
                    if (((Method)dMethodSet[MetaDataDlg.MethKey]).Variant == VARIANT[0])
                    {
                        // Phys. Einheit: °C
                        PID.PHeating = 60;
                        PID.PCooling = 80;
                        PID.IHeating = 250;
                        PID.ICooling = 100;
                        PID.DHeating = 10;
                        PID.DCooling = 10;
                        PID.PLid = 100;
                        PID.ILid = 70;
                     
                    }
                    else if (((Method)dMethodSet[MetaDataDlg.MethKey]).Variant == VARIANT[1])
                    {
                        // Phys. Einheit: °C
                        PID.PHeating = 100;
                        PID.PCooling = 100;
                        PID.IHeating = 250;
                        PID.ICooling = 150;
                        PID.DHeating = 0;
                        PID.DCooling = 0;
                        PID.PLid = 100;
                        PID.ILid = 70;
                    }
                    ((Method)dMethodSet[MetaDataDlg.MethKey]).PidSet.PIDs.Add(PID);
                }
            }
        }


        //Methode zum Löschen der Wertetabelle
        private void ResetMethod()
        {
            // Empties only the bound table and the chart. The method's Steps in dMethodSet stay
            // until the next write-back from the grid.
            ClearDataTable();
            totalseconds = 0;
            chart.Series.Clear();
        }


        // Methode zum Löschen einer Methode aus dMethodSet aber auch aus cB_method und der Datatable

        private void DeleteMethodAndReload()
        {
            if (DialogResult.No == MessageBox.Show("Do you really want to delete the method?", "Delete method", MessageBoxButtons.YesNo))
            {
                return;
            }
            
            // Removes the selected method from dMethodSet and rebuilds the combo, tables and
            // fields from what is left, through Load_MethodSet; all tables are refilled from the
            // remaining Steps. When nothing is left, every field is cleared and the delete, rename
            // and reset items are disabled.
            int index = this.cB_method.SelectedIndex;
            if (index < 0)
            {
                return;
            }

            string methodName = this.cB_method.SelectedItem.ToString();
            if (String.IsNullOrEmpty(methodName))
            {
                return;
            }

            this.dMethodSet.Remove(methodName);
            MethodSet temp_methodSet = GetMethodSet();

            if (temp_methodSet != null)
            {
                    if (temp_methodSet.Methods.Count > 0 || temp_methodSet.PreMethods.Count > 0)
                    {
                        Load_MethodSet(temp_methodSet, true);
                    }
                    else
                    {
                        edroMethType.Text = "";
                        tB_description.Text = "";
                        tB_creator.Text = "";
                        edroDateOfCreation.Text = "";
                        cb_ModelType.SelectedIndex = -1;
                        cB_plateType.SelectedIndex = -1;
                        cB_fluid.SelectedIndex = -1;
                        rb_postTemper_on.Checked = false;
                        rb_postTemper_off.Checked = false;
                        ResetMethod();
                        // Set so that the next selection-change pass skips its save-and-check
                        // part.
                        bgIsCheckErrorHelper = true;
                        tB_startTemp.Text = "";
                        cB_method.Items.Clear();
                        cB_method.Text = "";
                        this.totalseconds = 0;
                        chart.Series.Clear();
                        deleteMethodToolStripMenuItem.Enabled = false;
                        renameMethodToolStripMenuItem.Enabled = false;
                        resetMethodToolStripMenuItem.Enabled = false;
                    }
            }
        }





        /// <summary>
        /// Methode zum löschen des gewählten Items in der Dropdownliste der Methoden
        /// </summary>
        private void DeleteMethod()
        {
            DialogResult result = MessageBox.Show("Do you really want to delete the method?", "Delete method", MessageBoxButtons.YesNo);
            if (result == DialogResult.No)
            {
                return;
            }
            // The selection moves to a neighbor before the item goes, so the selection handler
            // runs for the neighbor. The removal then works from the saved index.
            int BackupMethodIndex = cB_method.SelectedIndex;

            if (cB_method.SelectedIndex == 0)//zu löschendes Element im Drop-Down ist das Erste und zu löschende aktive Methode ist die erste
            {

                if (cB_method.Items.Count > 1) //wenn mehr als 2 Elemente einträge
                {
                    cB_method.SelectedIndex = cB_method.SelectedIndex + 1;
                }
                else //wenn nur ein Element im Drop-down ist
                {
                    // The only remaining method: all fields are emptied before its item is
                    // removed.
                    edroMethType.Text = "";
                    tB_description.Text = "";
                    tB_creator.Text = "";
                    edroDateOfCreation.Text = "";
                    cb_ModelType.SelectedIndex = -1;
                    cB_plateType.SelectedIndex = -1;

                    cB_fluid.SelectedIndex = -1;
                    rb_postTemper_on.Checked = false;
                    rb_postTemper_off.Checked = false;

                    ResetMethod();
                    bgIsCheckErrorHelper = true;
                    tB_startTemp.Text = "";
                    cB_method.Text = "";
                    totalseconds = 0;
                    chart.Series.Clear();
                }
            }
            else
            {
                // When other items exist, the one before is selected; a single last item leaves
                // the selection empty.
                if (cB_method.Items.Count > 1) //wenn mehr als 2 Elemente einträge
                {
                    cB_method.SelectedIndex = cB_method.SelectedIndex - 1;
                }
                else //wenn nur ein Element im Drop-down ist
                {
                    cB_method.SelectedIndex = -1;
                }
            }
            activMethod = cB_method.SelectedIndex + 1;
            ClearDataTable();
            // Table BackupMethodIndex+1 is removed, so the tables stay aligned with the combo
            // items.
            RemoveDataTable(BackupMethodIndex);
            cB_method.Items.RemoveAt(BackupMethodIndex); //RemoveAt ist Index basierend, Remove ist inhaltsbasierend
            if (!(cB_method.Items.Count > 0))
            {
                deleteMethodToolStripMenuItem.Enabled = false;
                renameMethodToolStripMenuItem.Enabled = false;
                resetMethodToolStripMenuItem.Enabled = false;
            }
        }

        /// <summary>
        /// Opens the metadata dialog for the selected method, after the same refresh-and-check that
        /// NewMethod does; an incomplete table blocks it.
        /// </summary>
        private void RenameMethod()//Toolstrip vorher 'Rename Method'
        {
            //Refresh Checks
            int BackupMethodIndex = cB_method.SelectedIndex;
            cB_method.SelectedIndex = -1;
            cB_method.SelectedIndex = BackupMethodIndex;
            if (bCheckError)
            {
                MessageBox.Show("Correct or add first the data within the table!", "Table evaluation error");
                return;
            }

            MetaDataDlg.ShowDialog(this, dMethodSet, cB_method.Text);
            // Mono's combo raises no SelectedIndexChanged when the dialog sets the item, so the
            // entry is selected again, as above, to show its new data.
            if (MetaDataDlg.InputValid)
            {
                cB_method.SelectedIndex = -1;
                cB_method.SelectedIndex = BackupMethodIndex;
            }
        }

        /// <summary>
        /// Übergabe im Methoden-Set-Objekt, die Daten aus dem Data-Grid und der Eingabemaske Methoden-Typ
        /// </summary>
        /// <returns></returns>
        public MethodSet GetMethodSet()
        {
            // Sorts the dictionary values by exact runtime type: a Method goes into Methods, and
            // everything else is cast to PreMethod. Delete flags are not set here; SaveXML sets
            // them.
            MethodSet tempMethodSet = new MethodSet();
            for (int i = 0; i < dMethodSet.Values.Count; i++)
            {
                object tempVal = dMethodSet.ElementAt(i).Value;
                if (tempVal.GetType() == typeof(Method))
                {
                    tempMethodSet.Methods.Add((Method)tempVal);
                }
                else
                {
                    tempMethodSet.PreMethods.Add((PreMethod)tempVal);
                }
            }
            return tempMethodSet;
        }

        public void SetMethodElements(object obj)
        {
            // Fills the description, creator, date, plate, fluid, post-heating and model fields
            // from a Method or a PreMethod. For a PreMethod tempVar stays 0, which SetCmbSelection
            // turns into no model selection. Exceptions while reading are swallowed, leaving the
            // fields that were already set.
            string tempDesc = "";
            int tempVar = 0;
            string dateOfCreation = "";
            DateTime tempDateCreation = DateTime.Now;

            if (obj.GetType() == typeof(Method))
            {
                try
                {
                    Method tempMethod = (Method)obj;
                    tempDesc = tempMethod.description;
                    tempVar = tempMethod.Variant;
                    tB_creator.Text = tempMethod.creator;
                    dateOfCreation = tempMethod.date.ToShortDateString();
                    tempDateCreation = tempMethod.date;

                    // Every plate type value selects the only entry, index 0.
                    switch (tempMethod.PlateTyp)
                    {
                        case 0: cB_plateType.SelectedIndex = 0; break;
                        default: cB_plateType.SelectedIndex = 0; break;
                    }
                    // DisableCmbFluidEvents marks this index change as programmatic. A negative
                    // FluidQuantity, or one past the entries, shows the first entry.
                    DisableCmbFluidEvents = true;
                    
                    // if angepasst weil der Type File geändert wurde
                    if (tempMethod.FluidQuantity < 0 || tempMethod.FluidQuantity >= cB_fluid.Items.Count)
                        cB_fluid.SelectedIndex = 0;
                    else 
                        cB_fluid.SelectedIndex = tempMethod.FluidQuantity;

                    DisableCmbFluidEvents = false;

                    // For a Method, one of the two radio buttons is always checked, and the radio
                    // group clears the other.
                    if (tempMethod.PostHeating)
                        rb_postTemper_on.Checked = true; else rb_postTemper_off.Checked = true;
                }
                catch (System.Exception) { }
            }
            if (obj.GetType() == typeof(PreMethod))
            {
                try
                {
                    PreMethod tempMethod = (PreMethod)obj;
                    tempDesc = tempMethod.description;
                    dateOfCreation = tempMethod.date.ToShortDateString();
                    tempDateCreation = tempMethod.date;
                    tB_creator.Text = tempMethod.creator;
                }
                catch { }
            }

            // A null description shows as an empty box.
            edroDateOfCreation.Text = dateOfCreation;
            dateTimePicker.Value = tempDateCreation;
            if (tempDesc == null)
            {
                tB_description.Text = "";
            }
            else
            {
                tB_description.Text = tempDesc;
            }

            
            SetCmbSelection(tempVar);
        }



        /// <summary>
        /// Methode zum Speichern der Daten in einer XML-File (bzw. zum Parsen in einen String)
        /// </summary>
        /// <param name="datei">Pfad zum File oder leer wenn chB_sendToDevice ausgewählt</param>
        /// <param name="methodSet">Methoden-Set-Objekt</param>
        /// <returns></returns>
        private string ToXML(string datei, MethodSet methodSet)
        {

            // Returns "" without writing anything when the set has neither methods nor
            // pre-methods. Otherwise entries without a name are dropped, the set is serialized
            // without an XML declaration or namespaces, and the text is returned; when a path is
            // given, the set is also serialized into that file.
            if (methodSet.Methods.Count == 0 && methodSet.PreMethods.Count == 0)
                return "";
            MethodSet tempMethodSet = new MethodSet();


            // DeleteAllMethods is carried over only when it is true; false and null both leave the
            // new set's default.
            if (methodSet.DeleteAllMethods.HasValue)
            {
                if (methodSet.DeleteAllMethods.Value)
                {
                    tempMethodSet.DeleteAllMethods = true;
                }
            }
            // The delete list goes along; DeleteMethodsSpecified leaves it out under delete-all.
            tempMethodSet.DeleteMethods = methodSet.DeleteMethods;

            //Check Methods
            for (int i = 0; i < methodSet.Methods.Count; i++)
            {
                if (methodSet.Methods[i].MethodName != null)
                {
                    tempMethodSet.Methods.Add(methodSet.Methods[i]);
                }
            }

            //Check PreMethods
            for (int i = 0; i < methodSet.PreMethods.Count; i++)
            {
                if (methodSet.PreMethods[i].MethodName != null)
                {
                    tempMethodSet.PreMethods.Add(methodSet.PreMethods[i]);
                }
            }

            //Serialize
            XmlSerializer serializer = new XmlSerializer(typeof(MethodSet));
            var buffer = new StringBuilder();

            XmlWriterSettings settings = new XmlWriterSettings();   //erzeugt kein Xml- Version-Tag
            settings.OmitXmlDeclaration = true;
            XmlWriter writer = XmlWriter.Create(buffer, settings);
            // Mapping the empty prefix to the empty namespace keeps XmlSerializer from adding the
            // xsi and xsd declarations to the root.
            XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
            ns.Add("", "");

            serializer.Serialize(writer, tempMethodSet, ns);


            string text = buffer.ToString();
            // 512000 characters are reported as 500 KB. The warning does not stop the save.
            if (text.Length > 512000)
            {
                MessageBox.Show("Your script is already big: More than " + (512000 / 1024).ToString() + " KB", "Warning");
            }

            TextWriter tWriter;
            if (datei != "")
            {
                // The file is serialized again from the object, into a UTF-8 stream. Unlike the
                // returned string, it gets the serializer's default XML declaration.
                tWriter = new StreamWriter(datei, false, Encoding.UTF8);
                serializer.Serialize(tWriter, tempMethodSet, ns);
                tWriter.Close();
            }

            // The unsaved flag is cleared even when no file was written, e.g. for GetXMLString.
            bgHasToSave = false;
            return text;
        }

        /// <summary>
        /// Aus der XML-Datei (bzw. aus dem empfangenem XML-String) in das MethodSet-Objekt lesen
        /// </summary>
        /// <param name="datei">XML-File oder leer wenn empfangener String aus connectButton_click</param>
        /// <returns></returns>
        private MethodSet FromXMLFile(string datei)
        {
            // An empty name returns an empty set. The file is not schema-checked here; LoadXML
            // validates it before calling.
            XmlSerializer serializer = new XmlSerializer(typeof(MethodSet));
            MethodSet tempMethodSet = new MethodSet();

            if (datei == "") return tempMethodSet;
            using (XmlReader reader = XmlReader.Create(datei))
            {
                tempMethodSet = serializer.Deserialize(reader) as MethodSet;
            }
            return tempMethodSet;
        }


        private MethodSet FromXMLString(string xmlInput)
        {
            MethodSet tempMethodSet = new MethodSet();
            // The bytes are UTF-8, as the readers expect without a declaration. The stream is read
            // twice, once for validation and once for deserializing.
            byte[] byteArray = Encoding.UTF8.GetBytes(xmlInput);
            MemoryStream tempStream = new MemoryStream(byteArray);
            XmlDocument XmlDoc = new XmlDocument();
            XmlDoc.XmlResolver = null;
            XmlDoc.Schemas.Add(null, XmlReader.Create(new StringReader(QuadeTro.Properties.Resources.MethodSet)));
            XmlDoc.Load(tempStream);
            XmlDoc.Validate(XmlValidationEvent);
            // A schema error returns an empty set and resets XmlError for the next load.
            if (XmlError)
            {
                XmlError = false;
                return new MethodSet();
            }
            
            tempStream.Position = 0;
            XmlSerializer serializer = new XmlSerializer(typeof(MethodSet));
            
            using (XmlReader reader = XmlReader.Create(tempStream))
            {
                tempMethodSet = serializer.Deserialize(reader) as MethodSet;
            }
            return tempMethodSet;
            
        }

        public void Load_MethodSet(MethodSet temp_methodSet, bool IgnoreFileErrors)
        {
            // Replaces the whole editor state with the given set: dMethodSet, the combo items and
            // one table per entry are rebuilt, the first entry's fields are shown, and the delete
            // flags and menu states follow the set. Pre-methods are added before methods, and a
            // name used twice makes Dictionary.Add throw. The set must hold at least one entry,
            // since Methods[0] is read when there are no pre-methods.
            int i = 0;
            ResetMethod();
            cB_method.Items.Clear();
            dMethodSet.Clear();
            foreach(PreMethod tempExp in temp_methodSet.PreMethods)
            {
                dMethodSet.Add(tempExp.MethodName, tempExp);
            }
            foreach(Method tempStatic in temp_methodSet.Methods)
            {
                dMethodSet.Add(tempStatic.MethodName, tempStatic);
            }

            // Tables and combo items are both filled in the dictionary's enumeration order within
            // one loop, so combo item i always matches Source_DataTable[i+1]. A pre-method gets an
            // empty step list, which leaves its table empty.
            List<Step>[] DTArray = new List<Step>[dMethodSet.Count];

            foreach (object tempItem in dMethodSet.Values)
            {
                if (tempItem.GetType() == typeof(Method))
                {
                    DTArray[i] = ((Method)tempItem).Steps;
                    cB_method.Items.Add(((Method)tempItem).MethodName);
                }
                if (tempItem.GetType() == typeof(PreMethod))
                {
                    DTArray[i] = new List<Step>();
                    cB_method.Items.Add(((PreMethod)tempItem).MethodName);
                }
                i++;
            }

            dMethodSet.Values.First();
            // activMethod 0 marks the first entry as the bound one before SetDataTable refills all
            // tables.
            activMethod = 0;
            SetDataTable(DTArray);
            SetChart();
            // The fields shown are those of the first pre-method, or of the first method when
            // there is no pre-method.
            if (temp_methodSet.PreMethods.Count > 0)
            {
                SetMethodElements(temp_methodSet.PreMethods[0]);
            }
            else
            {
                SetMethodElements(temp_methodSet.Methods[0]);
            }
            errorProvider1.Clear();

            {
                // Delete, rename and reset are enabled only when the set holds at least one
                // Method; a set of pre-methods alone leaves them off.
                if (temp_methodSet.Methods.Count > 0)
                {
                    deleteMethodToolStripMenuItem.Enabled = true;
                    renameMethodToolStripMenuItem.Enabled = true;
                    resetMethodToolStripMenuItem.Enabled = true;
                }
                else
                {
                    deleteMethodToolStripMenuItem.Enabled = false;
                    renameMethodToolStripMenuItem.Enabled = false;
                    resetMethodToolStripMenuItem.Enabled = false;
                }
            }

            // The delete list is replaced by the set's list rather than merged with it, and stays
            // empty under delete-all.
            deleteList.Clear();
            if (temp_methodSet.DeleteAllMethods == true)
            {
                deleteAllMethodsAtTheDeviceToolStripMenuItem.CheckState = CheckState.Checked;
                EditDeleteMethodOnDeviceToolStripMenuItem.Enabled = false;
            }
            else
            {
                deleteAllMethodsAtTheDeviceToolStripMenuItem.CheckState = CheckState.Unchecked;
                EditDeleteMethodOnDeviceToolStripMenuItem.Enabled = true;
                if (temp_methodSet.DeleteMethods != null)
                { deleteList = temp_methodSet.DeleteMethods.MethodName; }
            }  

            if (!Check_Input_dvg(false) && !IgnoreFileErrors) { }

            // Selecting the first entry runs the selection handler, which shows its data and binds
            // its table.
            cB_method.SelectedIndex = 0;
        }



        /// <summary>
        /// Validate-List-Status, Set-Selected-List-Eigenschaften, Check-Tabellen-Input
        /// </summary>
        private void cB_method_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Runs for every selection change, including changes made by code. It shows the new
            // entry's temperatures, fields and layout and sets per-variant limits and defaults.
            // Then, unless bgIsCheckErrorHelper is set, it checks the table being left, writes it
            // into the previous method and binds the new table. If that table is incomplete, it
            // selects the previous entry again with the helper flag set, so the nested run skips
            // the checks and clears the flag.
            try
            {
                if (dMethodSet[((ComboBox)sender).Text] is Method)
                {
                    // For a Method the boxes show the start block and lid temperatures; for a
                    // PreMethod, in the else branch, they show its target temperatures.
                    tB_startTemp.Text = ((Method)dMethodSet[((ComboBox)sender).Text]).StartBlockTemperature.ToString();
                    tB_startTempLID.Text = ((Method)dMethodSet[((ComboBox)sender).Text]).StartLidTemperature.ToString();

                    dataGridView.Visible = true;
                    try
                    {
                        SetMethodElements((Method)dMethodSet[((ComboBox)sender).Text]);
                    }
                    catch (KeyNotFoundException) { }
                    SetMethodGuiElements();

                    
                    

                }
                else
                {
                    tB_startTemp.Text = ((PreMethod)dMethodSet[((ComboBox)sender).Text]).TargetBlockTemperature.ToString();
                    tB_startTempLID.Text = ((PreMethod)dMethodSet[((ComboBox)sender).Text]).TargetLidTemp.ToString();
                    dataGridView.Visible = false;
                    SetMethodElements(dMethodSet[((ComboBox)sender).Text]);
                    SetPreMethodGuiElements();
                }
            }
            catch (KeyNotFoundException) { }



            //ODTC96 / ODTC384 - default values for table
            try
            {
                // Limits and defaults depend on the selected method's variant: the maximum slope
                // is 4.4 or 5.0 K/s, the lid default 110 or 115 and the overshoot temperature
                // default 5 or 0. They are set on template table 0, which later Clone calls copy,
                // while tables cloned earlier keep their old defaults. A PreMethod fails the cast
                // and keeps the previous values.
                if ( ( (Method)dMethodSet[ ( (ComboBox)sender ).Text ] ).Variant == VARIANT[ 0 ] )
                {
                    this.SLOPE_MAX_INCL = 4.4;
                    this.Source_DataTable[ 0 ].Columns[ ScriptEditor.COLNAME_LID ].DefaultValue = 110;
                    this.dataGridView.Columns[ ScriptEditor.COLNAME_LID ].DefaultCellStyle.NullValue = 110;
                    this.Source_DataTable[ 0 ].Columns[ ScriptEditor.COLNAME_OVER_TEMP ].DefaultValue = 5;
                    this.dataGridView.Columns[ ScriptEditor.COLNAME_OVER_TEMP ].DefaultCellStyle.NullValue = 5;

                    WndLimits.SetText( WndLimits.Variant.v96 );
                }
                else if ( ( (Method)dMethodSet[ ( (ComboBox)sender ).Text ] ).Variant == VARIANT[ 1 ] )
                {
                    this.SLOPE_MAX_INCL = 5.0;
                    this.Source_DataTable[ 0 ].Columns[ ScriptEditor.COLNAME_LID ].DefaultValue = 115;
                    this.dataGridView.Columns[ ScriptEditor.COLNAME_LID ].DefaultCellStyle.NullValue = 115;
                    this.Source_DataTable[ 0 ].Columns[ ScriptEditor.COLNAME_OVER_TEMP ].DefaultValue = 0;
                    this.dataGridView.Columns[ ScriptEditor.COLNAME_OVER_TEMP ].DefaultCellStyle.NullValue = 0;

                    WndLimits.SetText( WndLimits.Variant.v384 );
                }
            }
            catch(KeyNotFoundException) { }
            catch (InvalidCastException) { } //Exception - sometimes throw invalid cast, burt nothing we could do!



            if (!bgIsCheckErrorHelper)
            {
                bCheckError = true;
                //refresh current vars (needed at first run)
                //previous method
                int previousMethIndx = activMethod;
                // activMethod still holds the index of the method whose table is bound, so it
                // names the method being left.
                string temp_previousMeth = cB_method.Items[previousMethIndx].ToString();

                if (cB_method.Items.Count < 1) return;
                EndEdit(); //end Edit so that Data could be updated to the lists (set and table)

                // bCheckError is cleared before the check. The single & runs both checks, so
                // Check_Input_dvg(true) colors the empty cells even when Check_DataTable fails.
                bCheckError = false;
                // Leaving a method whose table is incomplete is refused. The table is checked, as the
                // grid may already be hidden for a pre-method. A pre-method has no table, and a method
                // just added is already the active one, so neither is checked.
                if (previousMethIndx != cB_method.SelectedIndex && dMethodSet[temp_previousMeth] is Method && !(Check_Input_dvg(true) & Check_DataTable(Source_DataTable[activDataTable]))) { bCheckError = true; }

                //current/newSelected method
                if (cB_method.SelectedIndex >= 0 && dMethodSet.Count >= cB_method.Items.Count)
                {
                    // Visible reflects the newly selected entry, set above. The steps are written
                    // into the entry being left only when the check passed, and a failed cast for
                    // a pre-method is ignored. A Method's PidSet is restored after the assignment.
                    if (dataGridView.Visible)//DataTable steps - Methods/Premethods hat Step-Tabelle
                    {
                        PIDSet.PIDSet tempPidSet = null;
                        if (dMethodSet[temp_previousMeth].GetType() == typeof(Method))
                        {
                            tempPidSet = ((Method)dMethodSet[temp_previousMeth]).PidSet;
                        }

                        if (!bCheckError)
                        {
                            try
                            {
                                ((Method)dMethodSet[temp_previousMeth]).Steps = GetData_from_dgv();
                            }
                            catch (InvalidCastException) { }
                        }
                        if (dMethodSet[temp_previousMeth].GetType() == typeof(Method))
                        {
                            ((Method)dMethodSet[temp_previousMeth]).PidSet = tempPidSet;
                        }
                    }
                    else//PreMethods is hat non DataTable Steps
                    {
                    }

                    // From here on, activMethod names the new entry.
                    if (cB_method.SelectedIndex >= 0) activMethod = cB_method.SelectedIndex;


                    //draw chart and dataTable
                    if (!bCheckError)
                    {
                        // Binds the new entry's table and draws it. This is skipped when the check
                        // failed, since the selection is about to be reverted.
                        ChangeDataTable(activMethod);
                    }
                }

                if (bCheckError)//
                {
                    // The helper flag makes the nested selection handler, raised by the next line,
                    // skip this block and clear the flag.
                    bgIsCheckErrorHelper = true;
                    cB_method.SelectedIndex = previousMethIndx;
                }
            }
            else
            {
                bgIsCheckErrorHelper = false;
            }
        }

        
        /// <summary>
        /// Switches the form to the pre-method layout. The table, the chart and the method-only
        /// fields are hidden, chart_preMethod shows the target temperature, and the time labels
        /// show a fixed 600 s estimate, formatted as 00.00:10:00. tB_startTemp must hold a number,
        /// because it is converted for the chart.
        /// </summary>
        private void SetPreMethodGuiElements()
        {
            edroMethType.Text = "Temperature initialization Step";

            dataGridView.Enabled = false;
            chart.Enabled = false;

            dataGridView.Visible = false;
            chart.Visible = false;

            p_PostHeating.Visible = false;
            l_PostHeating.Visible = false;
            
            l_plate.Visible = false;
            l_fluid.Visible = false;

            cB_fluid.Visible = false;
            cB_plateType.Visible = false;
            l_Variant.Visible = false;
            cb_ModelType.Visible = false;
            
            chart_preMethod.SetChart(System.Convert.ToDouble(tB_startTemp.Text));
            chart_preMethod.Visible = true;

            l_startTempLID.Text = "target temperature LID";
            l_startTemp.Text = "target temperature";

            string label = "";
            TimeSpan ts = TimeSpan.FromSeconds(600);//StaticStep-Default-EstimatedTime
            label = "estimasted time:" + "\n" +
                    "Days: " + ts.Days + "\n" +
                    "Hours: " + ts.Hours + "" +
                    "\n" + "Minutes: " + ts.Minutes + "" +
                    "\n" + "Seconds: " + ts.Seconds;

            tt.SetToolTip(l_totalTime, label);
            tt.SetToolTip(label8, label);
            tt.SetToolTip(panel1, label);

            l_totalTime.Text = TimeSpan.FromSeconds(600).ToString(@"dd\.hh\:mm\:ss");

        }
        /// <summary>
        /// Switches back to the method layout. The fluid box is hidden for the second model type,
        /// and the time labels show totalseconds, e.g. 3725 s as 00.01:02:05.
        /// </summary>
        private void SetMethodGuiElements()
        {
            edroMethType.Text = "Method";

            dataGridView.Enabled = true;
            chart.Enabled = true;

            dataGridView.Visible = true;
            chart.Visible = true;

            p_PostHeating.Visible = true;
            l_PostHeating.Visible = true;

            if ( cb_ModelType.SelectedIndex == 1 ) 
            {
                cB_fluid.Hide();
                l_fluid.Hide();
            }
            else
            {
                cB_fluid.Show();
                l_fluid.Show();
            }

            cB_plateType.Visible = true;
            l_plate.Visible = true;

            chart_preMethod.Visible = false;
            l_Variant.Visible = true;
            cb_ModelType.Visible = true;
            
            l_startTempLID.Text = "start temperature LID";
            l_startTemp.Text = "start temperature";

            string label = "";
            TimeSpan ts = TimeSpan.FromSeconds(totalseconds);
            label = "estimasted time:" + "\n" +
                    "Days: " + ts.Days + "\n" +
                    "Hours: " + ts.Hours + "" +
                    "\n" + "Minutes: " + ts.Minutes + "" +
                    "\n" + "Seconds: " + ts.Seconds;
            
            tt.SetToolTip(l_totalTime, label);
            tt.SetToolTip(label8, label);
            tt.SetToolTip(panel1, label);

            l_totalTime.Text = TimeSpan.FromSeconds(totalseconds).ToString(@"dd\.hh\:mm\:ss");
        }

        private void SetPreMethodValues(PreMethod pm)
        {
        }

        /// <summary>
        /// Fehlermeldung falsche XML-Syntax
        /// </summary>
        private void XmlValidationEvent(object sender, System.Xml.Schema.ValidationEventArgs e)
        {
            // Raised by XmlDocument.Validate for each schema error or warning. The schema is read
            // again only to show its version in the message title. Setting XmlError tells the
            // calling loader to stop.
            XmlSchema xmlSchema = XmlSchema.Read(XmlReader.Create(new StringReader(QuadeTro.Properties.Resources.MethodSet)), null);
            MessageBox.Show("Incorrect XML file\n" + e.Message, e.Severity.ToString() + " (Xml Schema Version " + xmlSchema.Version + ")", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            XmlError = true;
        }

        #endregion // Methoden aus Methods.cs

        #region Methoden von PreMethod-Chart.cs
        /// <summary>
        /// Clears the designer's series, titles and legends, labels the axes, starts the time axis
        /// at 0 and allows range selection with the cursor. Hooking chart_Paint makes the time
        /// labels refresh on each repaint.
        /// </summary>
        private void InitChart()
        {
            chart.Titles.Clear();
            chart.Series.Clear();
            chart.Legends.Clear();

            chart.BackColor = SystemColors.Control;
            chart.ChartAreas[0].AxisX.Title = "time in seconds";
            chart.ChartAreas[0].AxisY.Title = "temperature in °C";
            chart.ChartAreas[0].AxisX.Minimum = 0;

            chart.ChartAreas[0].CursorX.IsUserSelectionEnabled = true;
            chart.Paint += new System.Windows.Forms.PaintEventHandler(this.chart_Paint);
        }
        private void chart_Paint(object sender, PaintEventArgs e)
        {
            // Formats totalseconds into the label and the tooltips of the total-time controls on
            // every chart repaint, so they follow DrawChartNew without being set there. Example:
            // 90061 s gives 01.01:01:01, with 1 day, 1 hour, 1 minute and 1 second.
            string label_totalTime;
            TimeSpan ts = TimeSpan.FromSeconds(totalseconds);
            label_totalTime = "estimasted time:" + "\n" +
            "Days: " + ts.Days + "\n" +
            "Hours: " + ts.Hours + "" +
            "\n" + "Minutes: " + ts.Minutes + "" +
            "\n" + "Seconds: " + ts.Seconds;

            tt.SetToolTip(l_totalTime, label_totalTime);
            tt.SetToolTip(label8, label_totalTime);
            tt.SetToolTip(panel1, label_totalTime);
            l_totalTime.Text = TimeSpan.FromSeconds(totalseconds).ToString(@"dd\.hh\:mm\:ss");
        }

        /// <summary>
        /// Serien und Zeiten aller Methodentabellen berechnen (Diagramm wird geleert)
        /// </summary>
        private void SetChart()
        {
            // Runs the series and time calculations over every method table with a start of 25 °C,
            // clearing the chart after each table. Only an exception from a table reaches the
            // user, as a message.
            chart.Series.Clear();
            try
            {
                int steps;
                MethSeries methodSeries;
                for (int i = 1; i < Source_DataTable.Count; i++)
                {
                    StepsCalc.GetSeries(out steps, out methodSeries, Source_DataTable[i], 25);
                    StepsCalc.TimeCalc(Source_DataTable[i]);
                    chart.Series.Clear();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// fügt in die Linie ein Anhang der Dauer der Nach-Plateauzeit ein (originalLine + 1/10th)
        /// </summary>
        /// <param name="methodSeries"></param>
        /// <returns></returns>
        private PostSeries AddPostTemper(MethSeries methodSeries)
        {
            // Adds a flat segment after the last point, at its temperature and one tenth of its
            // time long. Example: a last point of (3600 s, 4 °C) gives a second point at (3960 s,
            // 4 °C). With fewer than two points the returned series is empty.
            PostSeries postSeries = new PostSeries();
            if (methodSeries.Points.Count < 2)
            {
                return postSeries;
            }

            postSeries.Points.Add(methodSeries.Points[methodSeries.Points.Count - 1].Clone());
            double x = methodSeries.Points[methodSeries.Points.Count - 1].XValue;
            double y = methodSeries.Points[methodSeries.Points.Count - 1].YValues[0];
            x += methodSeries.Points[methodSeries.Points.Count - 1].XValue / 10;
            postSeries.Points.AddXY(x, y);

            return postSeries;
        }
        #endregion //Methoden von PreMethod-Chart.cs

        //Generic datagridview manipulating code
        //Methode getriggert für beliebig viele Zellen (also Spalten) im dataGridView - mit Aufruf der Selben Methode EditingControlShowing()
        private void dataGridView_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            // The grid reuses its editing control for many cells, so Enter is removed before it is
            // added again, which keeps one subscription.
            e.Control.Enter -= new EventHandler(EditingControl_Enter);
            e.Control.Enter += new EventHandler(EditingControl_Enter);
        }

        #region Datagrid Clipboard Event

        private void EditingControl_Enter(object sender, EventArgs e)
        {
            // Attaches the paste and key checks to the text box each time it gets focus.
            // EditingControlShowing_Leave removes them on leave, so each handler is attached once
            // while the box has focus. The cast expects every column to edit with a text box.
            DataGridViewTextBoxEditingControl a_textBox = (DataGridViewTextBoxEditingControl)sender;  //cast: DataGridViewTextBoxEditingControl(Object)

            a_textBox.MouseDown += new MouseEventHandler(DataCellVerifyEvent_MouseDown);     //neuer event-Handler/Textbox
            a_textBox.MouseUp += new MouseEventHandler(DataCellVerifyEvent_MouseUp);         //neuer event-Handler/Textbox 
            a_textBox.PreviewKeyDown += new PreviewKeyDownEventHandler(DataCellVerifyEvent_PreviewKeyDown);
            a_textBox.KeyUp += new KeyEventHandler(DataCellVerifyEvent_KeyUp);

            a_textBox.KeyPress += new KeyPressEventHandler(DataCellVerify_KeyPress);
            

            a_textBox.Leave += new EventHandler(EditingControlShowing_Leave);
        }

        /// <summary>
        /// On a right click, predicts the cell text that pasting the clipboard would give and
        /// checks it against the column's pattern and maximum. An invalid result calls
        /// GetClipboard, and the following MouseUp calls SetClipboard. Columns 1 to 7 hold doubles
        /// and columns 8 to 11 integers.
        /// </summary>
        private void DataCellVerifyEvent_MouseDown(object sender, MouseEventArgs e)
        {
            if (sender.GetType() == typeof(DataGridViewTextBoxEditingControl))
            {
                DataGridViewTextBoxEditingControl a_textBox = (DataGridViewTextBoxEditingControl)sender;

                if (e.Button == MouseButtons.Right)
                {
                    char decimalSign = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator[0];
                    string tempString;

                    //Doubles
                    if (dataGridView.CurrentCell.ColumnIndex == 1 | dataGridView.CurrentCell.ColumnIndex == 2 | dataGridView.CurrentCell.ColumnIndex == 3 ||
                        dataGridView.CurrentCell.ColumnIndex == 4 | dataGridView.CurrentCell.ColumnIndex == 5 | dataGridView.CurrentCell.ColumnIndex == 6 | dataGridView.CurrentCell.ColumnIndex == 7)
                    {
                        // The checks run when the cell or the clipboard lacks a decimal separator,
                        // or when the clipboard parses as a number.
                        if (!a_textBox.Text.Contains(decimalSign) | !Clipboard.GetText().Contains(decimalSign) | Double.TryParse(Clipboard.GetText(), out _))
                        {

                            // The predicted text is the cell text with the selection replaced by
                            // the clipboard, or with the clipboard inserted at the caret. Example:
                            // "1." with the caret at the end and clipboard "5" gives "1.5".
                            tempString = a_textBox.Text;//Check and limit strLen
                            if (a_textBox.SelectedText.Length > 0)
                                tempString = tempString.Remove(a_textBox.SelectionStart, a_textBox.SelectionLength).Insert(a_textBox.SelectionStart, Clipboard.GetText());
                            else
                                tempString = tempString.Insert(a_textBox.SelectionStart, Clipboard.GetText());

                            switch (dataGridView.CurrentCell.ColumnIndex)
                            {
                                case 1:
                                case 4:
                                case 7:
                                    if (!String.IsNullOrEmpty(tempString))
                                    {
                                        if (!Regex.Match(tempString, slopePattern).Success ||
                                        Convert.ToDouble(tempString) > SLOPE_MAX_INCL)
                                        {
                                            ClipboardTempCell.GetClipboard();
                                        }
                                    }
                                    break;
                                case 2:
                                    if (!String.IsNullOrEmpty(tempString))
                                    {
                                        if (!Regex.Match(tempString, platTempPattern).Success ||
                                        Convert.ToDouble(tempString) > PLATTEMP_MAX_INCL)
                                        {
                                            ClipboardTempCell.GetClipboard();
                                        }
                                    }
                                    break;
                                case 3:
                                    if (!String.IsNullOrEmpty(tempString))
                                    {
                                        if (!Regex.Match(tempString, platTimePattern).Success)
                                        {
                                            ClipboardTempCell.GetClipboard();
                                        }
                                    }
                                    break;
                                case 6:
                                    if (!String.IsNullOrEmpty(tempString))
                                    {
                                        if (!Regex.Match(tempString, overShootTimePattern).Success ||
                                        Convert.ToDouble(tempString) > OVERSHOOTTIME_MAX_INCL)
                                        {
                                            ClipboardTempCell.GetClipboard();
                                        }
                                    }
                                    break;
                                case 5:
                                    if (!String.IsNullOrEmpty(tempString))
                                    {
                                        if (!Regex.Match(tempString, overShootTempPattern).Success ||
                                        Convert.ToDouble(tempString) > OVERSHOOTTEMP_MAX_INCL)
                                        {
                                            ClipboardTempCell.GetClipboard();
                                        }
                                    }
                                    break;
                            }
                        }
                    }
                    //Ints
                    if (dataGridView.CurrentCell.ColumnIndex == 8 | dataGridView.CurrentCell.ColumnIndex == 9 | dataGridView.CurrentCell.ColumnIndex == 10 | dataGridView.CurrentCell.ColumnIndex == 11)
                    {
                        // Integer columns accept only clipboard text that parses as Int32.
                        if (!Int32.TryParse(Clipboard.GetText(), out _))
                        {
                            ClipboardTempCell.GetClipboard();
                        }
                        else
                        {
                            tempString = a_textBox.Text;//Check and limit strLen
                            if (a_textBox.SelectedText.Length > 0)
                                tempString = tempString.Remove(a_textBox.SelectionStart, a_textBox.SelectionLength).Insert(a_textBox.SelectionStart, Clipboard.GetText());
                            else
                                tempString = tempString.Insert(a_textBox.SelectionStart, Clipboard.GetText());

                            switch (dataGridView.CurrentCell.ColumnIndex)
                            {
                                case 8://go to step must be within methods range
                                    if (!String.IsNullOrEmpty(tempString))
                                    {
                                        // Go-to values must point to an earlier step. Row index 3
                                        // is step 4, so 1 to 3 pass and 4 fails.
                                        if (Convert.ToInt32(tempString) > dataGridView.CurrentRow.Index)
                                        {
                                            ClipboardTempCell.GetClipboard();
                                        }
                                    }
                                    break;
                                case 9:
                                    if (!String.IsNullOrEmpty(tempString))
                                    {
                                        if (Convert.ToDouble(tempString) > LOOP_MAX_INCL)
                                        {
                                            ClipboardTempCell.GetClipboard();
                                        }
                                    }
                                    break;
                                case 10:
                                    // PID_PATTERN refuses any second digit, and 0: "1" followed by
                                    // "2" gives "12", which fails.
                                    if (!Regex.Match(tempString, PID_PATTERN).Success)
                                    {
                                        ClipboardTempCell.GetClipboard();
                                    }
                                    break;
                                case 11:
                                    if (!String.IsNullOrEmpty(tempString))
                                    {
                                        if (Convert.ToDouble(tempString) > LID_MAX_INCL)
                                        {
                                            ClipboardTempCell.GetClipboard();
                                        }
                                    }
                                    break;
                            }
                        }
                    }
                }//SRC MouseRight
            }//SRC a_textBox
        }

        /// <summary>
        /// Pairs with the GetClipboard call in the mouse-down check.
        /// </summary>
        private void DataCellVerifyEvent_MouseUp(object sender, MouseEventArgs e)
        {
            ClipboardTempCell.SetClipboard();
        }

        /// <summary>
        /// The Ctrl+V counterpart of the right-click check, run before the paste happens. It
        /// predicts the pasted text the same way and, on failure, calls GetClipboard and flashes
        /// the box in failcolor.
        /// </summary>
        private void DataCellVerifyEvent_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (sender.GetType() == typeof(DataGridViewTextBoxEditingControl))
            {
                DataGridViewTextBoxEditingControl a_textBox = (DataGridViewTextBoxEditingControl)sender;

                if (e.Control == true && e.KeyCode == Keys.V)
                {
                    // The timer turns the box white again 100 ms after a failed check. It is
                    // created on each Ctrl+V and started only on failure.
                    Timer TimerCellBG = new Timer();
                    TimerCellBG.Interval = 100;
                    TimerCellBG.Tick += delegate (object sender_tick, EventArgs args)
                    {
                        TimerCellBG.Stop();
                        a_textBox.BackColor = Color.White;
                    };

                    char decimalSign = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator[0];

                    //temperature values
                    if (dataGridView.CurrentCell.ColumnIndex >= 1 && dataGridView.CurrentCell.ColumnIndex <= 7)
                    {
                        if (!a_textBox.Text.Contains(decimalSign) | !Clipboard.GetText().Contains(decimalSign) | Double.TryParse(Clipboard.GetText(), out _))
                        {
                            string tempString;
                            tempString = a_textBox.Text;//Check and limit strLen
                            if (a_textBox.SelectedText.Length > 0)
                                tempString = tempString.Remove(a_textBox.SelectionStart, a_textBox.SelectionLength).Insert(a_textBox.SelectionStart, Clipboard.GetText());
                            else
                                tempString = tempString.Insert(a_textBox.SelectionStart, Clipboard.GetText());

                            switch (dataGridView.CurrentCell.ColumnIndex)
                            {
                                case 1:
                                case 4:
                                case 7:
                                    if (!String.IsNullOrEmpty(tempString))
                                    {
                                        if (!Regex.Match(tempString, slopePattern).Success ||
                                        Convert.ToDouble(tempString) > SLOPE_MAX_INCL)
                                        {
                                            ClipboardTempCell.GetClipboard();
                                            a_textBox.BackColor = failcolor;
                                            TimerCellBG.Start();
                                        }
                                    }
                                    break;
                                case 2:
                                    if (!String.IsNullOrEmpty(tempString))
                                    {
                                        if (!Regex.Match(tempString, platTempPattern).Success ||
                                        Convert.ToDouble(tempString) > PLATTEMP_MAX_INCL)
                                        {
                                            ClipboardTempCell.GetClipboard();
                                            a_textBox.BackColor = failcolor;
                                            TimerCellBG.Start();
                                        }
                                    }
                                    break;
                                case 3:
                                    if (!String.IsNullOrEmpty(tempString))
                                    {
                                        if (!Regex.Match(tempString, platTimePattern).Success)
                                        {
                                            ClipboardTempCell.GetClipboard();
                                            a_textBox.BackColor = failcolor;
                                            TimerCellBG.Start();
                                        }
                                    }
                                    break;
                                case 6:
                                    if (!String.IsNullOrEmpty(tempString))
                                    {
                                        if (!Regex.Match(tempString, overShootTimePattern).Success ||
                                        Convert.ToDouble(tempString) > OVERSHOOTTIME_MAX_INCL)
                                        {
                                            ClipboardTempCell.GetClipboard();
                                            a_textBox.BackColor = failcolor;
                                            TimerCellBG.Start();
                                        }
                                    }
                                    break;
                                case 5:
                                    if (!String.IsNullOrEmpty(tempString))
                                    {
                                        if (!Regex.Match(tempString, overShootTempPattern).Success ||
                                        Convert.ToDouble(tempString) > OVERSHOOTTEMP_MAX_INCL)
                                        {
                                            ClipboardTempCell.GetClipboard();
                                            a_textBox.BackColor = failcolor;
                                            TimerCellBG.Start();
                                        }
                                    }
                                    break;
                            }
                        }
                    }

                    //ints
                    if (dataGridView.CurrentCell.ColumnIndex == 8 | dataGridView.CurrentCell.ColumnIndex == 9 | dataGridView.CurrentCell.ColumnIndex == 10 | dataGridView.CurrentCell.ColumnIndex == 11)
                    {
                        // An integer column refuses a non-numeric clipboard, here without a color
                        // flash.
                        if (!Int32.TryParse(Clipboard.GetText(), out _))
                        {
                            ClipboardTempCell.GetClipboard();
                        }
                        else
                        {
                            string tempString;
                            tempString = a_textBox.Text;//Check and limit strLen
                            if (a_textBox.SelectedText.Length > 0)
                                tempString = tempString.Remove(a_textBox.SelectionStart, a_textBox.SelectionLength).Insert(a_textBox.SelectionStart, Clipboard.GetText());
                            else
                                tempString = tempString.Insert(a_textBox.SelectionStart, Clipboard.GetText());

                            switch (dataGridView.CurrentCell.ColumnIndex)
                            {
                                case 8:
                                    if (!String.IsNullOrEmpty(tempString))
                                    {
                                        if (Convert.ToInt32(tempString) > dataGridView.CurrentRow.Index)
                                        {
                                            ClipboardTempCell.GetClipboard();
                                            a_textBox.BackColor = failcolor;
                                            TimerCellBG.Start();
                                        }
                                    }
                                    break;
                                case 9:
                                    if (!String.IsNullOrEmpty(tempString))
                                    {
                                        if (Convert.ToDouble(tempString) > LOOP_MAX_INCL)
                                        {
                                            ClipboardTempCell.GetClipboard();
                                            a_textBox.BackColor = failcolor;
                                            TimerCellBG.Start();
                                        }
                                    }
                                    break;
                                case 10:
                                    if (!Regex.Match(tempString, PID_PATTERN).Success)
                                    {
                                        ClipboardTempCell.GetClipboard();
                                        a_textBox.BackColor = failcolor;
                                        TimerCellBG.Start();
                                    }
                                    break;
                                case 11:
                                    if (!String.IsNullOrEmpty(tempString))
                                    {
                                        if (Convert.ToDouble(tempString) > LID_MAX_INCL)
                                        {
                                            ClipboardTempCell.GetClipboard();
                                            a_textBox.BackColor = failcolor;
                                            TimerCellBG.Start();
                                        }
                                    }
                                    break;
                            }
                        }
                    }
                }//SRC ctrl-v
            }//SRC tempControl
        }

        /// <summary>
        /// Pairs with the GetClipboard call in PreviewKeyDown.
        /// </summary>
        private void DataCellVerifyEvent_KeyUp(object sender, KeyEventArgs e)
        {
            ClipboardTempCell.SetClipboard();
        }


        //Methode für Key-Press-Input-Überprüfung der Zelleninhalte - auch rein,  wenn per Ctrl-V ein Inhalt in der Zelle vorhanden ist
        private void DataCellVerify_KeyPress(object sender, KeyPressEventArgs e)
        {
            // KeyPress decides on each typed character before it is inserted; setting Handled
            // refuses it. KeyPress_Double and KeyPress_Int refuse wrong characters and build the
            // predicted text. A true result ends the case; otherwise the pattern and limit checks
            // run on the predicted text.
            if (!SecurityToken) return;

            if (sender.GetType() == typeof(DataGridViewTextBoxEditingControl)) //Typ TextBoxControl zur Zeit aktiv
            {
                DataGridViewTextBoxEditingControl tempControl = (DataGridViewTextBoxEditingControl)sender;
                string tempstring_textBox = tempControl.Text;
                Timer TimerCellBG = new Timer();
                TimerCellBG.Interval = 100;
                TimerCellBG.Tick += delegate (object sender_tick, EventArgs args)
                {
                    TimerCellBG.Stop();
                    tempControl.BackColor = Color.White;
                };

                switch (dataGridView.CurrentCell.ColumnIndex)///Table-Switch
                {
                    case 0://Step. number of rows can only be in reference to step//No change to this row.
                        break;
                    //Doubles
                    case 1:
                    case 4:
                    case 7:
                        // Example for slope: text "4.4" with the caret at the end and the key '5'
                        // predicts "4.45", which the pattern allows; typing '1' after "4.45"
                        // predicts "4.451", which is refused. The maximum is checked later, in
                        // ValidateDataTableCellInput.
                        if (KeyPress_Double(ref e, ref tempControl, ref tempstring_textBox, ref TimerCellBG)) break;
                        if (!String.IsNullOrEmpty(tempstring_textBox))
                        {
                            if (!Regex.Match(tempstring_textBox, slopePattern).Success)
                            {
                                e.Handled = true;
                                tempControl.BackColor = failcolor;
                                TimerCellBG.Start();
                            }
                        }
                        break;
                    case 2:
                        // For plateau temperature only the format is checked here; the limits of
                        // 99 °C and 4 °C are checked when the cell is validated.
                        if (KeyPress_Double(ref e, ref tempControl, ref tempstring_textBox, ref TimerCellBG)) break;
                        if (!String.IsNullOrEmpty(tempstring_textBox))
                        {
                            if (!Regex.Match(tempstring_textBox, platTempPattern).Success)
                            {
                                e.Handled = true;
                                tempControl.BackColor = failcolor;
                                TimerCellBG.Start();
                            }
                        }
                        break;
                    case 3:
                        if (KeyPress_Double(ref e, ref tempControl, ref tempstring_textBox, ref TimerCellBG)) break;
                        if (!String.IsNullOrEmpty(tempstring_textBox))
                        {
                            if (!Regex.Match(tempstring_textBox, platTimePattern).Success)
                            {
                                e.Handled = true;
                                tempControl.BackColor = failcolor;
                                TimerCellBG.Start();
                            }
                        }
                        break;
                    case 6:
                        // Overshoot time must also stay at or below 9 s as it is typed: "9.5"
                        // passes the pattern but fails the maximum.
                        if (KeyPress_Double(ref e, ref tempControl, ref tempstring_textBox, ref TimerCellBG)) break;
                        if (!String.IsNullOrEmpty(tempstring_textBox))
                        {
                            if (!Regex.Match(tempstring_textBox, overShootTimePattern).Success ||
                            Convert.ToDouble(tempstring_textBox) > OVERSHOOTTIME_MAX_INCL)
                            {
                                e.Handled = true;
                                tempControl.BackColor = failcolor;
                                TimerCellBG.Start();
                            }
                        }
                        break;
                    case 5:
                        if (KeyPress_Double(ref e, ref tempControl, ref tempstring_textBox, ref TimerCellBG)) break;
                        if (!String.IsNullOrEmpty(tempstring_textBox))
                        {
                            if (!Regex.Match(tempstring_textBox, overShootTempPattern).Success ||
                            Convert.ToDouble(tempstring_textBox) > OVERSHOOTTEMP_MAX_INCL)
                            {
                                e.Handled = true;
                                tempControl.BackColor = failcolor;
                                TimerCellBG.Start();
                            }
                        }
                        break;
                    //Ints
                    case 8:
                        if (KeyPress_Int(ref e, ref tempControl, ref tempstring_textBox, ref TimerCellBG)) break;
                        if (!String.IsNullOrEmpty(tempstring_textBox))
                        {
                            // Example: in row index 2 (step 3), typing '3' predicts 3, which is
                            // more than 2, so the key is refused.
                            if (Convert.ToInt32(tempstring_textBox) > dataGridView.CurrentRow.Index)//go to step must be within methods range
                            {
                                e.Handled = true;
                                tempControl.BackColor = failcolor;
                                TimerCellBG.Start();
                            }
                        }
                        break;
                    case 9:
                        if (KeyPress_Int(ref e, ref tempControl, ref tempstring_textBox, ref TimerCellBG)) break;
                        if (!String.IsNullOrEmpty(tempstring_textBox))
                        {
                            // Loops above 100 are refused: "100" passes and "101" does not.
                            if (Convert.ToDouble(tempstring_textBox) > LOOP_MAX_INCL)
                            {
                                e.Handled = true;
                                tempControl.BackColor = failcolor;
                                TimerCellBG.Start();
                            }
                        }
                        break;
                    case 10:
                        if (KeyPress_Int(ref e, ref tempControl, ref tempstring_textBox, ref TimerCellBG)) break;
                        if (!Regex.Match(tempstring_textBox, PID_PATTERN).Success)
                        {
                            e.Handled = true;
                            tempControl.BackColor = failcolor;
                            TimerCellBG.Start();
                        }
                        break;
                    case 11:
                        if (KeyPress_Int(ref e, ref tempControl, ref tempstring_textBox, ref TimerCellBG)) break;
                        if (!String.IsNullOrEmpty(tempstring_textBox))
                        {
                            // The lid maximum is 115; the minimum of 30 is checked in
                            // CellValidating.
                            if (Convert.ToDouble(tempstring_textBox) > LID_MAX_INCL)
                            {
                                e.Handled = true;
                                tempControl.BackColor = failcolor;
                                TimerCellBG.Start();
                            }
                        }
                        break;
                    default:
                        // Reached for any column beyond 11.
                        MessageBox.Show("Row undefined!");
                        break;
                }
            }//sender-Type-DataGridViewTextBoxEditingControl

        }

        /// <summary>
        /// Detaches every handler that EditingControl_Enter attached, this one included, so the
        /// reused control does not collect duplicates.
        /// </summary>
        private void EditingControlShowing_Leave(object sender, EventArgs e)
        {
            if (sender.GetType() == typeof(DataGridViewTextBoxEditingControl))
            {
                DataGridViewTextBoxEditingControl a_textBox = (DataGridViewTextBoxEditingControl)sender;

                a_textBox.MouseDown -= new MouseEventHandler(DataCellVerifyEvent_MouseDown);
                a_textBox.MouseUp -= new MouseEventHandler(DataCellVerifyEvent_MouseUp);
                a_textBox.PreviewKeyDown -= new PreviewKeyDownEventHandler(DataCellVerifyEvent_PreviewKeyDown);
                a_textBox.KeyUp -= new KeyEventHandler(DataCellVerifyEvent_KeyUp);

                a_textBox.KeyPress -= new KeyPressEventHandler(DataCellVerify_KeyPress);

                a_textBox.Leave -= new EventHandler(EditingControlShowing_Leave);
            }
        }
        //Unterfunktionen für den manuellen Inputcheck der eingegebenen Zeichen in der Datatable
        private bool KeyPress_Int(ref KeyPressEventArgs e, ref DataGridViewTextBoxEditingControl tempControl, ref string tempstring_textBox, ref Timer timer)
        {

            // Returns true to end the caller's case: either the key was refused, or it is a
            // control key such as Backspace, which passes unchecked. For a digit it builds the
            // predicted text in the ref string, with the selection replaced or the key inserted at
            // the caret, and returns false.
            if (!char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar))
            {
                e.Handled = true;
                tempControl.BackColor = failcolor;
                timer.Start();
                return true;//tb-neu
            }
            else if (char.IsControl(e.KeyChar))//if BackSpace, enter etc.
            {
                return true;
            }
            else
            {
                if (tempControl.SelectedText.Length > 0)
                    tempstring_textBox = tempstring_textBox.Remove(tempControl.SelectionStart, tempControl.SelectionLength).Insert(tempControl.SelectionStart, e.KeyChar.ToString());
                else
                    tempstring_textBox = tempstring_textBox.Insert(tempControl.SelectionStart, e.KeyChar.ToString());

                return false;
            }
        }
        private bool KeyPress_Double(ref KeyPressEventArgs e, ref DataGridViewTextBoxEditingControl tempControl, ref string tempstring_textBox, ref Timer timer)
        {
            // Refuses keys that are neither a digit, a control key nor the decimal separator, and
            // any non-digit once the text already holds a separator. Otherwise it predicts the
            // text: a character replaces the selection or goes in at the caret, Backspace removes
            // the character before the caret, and other control keys leave it unchanged. Example:
            // "12.5" with the caret after the 2, then Backspace, predicts "1.5".
            char decimalSign = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator[0];

            if ((!char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar) && !e.KeyChar.Equals(decimalSign)) |//no digit, no control and it is not e.KeyChar.Equals(decimalSign)
            (!char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar) && tempControl.Text.Contains(decimalSign)))//no digit, no control and has already decimal placeholder?
            {
                e.Handled = true;
                tempControl.BackColor = failcolor;
                timer.Start();

                return true;//tb-neu
            }

            else//Sonst - Gewünschte Buchstaben
            {
                if (!char.IsControl(e.KeyChar))
                {
                    if (tempControl.SelectedText.Length > 0)
                        tempstring_textBox = tempstring_textBox.Remove(tempControl.SelectionStart, tempControl.SelectionLength).Insert(tempControl.SelectionStart, e.KeyChar.ToString());
                    else
                        tempstring_textBox = tempstring_textBox.Insert(tempControl.SelectionStart, e.KeyChar.ToString());
                }
                else
                {
                    if (e.KeyChar == (char)Keys.Back && tempControl.SelectionStart > 0)
                    {
                        tempstring_textBox = tempstring_textBox.Remove(tempControl.SelectionStart - 1, 1);
                    }
                }

                return false;
            }
        }


        #endregion Datagrid Clipboard Events DataCellVerifyEvent

        #region Methoden aus DataTable


        /// <summary>
        /// Eingabetabelle Erstellung und Style Gestaltung (Methode wird im Konstruktor der Klasse ScriptEditor an erster Stelle aufgerufen.)
        /// </summary>
        private void DataTableStyle()
        {
            // Creates template table 0 with the twelve step columns and their defaults, clones it
            // as table 1, binds the grid to table 1 through the BindingSource, and sets widths,
            // visibility and null display values on the generated grid columns. It must run after
            // InitializeComponent and before anything reads Source_DataTable.
            Source_DataTable.Add(new DataTable());
            Source_DataTable[0].Columns.Add(COLNAME_STEP, typeof(int));
            Source_DataTable[0].Columns.Add(COLNAME_SLOPE, typeof(double));
            Source_DataTable[0].Columns.Add(COLNAME_PLAT_TEMP, typeof(double));
            Source_DataTable[0].Columns.Add(COLNAME_PLAT_TIME, typeof(double));
            Source_DataTable[0].Columns.Add(COLNAME_OVER_SLOPE1, typeof(double));
            Source_DataTable[0].Columns.Add(COLNAME_OVER_TEMP, typeof(double));
            Source_DataTable[0].Columns.Add(COLNAME_OVER_TIME, typeof(double));
            Source_DataTable[0].Columns.Add(COLNAME_OVER_SLOPE2, typeof(double));
            Source_DataTable[0].Columns.Add(COLNAME_GOTO, typeof(int));
            Source_DataTable[0].Columns.Add(COLNAME_LOOPS, typeof(int));
            Source_DataTable[0].Columns.Add(COLNAME_PID, typeof(int));
            Source_DataTable[0].Columns.Add(COLNAME_LID, typeof(int));
            // Step numbers are set only by code, which lifts ReadOnly briefly while renumbering.
            Source_DataTable[0].Columns[COLNAME_STEP].ReadOnly = true;
            // New rows get an overshoot temperature of 5 °C, an overshoot time of 0 s, go-to 0,
            // loops 0, pid 1 and lid 110. A row typed in normal mode, where these columns are
            // hidden, therefore needs only slope, temperature and time;
            // SetOvershootByFluidQuantity fills the overshoot slopes during row validation.
            Source_DataTable[0].Columns[COLNAME_OVER_SLOPE1].DefaultValue = null;
            Source_DataTable[0].Columns[COLNAME_OVER_TEMP].DefaultValue = 5;
            Source_DataTable[0].Columns[COLNAME_OVER_TIME].DefaultValue = 0;
            Source_DataTable[0].Columns[COLNAME_OVER_SLOPE2].DefaultValue = null;
            Source_DataTable[0].Columns[COLNAME_GOTO].DefaultValue = 0;
            Source_DataTable[0].Columns[COLNAME_LOOPS].DefaultValue = 0;
            Source_DataTable[0].Columns[COLNAME_PID].DefaultValue = 1;
            Source_DataTable[0].Columns[COLNAME_LID].DefaultValue = 110;

            // Clone copies the columns with their defaults but no rows. Every method table is made
            // the same way.
            Source_DataTable.Add(Source_DataTable[0].Clone());

            // Mono rebuilds the bound columns when the grid's handle is created, which would drop
            // the column settings below, so the handle is created before the grid is bound.
            IntPtr gridHandle = dataGridView.Handle;
            binding.DataSource = Source_DataTable[1];
            dataGridView.DataSource = binding;
            // Mono adds the rows of the bound table without raising RowsAdded, so the step numbers
            // and context menus are set here once the grid holds a row for each step.
            ((CurrencyManager)dataGridView.BindingContext[binding]).ListChanged += delegate (object sender, System.ComponentModel.ListChangedEventArgs e)
            {
                if ((e.ListChangedType == System.ComponentModel.ListChangedType.ItemAdded || e.ListChangedType == System.ComponentModel.ListChangedType.ItemDeleted
                    || e.ListChangedType == System.ComponentModel.ListChangedType.Reset)
                    && dataGridView.Rows.Count > 0)
                {
                    // the handler shows the menu items of the row before the last, so that row gets its menu first
                    dataGridView_RowsAdded(dataGridView, new DataGridViewRowsAddedEventArgs(Math.Max(dataGridView.Rows.Count - 2, 0), 1));
                    for (int i = 0; i < dataGridView.Rows.Count; i++)
                        dataGridView_RowsAdded(dataGridView, new DataGridViewRowsAddedEventArgs(i, 1));
                }
            };

            //spaltenbreite
            dataGridView.Columns[COLNAME_STEP].Width = 50;
            dataGridView.Columns[COLNAME_SLOPE].Width = 110;
            dataGridView.Columns[COLNAME_PLAT_TEMP].Width = 110;
            dataGridView.Columns[COLNAME_PLAT_TIME].Width = 110;
            dataGridView.Columns[COLNAME_GOTO].Width = 110;
            dataGridView.Columns[COLNAME_LOOPS].Width = 110;
            dataGridView.Columns[COLNAME_PID].Width = 60;
            dataGridView.Columns[COLNAME_LID].Width = 60;

            // The overshoot, pid and lid columns start hidden, as in normal mode; SetMode shows
            // them in expert mode.
            dataGridView.Columns[COLNAME_OVER_SLOPE1].Visible = false;
            dataGridView.Columns[COLNAME_OVER_TEMP].Visible = false;
            dataGridView.Columns[COLNAME_OVER_TIME].Visible = false;
            dataGridView.Columns[COLNAME_OVER_SLOPE2].Visible = false;//nicht bearbeitbar

            dataGridView.Columns[COLNAME_PID].Visible = false;
            dataGridView.Columns[COLNAME_LID].Visible = false;

            dataGridView.Columns[COLNAME_STEP].DefaultCellStyle.BackColor = SystemColors.Control;

            dataGridView.FirstDisplayedCell = dataGridView[1, 0];

            // NullValue only changes what an empty cell shows, not its value: the overshoot slopes
            // show 0.01 while holding nothing.
            dataGridView.Columns[COLNAME_OVER_SLOPE1].DefaultCellStyle.NullValue = 0.01;
            dataGridView.Columns[COLNAME_OVER_TEMP].DefaultCellStyle.NullValue = 5;
            dataGridView.Columns[COLNAME_OVER_TIME].DefaultCellStyle.NullValue = 0;
            dataGridView.Columns[COLNAME_OVER_SLOPE2].DefaultCellStyle.NullValue = 0.01;

            dataGridView.Columns[COLNAME_GOTO].DefaultCellStyle.NullValue = 0;
            dataGridView.Columns[COLNAME_LOOPS].DefaultCellStyle.NullValue = 0;
            dataGridView.Columns[COLNAME_PID].DefaultCellStyle.NullValue = 1;//PID 1
            dataGridView.Columns[COLNAME_LID].DefaultCellStyle.NullValue = 110;

            foreach (DataGridViewColumn dgC in dataGridView.Columns)
            {
                // Sorting would reorder rows against their step numbers, so it is turned off.
                // Resizing is turned off too, since dataGridView_Layout sets the widths.
                dgC.SortMode = DataGridViewColumnSortMode.NotSortable;
                dgC.Resizable = DataGridViewTriState.False;
            }

        }
       
        /// <summary>
        /// FETCH: Aktuelle Einstellungen in der Step-List für die aktive Methode
        /// </summary>
        /// <returns>Parameter aus Step-List</returns>
        private List<Step> GetData_from_dgv()
        {
            // Reads the grid, not the table, into Step objects. A row with all twelve cells filled
            // becomes a step, an empty row such as the placeholder is skipped, and a partly filled
            // row is reported by its 1-based number and left out. A cell of the wrong type makes a
            // cast throw; the message then shows and the steps read so far are returned.
            int i = 0;
            int x = 0;
            List<Step> tempList = new List<Step>();
            try
            {
                foreach (DataGridViewRow myRow in dataGridView.Rows)
                {
                    x = 0;
                    foreach (DataGridViewCell cell in myRow.Cells)
                    {
                        // DBNull values give an empty string, so empty table cells count as
                        // unfilled, just like null ones.
                        if (cell.Value != null)
                            if (cell.Value.ToString() != "") x++;
                    }
                    // i counts only the rows already added as steps; a message names the grid row.
                    switch (x)
                    {
                        case 12:
                            //maxWert
                            Step tempStep = new Step();
                            tempStep.Number = (int)myRow.Cells[COLNAME_STEP].Value;
                            tempStep.Slope = (double)myRow.Cells[COLNAME_SLOPE].Value;
                            tempStep.BlockTemperature = (double)myRow.Cells[COLNAME_PLAT_TEMP].Value;
                            tempStep.PlateauTime = (double)myRow.Cells[COLNAME_PLAT_TIME].Value;
                            tempStep.OverShootSlope1 = (double)myRow.Cells[COLNAME_OVER_SLOPE1].Value;
                            tempStep.OverShootTemperature = (double)myRow.Cells[COLNAME_OVER_TEMP].Value;
                            tempStep.OverShootTime = (double)myRow.Cells[COLNAME_OVER_TIME].Value;
                            tempStep.OverShootSlope2 = (double)myRow.Cells[COLNAME_OVER_SLOPE2].Value;
                            tempStep.GotoNumber = (int)myRow.Cells[COLNAME_GOTO].Value;
                            tempStep.LoopNumber = (int)myRow.Cells[COLNAME_LOOPS].Value;
                            tempStep.PIDSet = (int)myRow.Cells[COLNAME_PID].Value;
                            tempStep.LidTemp = (int)myRow.Cells[COLNAME_LID].Value;
                            tempList.Add(tempStep);
                            i++;//count filled cells
                            break;
                        // 0 clean rows
                        case 0:
                            break;
                        default:
                            MessageBox.Show("incomplete Data in row " + (myRow.Index + 1).ToString());
                            break;
                    }
                }
            }
            catch
            {
                MessageBox.Show("table error");
            }
            return tempList;
        }

        /// <summary>
        /// Steptabelle abhängig von eingstellter Methode ansprechen
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        private int ChangeDataTable(int index)
        {
            // Binds the table of combo entry index, Source_DataTable[index+1], to the grid,
            // creating it from the template when it is missing, and draws its chart. skipDraw
            // keeps RowValidated from drawing during the switch, and turning off
            // AllowUserToAddRows removes the placeholder row meanwhile. Returns the index of the
            // bound table.
            skipDraw = true;
            dataGridView.AllowUserToAddRows = false;
            // Incomplete last rows are removed from every table, both before and after the switch.
            CleanSourceDataTable();//Clean for all Methods, not only for the current one
            // Only one table is added, so index may be at most one past the last table.
            if (Source_DataTable.Count < (index + 2))
            {
                Source_DataTable.Add(Source_DataTable[0].Clone());
            }
            activDataTable = index + 1; //why index +1: first datatable is always the form-definition source (see DataTable[0])
            // A cell still in edit holds a value the grid could not commit (Mono refuses an emptied
            // number cell); Mono would commit it against the new table and fail, so it is dropped.
            dataGridView.CancelEdit();
            binding.DataSource = Source_DataTable[activDataTable];
            CleanSourceDataTable();//Clean for all Methods, not only for the current one
            skipDraw = false;
            DrawChartNew();
            dataGridView.AllowUserToAddRows = true;
            return activDataTable;
        }

        /// <summary>
        /// Tabelle bereinigen.
        /// </summary>
        private void CleanSourceDataTable()
        {
            // Looks only at the last row of each method table, skipping the template, and removes
            // it when slope, plateau temperature or time is empty. Rows above it are kept even if
            // incomplete, and exceptions are ignored.
            int sourceCnt = Source_DataTable.Count;
            int j;

            //Remove unfilled rows are no profile settings for "step" have been done
            for (int i = 1; i < sourceCnt; i++)
            {
                DataTable currTable = Source_DataTable[i];
                j = currTable.Rows.Count - 1;
                if (currTable.Rows.Count != 0)
                {
                    try
                    {//before was function-nr 1..3
                        if (currTable.Rows[j][1].ToString() == "" || currTable.Rows[j][2].ToString() == "" ||
                        currTable.Rows[j][3].ToString() == "")//Function/Profile nr.
                        {
                            currTable.Rows.RemoveAt(j);
                        }
                    }
                    catch (Exception) { }
                }
            }
        }


        private bool SetDataTable(List<Step>[] liste)
        {
            // Empties every table, the template included, grows the list so that table i+1 exists
            // for each list i, and adds one row per step, with plateau time and overshoot time
            // rounded to one decimal. An empty array returns false and changes nothing; a null or
            // empty list leaves its table empty.
            if (liste.Length == 0) return false;
            foreach (DataTable myList in Source_DataTable)
            {
                myList.Rows.Clear();
            }

            // Example: three lists need tables 0 to 3, so the loop stops when Count reaches 4.
            while (Source_DataTable.Count <= liste.Length)
            {
                Source_DataTable.Add(Source_DataTable[0].Clone());
            }

            for (int i = 0; i < liste.Length; i++)
            {
                if (liste[i] == null || liste[i].Count == 0)
                {
                    continue;
                }

                foreach (Step entry in liste[i])    //einzelne Bestandteile eines Array (eines Steps)
                {
                    try
                    {
                        if (Source_DataTable[i + 1] != null)
                            Source_DataTable[i + 1].Rows.Add(entry.Number, entry.Slope, entry.BlockTemperature, Math.Round(entry.PlateauTime, 1), entry.OverShootSlope1,
                                entry.OverShootTemperature, Math.Round(entry.OverShootTime, 1), entry.OverShootSlope2, entry.GotoNumber, entry.LoopNumber, entry.PIDSet, entry.LidTemp);
                    }
                    catch (ArgumentOutOfRangeException)
                    {
                        Source_DataTable.Add(Source_DataTable[0].Clone());
                        Source_DataTable[i + 1].Rows.Add(entry.Number, entry.Slope, entry.BlockTemperature, Math.Round(entry.PlateauTime, 1), entry.OverShootSlope1,
                                entry.OverShootTemperature, Math.Round(entry.OverShootTime, 1), entry.OverShootSlope2, entry.GotoNumber, entry.LoopNumber, entry.PIDSet, entry.LidTemp);
                    }
                }
            }
            return true;
        }



        /// <summary>
        /// Eine spezifische Methodentabelle wird aus dem Source-Table-Feld entfernt
        /// </summary>
        /// <param name="index"></param>
        private void RemoveDataTable(int index)
        {
            // Removes table index+1 so the tables stay aligned with the combo items. An index out
            // of range does nothing.
            if ((index >= 0) && (index + 1 < Source_DataTable.Count))
            {
                Source_DataTable.RemoveAt(index + 1);
            }
        }

        /// <summary>
        /// Mode States
        /// </summary>
        /// <param name="mode"></param>
        private void SetMode(Mode mode)
        {
            // Expert mode shows the overshoot, pid and lid columns, the PID menu and the lid box,
            // hides the plate type and lets the grid fill the width; normal mode reverses all of
            // this. Hiding the lid column is also what makes RowValidating compute overshoots
            // automatically. PerformLayout reruns dataGridView_Layout for the new column count.
            if (mode == Mode.Normal)
            {

                dataGridView.Columns[COLNAME_OVER_SLOPE1].Visible = false;
                dataGridView.Columns[COLNAME_OVER_SLOPE2].Visible = false;
                dataGridView.Columns[COLNAME_OVER_TEMP].Visible = false;
                dataGridView.Columns[COLNAME_OVER_TIME].Visible = false;
                dataGridView.Columns[COLNAME_PID].Visible = false;
                dataGridView.Columns[COLNAME_LID].Visible = false;

                definePIDSetToolStripMenuItem.Visible = false;
                tB_startTempLID.Visible = false;
                l_startTempLID.Visible = false;
                cB_plateType.Visible = true;
                dataGridView.Dock = DockStyle.Left;
            }
            else
            {
                dataGridView.Columns[COLNAME_OVER_SLOPE1].Visible = true;
                dataGridView.Columns[COLNAME_OVER_SLOPE2].Visible = true;
                dataGridView.Columns[COLNAME_OVER_TEMP].Visible = true;
                dataGridView.Columns[COLNAME_OVER_TIME].Visible = true;
                dataGridView.Columns[COLNAME_PID].Visible = true;
                dataGridView.Columns[COLNAME_LID].Visible = true;

                definePIDSetToolStripMenuItem.Visible = true;
                tB_startTempLID.Visible = true;
                l_startTempLID.Visible = true;
                cB_plateType.Visible = false;
                dataGridView.Dock = DockStyle.Fill;
            }
            dataGridView.PerformLayout();
        }

        /// <summary>
        /// Trigger für EndEdit in dataGridView
        /// </summary>
        private void EndEdit()
        {
            // Commits the current cell edit. A NullReferenceException from the grid is ignored.
            try
            {
                dataGridView.EndEdit();

            }
            catch (NullReferenceException) { }
        }

        /// <summary>
        /// Wertetabelle/Datatable der aktiven Methode leeren
        /// </summary>
        private void ClearDataTable()
        {
            // Empties only the bound table, and only when that index exists.
            if (activDataTable < Source_DataTable.Count())
                Source_DataTable[activDataTable].Rows.Clear();
        }

        /// <summary>
        /// Validierung des Inhaltes im gesamten Tabellen-Input-Feld
        /// </summary>
        /// <param name="setColor">Parameter für Farb/ErrorProvider (gesetzt oder nicht)</param>
        /// <returns>Ergebnis mit ODER-Verknüpfung aus allen invaliden Validierungen</returns>
        private bool Check_Input_dvg(bool setColor)
        {
            // Returns true when the grid is hidden (a pre-method) or every cell outside the last
            // row has a non-empty value. A grid holding only the placeholder row counts as invalid
            // and, with setColor, marks that row's slope, temperature and time. A cell whose Value
            // is null throws inside the try and is passed over, while DBNull gives an empty string
            // and counts as missing. Clearing the selection lets the colors show.
            bool error = false;

            //Check Data DataTable
            if (!dataGridView.Visible) return !error;
            if (dataGridView.Rows.Count == 1)
            {
                error = true;
                if (setColor)
                {
                    dataGridView[0, 0].Style.BackColor = SystemColors.Control;
                    dataGridView[1, 0].Style.BackColor = failcolor;
                    dataGridView[2, 0].Style.BackColor = failcolor;
                    dataGridView[3, 0].Style.BackColor = failcolor;
                }
            }
            else
            {
                foreach (DataGridViewRow Row in dataGridView.Rows)
                {
                    foreach (DataGridViewCell Cell in Row.Cells)
                    {
                        try
                        {
                            if (Cell.RowIndex != dataGridView.Rows.Count - 1 && String.IsNullOrEmpty(Cell.Value.ToString()))
                            {
                                if (setColor && Cell.ColumnIndex != 0)
                                    Cell.Style.BackColor = failcolor;
                                error = true;
                            }
                        }
                        catch (NullReferenceException) { }
                    }
                }
            }

            dataGridView.ClearSelection();

            return !error;
        }

        /// <summary>
        /// Methoden Tabelle auf Korrektheit überprüfen und Return Wert
        /// </summary>
        /// <param name="table">Par für die Tabelle die gecheckt wird</param>
        /// <returns></returns>
        private bool Check_DataTable(DataTable table)
        {
            // Checks the table itself rather than the grid. No rows, or an empty cell in any of
            // the twelve columns, fails the check.
            if (table.Rows.Count == 0)
            {
                return false;
            }
            foreach (DataRow Row in table.Rows)
            {
                foreach (DataColumn Col in table.Columns)
                {
                    if (String.IsNullOrEmpty(Row[Col].ToString()))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Kontextmenü: Hinzufügen einer Zeile an der Stelle der rechten Maustaste (Insert row)
        /// </summary>
        /// <param name="sender">Rechte Maustaste (gedrückt)</param>
        /// <param name="e"></param>
        private void Insert_row_Click(object sender, EventArgs e)
        {
            // Inserts an empty row into the bound table at the grid row under the last mouse
            // position, which dataGridView_MouseMove keeps up to date. The new row takes the
            // column defaults, and the table's ListChanged handler renumbers the steps.
            if (sender.GetType() == typeof(ToolStripMenuItem))
            {
                DataGridView.HitTestInfo hitTestInfo = dataGridView.HitTest(HitTestPoint.X, HitTestPoint.Y);
                Source_DataTable[activDataTable].Rows.InsertAt(Source_DataTable[activDataTable].NewRow(), hitTestInfo.RowIndex);
            }
        }

        /// <summary>
        /// Einzelnen eine Zeile des Methodtyps löschen (bereits bestehende Daten) rechte mäustaste auf Delete in selektierter Zeile der Methode.
        /// </summary>
        /// <param name="sender">Rechte Maustaste (gedrückt)</param>
        /// <param name="e"></param>
        private void Delete_Click(object sender, EventArgs e)
        {
            if (sender.GetType() == typeof(ToolStripMenuItem))
            {
                // Deletes the step under the last mouse position after confirmation, then numbers
                // all rows except the placeholder 1, 2, 3 and so on, lifting ReadOnly on the step
                // column for the writes.
                DataGridView.HitTestInfo hitTestInfo = dataGridView.HitTest(HitTestPoint.X, HitTestPoint.Y);
                try
                {
                    DialogResult result = MessageBox.Show("Delete Step " + dataGridView.Rows[hitTestInfo.RowIndex].Cells[0].Value.ToString() + " ?", "Delete_Click", MessageBoxButtons.YesNo);
                    if (result == DialogResult.No)
                        return;
                    try
                    {
                        Source_DataTable[activDataTable].Rows[hitTestInfo.RowIndex].Delete();
                        Source_DataTable[activDataTable].Columns[0].ReadOnly = false;
                        for (int i = 0; i < dataGridView.Rows.Count - 1; i++)
                        {
                            dataGridView[COLNAME_STEP, i].Value = i + 1;
                        }
                        Source_DataTable[activDataTable].Columns[0].ReadOnly = true;
                    }
                    catch (IndexOutOfRangeException) { }
                }
                catch (NullReferenceException) { }
            }
        }

        /// <summary>
        /// EventAttribut: Wenn hinzugefügt wurde, Aktive zelle auf Kontextmenü einstellen, und Märker für Insert row und Delete Methoden setzen
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataGridView_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            // Gives each cell of the added row its own two-item context menu (insert, delete)
            // unless it already has one. The items are then shown for the row before last, which
            // is the last step above the placeholder; when only the placeholder exists they are
            // hidden. Finally every step is renumbered from 1.
            foreach (DataGridViewCell cell in dataGridView.Rows[e.RowIndex].Cells)
            {
                if (cell.ContextMenuStrip == null)
                {
                    var cellMenu = new ContextMenuStrip();
                    cellMenu.Items.Add("Insert new step");
                    cellMenu.Items.Add("Delete row");
                    cellMenu.Items[0].Click += Insert_row_Click;
                    cellMenu.Items[1].Click += Delete_Click;
                    cell.ContextMenuStrip = cellMenu;
                }
            }

            if (dataGridView.Rows.Count > 1)
            {
                foreach (DataGridViewCell cell in dataGridView.Rows[dataGridView.Rows.Count - 2].Cells)
                {
                    cell.ContextMenuStrip.Items[0].Visible = true;
                    cell.ContextMenuStrip.Items[1].Visible = true;
                }
            }
            else
            {
                foreach (DataGridViewCell cell in dataGridView.Rows[dataGridView.Rows.Count - 1].Cells)
                {
                    cell.ContextMenuStrip.Items[0].Visible = false;
                    cell.ContextMenuStrip.Items[1].Visible = false;
                }
            }
            Source_DataTable[activDataTable].Columns[0].ReadOnly = false;//logische Erfahrungsregel ... Step number of rows can only be in reference to step"
            for (int i = 0; i < dataGridView.Rows.Count - 1; i++)
            {
                dataGridView[COLNAME_STEP, i].Value = i + 1;
            }
            Source_DataTable[activDataTable].Columns[COLNAME_STEP].ReadOnly = true;
        }

        /// <summary>
        /// EventAttribut: Bei Deletevorgang (ausgewählt mit Rechte Maustaste und Delete) eine Warnung im Message-Window anzeigen
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataGridView_UserDeletingRow(object sender, DataGridViewRowCancelEventArgs e)
        {
            // Asks before the grid deletes a row; answering No cancels the delete. StepGrid raises
            // this event for the Delete key as well.
            DialogResult result = MessageBox.Show("Delete Step " + e.Row.Cells[0].Value.ToString() + " ?", "Delete_Click", MessageBoxButtons.YesNo);
            if (result == DialogResult.No)
                e.Cancel = true;
        }

        /// <summary>
        /// Wenn Löschung der Methode bestätigt wurde, Step Wachstumscursor aktualisieren (+1)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataGridView_UserDeletedRow(object sender, DataGridViewRowEventArgs e)
        {
            // Renumbers the remaining steps from 1 after a delete, skipping the placeholder row at
            // the end.
            Source_DataTable[activDataTable].Columns[0].ReadOnly = false;
            for (int i = 0; i < dataGridView.Rows.Count - 1; i++)
            {
                dataGridView[0, i].Value = i + 1;
            }
            Source_DataTable[activDataTable].Columns[0].ReadOnly = true;
        }

        /// <summary>
        /// Cursortielpunkt für den Methodenoder Methoden-Step von innen nach außen wachsen lassen
        /// </summary>
        /// <param name="sender">Rechte Maustaste</param>
        /// <param name="e"></param>
        private void dataGridView_MouseMove(object sender, MouseEventArgs e)
        {
            // Kept for the context-menu handlers, which hit-test this point to find the clicked
            // row.
            HitTestPoint = e.Location;
        }

        /// <summary>
        /// Methode für einen Internen Error im Core-DataGrid (Teststatus vorallem: not handled)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataGridView_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
        }

        /// <summary>
        /// Errechung der Spalten-Input-Parameter einmmaligt (und bei jedem Speicheren)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataGridView_Layout(object sender, LayoutEventArgs e)
        {
            // Divides the width left over after the row headers, the 50-pixel step column and a
            // scroll bar among five columns in normal mode, or spreads the same total over eleven
            // columns in expert mode, which is detected by the pid column being visible. Example:
            // width 654, row headers 43, scroll bar 17: (654 − 43 − 50 − 17)/5 = 108, or 108·5/11
            // = 49 in expert mode.
            if (dataGridView.ColumnCount == 0) return;

            dataGridView.Columns[COLNAME_STEP].Width = 50;
            int temp_width = (dataGridView.Width - dataGridView.RowHeadersWidth - dataGridView.Columns[COLNAME_STEP].Width - SystemInformation.VerticalScrollBarWidth) / 5;
            if (dataGridView.Columns[COLNAME_PID].Visible)
            {
                temp_width = (temp_width * 5) / 11;
                dataGridView.Columns[1].Width = temp_width;
                dataGridView.Columns[2].Width = temp_width;
                dataGridView.Columns[3].Width = temp_width;
                dataGridView.Columns[4].Width = temp_width;
                dataGridView.Columns[5].Width = temp_width;
                dataGridView.Columns[6].Width = temp_width;
                dataGridView.Columns[7].Width = temp_width;
                dataGridView.Columns[8].Width = temp_width;
                dataGridView.Columns[9].Width = temp_width;
                dataGridView.Columns[10].Width = temp_width;
                dataGridView.Columns[11].Width = temp_width;
            }
            else
            {
                dataGridView.Columns[COLNAME_SLOPE].Width = temp_width;
                dataGridView.Columns[COLNAME_PLAT_TEMP].Width = temp_width;
                dataGridView.Columns[COLNAME_PLAT_TIME].Width = temp_width;
                dataGridView.Columns[COLNAME_GOTO].Width = temp_width;
                dataGridView.Columns[COLNAME_LOOPS].Width = temp_width;
            }
            // The +2 leaves room for the borders. When the visible columns overflow, the
            // difference added is negative, so the step column shrinks to absorb it.
            if (dataGridView.RowHeadersWidth + SystemInformation.VerticalScrollBarWidth + dataGridView.Columns.GetColumnsWidth(DataGridViewElementStates.Visible) + 2 > dataGridView.Width)
            {
                dataGridView.Columns[0].Width += dataGridView.Width - (dataGridView.RowHeadersWidth + SystemInformation.VerticalScrollBarWidth + dataGridView.Columns.GetColumnsWidth(DataGridViewElementStates.Visible) + 2);
            }
        }

        /// <summary>
        /// Event wird ausgelöst <b>bevor</b> eine Zelle im Data-Grid in den Editiermodus versetzt wird
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataGridView_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            // Editing the placeholder row adds the step to the table (see StepGrid); the edit goes on
            // in the new step's cell.
            if (dataGridView.Rows[e.RowIndex].IsNewRow)
            {
                e.Cancel = true;
                Source_DataTable[activDataTable].Rows.Add(Source_DataTable[activDataTable].NewRow());
                dataGridView.CurrentCell = dataGridView[e.ColumnIndex, e.RowIndex];
                dataGridView.BeginEdit(true);
            }
        }

        private void dataGridView_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Any cell click opens the limits window if it is closed.
            if (!LimitsWnd.Visible)
            {
                LimitsWnd.Show(this);
            }
        }

        private void dataGridView_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Once a data cell gets a non-empty value, the failcolor set by Check_Input_dvg is
            // replaced by the default back color.
            if (e.ColumnIndex != 0 && dataGridView[e.ColumnIndex, e.RowIndex].Value.ToString() != "")
                dataGridView[e.ColumnIndex, e.RowIndex].Style.BackColor = dataGridView.DefaultCellStyle.BackColor;
        }


        /// <summary>
        /// Event wird ausgelöst <b>nachdem</b> die Validierung der Zelleneingabe im data-Grid vorgenommen wurde
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataGridView_RowValidating(object sender, DataGridViewCellCancelEventArgs e)
        {
            //Don't validate if place were not filled
            try
            {
                // Checks a row once slope, plateau temperature and plateau time are all filled.
                // The ramp plus the plateau must last at least one second, a loop must not jump
                // back to a step whose slope above 2.2 K/s would then cool, and cooling slopes may
                // not exceed 2.2 K/s. In normal mode it then fills the overshoot columns. Errors
                // are collected into one message and set Cancel, which makes StepGrid skip
                // RowValidated and so the redraw.
                if (String.IsNullOrEmpty(dataGridView[1, e.RowIndex].Value.ToString()) ||
                    String.IsNullOrEmpty(dataGridView[2, e.RowIndex].Value.ToString()) ||
                    String.IsNullOrEmpty(dataGridView[3, e.RowIndex].Value.ToString()))
                {
                    return;
                }
            }
            catch (NullReferenceException) { return; }

            string errorString = "";

            double temperDiff;
            double timeSlope;
            double timePlateau;

            #region 1 error message test
            if (e.RowIndex == 0)
            {
                if (!String.IsNullOrEmpty(tB_startTemp.Text))
                {
                    // Example: start 25, plateau 25.5, slope 4: the ramp takes 0.5/4 = 0.125 s.
                    // With a plateau time of 0 the total is 0.125, so the shortfall of 0.875 is
                    // rounded to a minimum plateau time of 0.9 s.
                    temperDiff = Math.Abs(System.Convert.ToDouble(tB_startTemp.Text) - (double)dataGridView[COLNAME_PLAT_TEMP, e.RowIndex].Value);
                    timeSlope = temperDiff / (double)dataGridView[COLNAME_SLOPE, e.RowIndex].Value;
                    timePlateau = (double)dataGridView[COLNAME_PLAT_TIME, e.RowIndex].Value;
                    if (!((timeSlope + timePlateau) >= 1))
                    {
                        double tempval = (Math.Abs((timeSlope + timePlateau) - 1));
                        errorString += "- ";
                        errorString += "slope-time + plateau-time must take more one second" +
                                       "\nminimum plateau time: " + Math.Round(tempval, 1, MidpointRounding.AwayFromZero).ToString() + "s";
                        errorString += "\n\n";
                        e.Cancel = true;
                    }
                }
            }
            else
            {
                temperDiff = 0;
                try
                {
                    // When the previous row's temperature cannot be cast (an empty DBNull cell
                    // throws InvalidCastException), the row two above is used instead, or the
                    // start temperature box for row 1.
                    temperDiff = Math.Abs((double)dataGridView[COLNAME_PLAT_TEMP, e.RowIndex - 1].Value - (double)dataGridView[COLNAME_PLAT_TEMP, e.RowIndex].Value);
                }
                catch (InvalidCastException) { temperDiff = Math.Abs((e.RowIndex > 1 ? (double)dataGridView[COLNAME_PLAT_TEMP, e.RowIndex - 2].Value : System.Convert.ToDouble(tB_startTemp.Text)) - (double)dataGridView[COLNAME_PLAT_TEMP, e.RowIndex].Value); }
                timeSlope = temperDiff / (double)dataGridView[COLNAME_SLOPE, e.RowIndex].Value;
                timePlateau = (double)dataGridView[COLNAME_PLAT_TIME, e.RowIndex].Value;
                if (!((timeSlope + timePlateau) >= 1))
                {
                    double tempval = (Math.Abs((timeSlope + timePlateau) - 1));
                    errorString += "- ";
                    errorString += "slope-time + plateau-time must take more one second" +
                                    "\nminimum plateau time: " + Math.Round(tempval, 1, MidpointRounding.AwayFromZero).ToString() + "s";
                    errorString += "\n\n";
                    e.Cancel = true;
                }
            }
            #endregion

            #region 2 error message test
            //Loop Protection
            if ((int)dataGridView[COLNAME_GOTO, e.RowIndex].Value > 0)//=="go to step"
            {
                // Go-to holds a 1-based step number, so the target row is POINT_TO_STEP − 1.
                // Example: a row at 95 °C that jumps to a step at 60 °C with slope 4.0 is refused;
                // with slope 2.0 it passes.
                int POINT_TO_STEP = (int)dataGridView[COLNAME_GOTO, e.RowIndex].Value;
                double CURR_STEP_PLATTEMP = (double)dataGridView[COLNAME_PLAT_TEMP, e.RowIndex].Value;
                double TO_STEP_PLATTEMP = (double)dataGridView[COLNAME_PLAT_TEMP, POINT_TO_STEP - 1].Value;
                double TO_STEP_SLOPE = (double)dataGridView[COLNAME_SLOPE, POINT_TO_STEP - 1].Value;

                if (CURR_STEP_PLATTEMP > TO_STEP_PLATTEMP)
                {
                    if (TO_STEP_SLOPE > 2.2)
                    {
                        errorString += "- ";
                        errorString += "Incorrect loop detected!\n" +
                                         "Heating slope will be cooling slope with more than 2" + CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator[0] + "2 K/s";
                        errorString += "\n\n";
                        e.Cancel = true;
                    }
                }
            }
            #endregion

            #region 2 Workaround types errors test
            // A slope above 2.2 K/s is allowed only while heating. It fails when the plateau lies
            // below the previous one, or below the start box for the first row.
            if ((double)dataGridView[COLNAME_SLOPE, e.RowIndex].Value > 2.2)
            {
                if (e.RowIndex > 0)
                {
                    try
                    {
                        if ((double)dataGridView[COLNAME_PLAT_TEMP, e.RowIndex].Value < (double)dataGridView[COLNAME_PLAT_TEMP, e.RowIndex - 1].Value)//cooling > 2
                        {
                            errorString += "- ";
                            errorString += "Maximum cooling slope is 2" + CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator[0] + "2 K/s";
                            errorString += "\n\n";
                            e.Cancel = true;
                        }
                    }
                    catch (InvalidCastException) { }
                }
                else
                {
                    if ((double)dataGridView[COLNAME_PLAT_TEMP, e.RowIndex].Value < System.Convert.ToDouble(tB_startTemp.Text))//cooling > 2
                    {
                        errorString += "- ";
                        errorString += "Maximum cooling slope is 2" + CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator[0] + "2 K/s";
                        errorString += "\n\n";
                        e.Cancel = true;
                    }
                }
            }
            #endregion
            #region 3 Workaround types errors test
            // The lid column is hidden only in normal mode, so overshoots are filled automatically
            // there and left to the user in expert mode. This runs even when the checks above
            // cancel.
            if (!dataGridView.Columns[COLNAME_LID].Visible)
            {
                this.SetOvershootByFluidQuantity(e.RowIndex);
            }


            #endregion
            #region show error-message
            // All messages collected above are shown together, with the limits window opened
            // beside them.
            if (errorString != "")
            {
                if (!LimitsWnd.Visible)
                {
                    LimitsWnd.Show(this);
                }
                MessageBox.Show(errorString, "Row validating error");
            }
            #endregion

        }//end row-validating

 

        /// <summary>
        /// Returns the grid index of the first row whose go-to names step RowIdx+1 with a loop
        /// count above 0, meaning the row that jumps back to this one, or -1 when there is none.
        /// The placeholder row is not searched. Example: row 3 holds go-to 2 and loops 5, so for
        /// RowIdx 1 the result is 3.
        /// </summary>
        private int GetRelatingIncomingLoopStepRowIdx(int RowIdx)
        {
            int RowToProceedWith = -1;

            if (RowIdx < 0 || RowIdx >= dataGridView.Rows.Count)
            {
                return -1;
            }

            for (int i = 0; i < dataGridView.Rows.Count - 1; i++)
            {
                if (!String.IsNullOrEmpty(dataGridView[COLNAME_LOOPS, i].Value.ToString()) &&
                        !String.IsNullOrEmpty(dataGridView[COLNAME_GOTO, i].Value.ToString()))
                {
                    if (Convert.ToInt32(dataGridView[COLNAME_GOTO, i].Value.ToString()) == RowIdx + 1 &&
                        Convert.ToInt32(dataGridView[COLNAME_LOOPS, i].Value.ToString()) > 0)
                    {
                        RowToProceedWith = i;//'Erfolg', wir suchen nach einer ROW die unser Start in eine Schleife verlinkt
                        break;
                    }
                }
            }

            return RowToProceedWith;
        }

        /// <summary>
        /// Sums the temperature changes of this step and of the steps before it that continue the
        /// same ramp direction. It walks back until it reaches a predecessor with plateau time
        /// above 0 or a change of direction; before the first row, the start box serves as the
        /// predecessor. When a later row loops back to this step, the walk begins at that row.
        /// Example: start 25, row 0 at 60 °C with time 0, row 1 at 95 °C: 35 + 35 = 70.
        /// </summary>
        private double CalcContinousTemperDiffForSameCurveDirection(int RowIdx, double TemperStart, double TemperDest)
        {
            double calcResult = 0.0;

            if (RowIdx < 0 || RowIdx >= dataGridView.Rows.Count)
            {
                return 0.0;
            }

            bool isCoolingRamp = TemperDest < TemperStart;
            // walkTemperStart walks backwards: it begins at this step's destination and becomes
            // each predecessor's plateau temperature in turn.
            double walkTemperStart = TemperDest;
            double walkTemperDest = 0.0;


            bool isLoopStepRow = false;
            int IdxOfIncomingLoop = -1;
            int StepRowOfIncomingLoopSet = RowIdx;
            int LoopCntDown = 0;
            double PreviousPlateautimeS = 0.0;
            for (int i = StepRowOfIncomingLoopSet; i >= LoopCntDown; i--)//from smaller to bigger row(idx) in datagrid for the relevant same ramp direction only!!!
            {
                int iRowToProceedWith = -1;
                if (!isLoopStepRow)
                {
                    IdxOfIncomingLoop = GetRelatingIncomingLoopStepRowIdx(i);
                    if (IdxOfIncomingLoop > RowIdx)
                    { 
                        isLoopStepRow = true;
                        i = IdxOfIncomingLoop;
                        iRowToProceedWith = i;
                        LoopCntDown = RowIdx;
                    }
                }
                if (iRowToProceedWith < 0)
                {
                    iRowToProceedWith = i - 1; 
                }

                if (iRowToProceedWith >= 0)
                {
                    walkTemperDest = Convert.ToDouble(dataGridView[COLNAME_PLAT_TEMP, iRowToProceedWith].Value.ToString());
                }
                else
                {
                    // Index -1 means the walk reached the beginning, so the start temperature box
                    // supplies the temperature.
                    walkTemperDest = Convert.ToDouble(tB_startTemp.Text);
                }

                //Only works for the same curve continoulsy from one step to the previous, otherwise exit
                if (isCoolingRamp && walkTemperDest < walkTemperStart ||
                    !isCoolingRamp && walkTemperDest > walkTemperStart)
                { 
                    break; 
                }
                
                //Add diff Value Incrementally
                calcResult += Math.Abs(walkTemperStart - walkTemperDest);
                walkTemperStart = walkTemperDest;

                //Verify if we must exit the prove
                if (iRowToProceedWith >= 0)
                {
                    // A predecessor that holds a plateau ends the ramp: the change from it has
                    // been counted, but the change into it is not.
                    PreviousPlateautimeS = Convert.ToDouble(dataGridView[COLNAME_PLAT_TIME, iRowToProceedWith].Value.ToString());
                    if (PreviousPlateautimeS > 0)
                    {
                        break;
                    }
                }
            }

            

            return calcResult;
        }

        /// <summary>Overshoot-Werte einer Zeile anhand der gewählten Füllmenge setzen</summary>
        /// <param name="RowIdx">Zeilenindex in der Step-Tabelle</param>
        public void SetOvershootByFluidQuantity(int RowIdx)
        {
            // Fills the four overshoot cells of one row. The start temperature is that of a row
            // looping back to this step when one exists, otherwise the previous row's plateau, or
            // the start box for the first row. With no overshoot the cells get 0, and zero slopes
            // become 0.1. Any failure, such as an empty cell that cannot be converted, ends the
            // method silently.
            if (RowIdx < 0 || RowIdx >= dataGridView.Rows.Count)
            {
                return;
            }

            try
            {
                double TemperStart = 0.0;
                double TemperDest = 0.0;
                double Slope = 0.0;
                double PlateautimeS = 0.0;
                double absoluteAmountOfAccumulatedDiffs = 0.0;

                //Search two find needed parameters
                bool isRowWhichTrigersLoop = false;
                int iSearch;
                // The looping row is found by comparing its go-to with this row's step number,
                // both converted to double.
                for(iSearch = 0; iSearch < dataGridView.Rows.Count - 1; iSearch++)
                {
                    if (!String.IsNullOrEmpty(dataGridView[COLNAME_GOTO, iSearch].Value.ToString()) &&
                        !String.IsNullOrEmpty(dataGridView[COLNAME_LOOPS, iSearch].Value.ToString()))
                    {
                        if (Convert.ToDouble(dataGridView[COLNAME_LOOPS, iSearch].Value.ToString()) > 0 &&
                            Convert.ToDouble(dataGridView[COLNAME_GOTO, iSearch].Value.ToString()) == Convert.ToDouble(dataGridView[COLNAME_STEP, RowIdx].Value.ToString()))
                        {
                            TemperStart = Convert.ToDouble(dataGridView[COLNAME_PLAT_TEMP, iSearch].Value.ToString());
                            isRowWhichTrigersLoop = true;
                            break;
                        }
                    }
                }
                if(!isRowWhichTrigersLoop)
                {
                    if (RowIdx == 0)
                    {
                        TemperStart = Convert.ToDouble(this.tB_startTemp.Text);
                    }
                    else
                    {
                        TemperStart = Convert.ToDouble(dataGridView[COLNAME_PLAT_TEMP, RowIdx - 1].Value.ToString());
                    }
                }

                TemperDest = Convert.ToDouble(dataGridView[COLNAME_PLAT_TEMP, RowIdx].Value.ToString());
                Slope = Convert.ToDouble(dataGridView[COLNAME_SLOPE, RowIdx].Value.ToString());
                PlateautimeS = Convert.ToDouble(dataGridView[COLNAME_PLAT_TIME, RowIdx].Value.ToString());

                absoluteAmountOfAccumulatedDiffs = this.CalcContinousTemperDiffForSameCurveDirection(RowIdx, TemperStart, TemperDest);

                OverShoot os = GetOvershootByStepParams(TemperStart, TemperDest, Slope, PlateautimeS, absoluteAmountOfAccumulatedDiffs);

                if (os != null)
                { 
                    // -1 marks an undefined overshoot slope, in which case the step's own slope is
                    // copied.
                    if (os.Slope1 == -1)//if slope is not defined externally use slopeProperty
                    {
                        dataGridView[COLNAME_OVER_SLOPE1, RowIdx].Value = dataGridView[COLNAME_SLOPE, RowIdx].Value;
                    }
                    else
                    {
                        dataGridView[COLNAME_OVER_SLOPE1, RowIdx].Value = os.Slope1;
                    }

                    dataGridView[COLNAME_OVER_SLOPE2, RowIdx].Value = os.Slope2;
                    dataGridView[COLNAME_OVER_TEMP, RowIdx].Value = os.Temper;
                    dataGridView[COLNAME_OVER_TIME, RowIdx].Value = os.Time;
                }
                else
                {
                    dataGridView[COLNAME_OVER_SLOPE1, RowIdx].Value = 0;
                    dataGridView[COLNAME_OVER_SLOPE2, RowIdx].Value = 0;
                    dataGridView[COLNAME_OVER_TEMP, RowIdx].Value = 0;
                    dataGridView[COLNAME_OVER_TIME, RowIdx].Value = 0;
                }
                // Zero overshoot slopes are replaced by 0.1, so the stored slope is never 0; this
                // also covers the no-overshoot case above.
                if (dataGridView[COLNAME_OVER_SLOPE1, RowIdx].Value.ToString() == "0")
                {
                    dataGridView[COLNAME_OVER_SLOPE1, RowIdx].Value = 0.1;
                }
                if (dataGridView[COLNAME_OVER_SLOPE2, RowIdx].Value.ToString() == "0")
                {
                    dataGridView[COLNAME_OVER_SLOPE2, RowIdx].Value = 0.1;
                }
            }
            catch 
            {
            }
        }





        /// <summary>
        /// Ereignis wenn eine Zeile im DataGrid gültig ist draw Chart neue Man.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataGridView_RowValidated(object sender, DataGridViewCellEventArgs e)
        {
            // Redraws after a row passes validation. ChangeDataTable sets skipDraw while it
            // rebinds, so a switch draws only once, at its end.
            if (!skipDraw)
            {
                DrawChartNew();
            }
        }

        /// <summary>
        /// Ereignis bei Änderung im DataGrim in der Cellle - gegen Plattenparameter abwägen
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataGridView_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            //Check for Errors

            try
            {
                // StepGrid passes the text as typed, so FormattedValue is a string here, and an
                // empty text is accepted. A slope of 0, a plateau temperature below 4 °C, a loop
                // jump that breaks the cooling limit and a lid below 30 °C are refused; a cooling
                // temperature under a slope above 2.2 K/s only warns. Text that does not convert
                // throws into the outer catch.
                if (e.FormattedValue.GetType() == typeof(string))
                {
                    if (String.IsNullOrEmpty(e.FormattedValue.ToString()))
                    {
                        e.Cancel = false;
                        return;
                    }
                    //Ehrlichkeitscheck Slope min limit
                    if (e.ColumnIndex == 1 && Convert.ToDouble(e.FormattedValue) == 0)//translate: Make sure that an existing slope is not lower than minSlope only apply for value 0
                    {
                        if (!LimitsWnd.Visible)//Ausklappen der Toolsidbox wenn die Pic welche Temperaturlimits anzeigt grade nicht aktiv ist (toolbox)
                        {
                            LimitsWnd.Show(this);
                        }
                        MessageBox.Show("minimum slope is 0" + CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator[0] + "01 K/sec");
                        e.Cancel = true;
                    }
                    //Ehrlichkeitscheck min plateau temperatur
                    if (e.ColumnIndex == 2)
                    {
                        if (Convert.ToDouble(e.FormattedValue) < 4)
                        {
                            if (!LimitsWnd.Visible)//Ausklappen der Toolsidbox wenn die Pic welche Temperaturlimits anzeigt grade nicht aktiv ist
                            {
                                LimitsWnd.Show(this);
                            }
                            MessageBox.Show("minimum plateau temperature 4°C ", "Cell validating error");
                            e.Cancel = true;
                            return;
                        }

                        // The warning below does not cancel, so the value stays in the cell and
                        // RowValidating refuses the row later.
                        if (!String.IsNullOrEmpty(dataGridView[COLNAME_SLOPE, e.RowIndex].Value.ToString()))
                        {
                            if ((double)dataGridView[COLNAME_SLOPE, e.RowIndex].Value > 2.2)
                            {
                                if (e.RowIndex > 0)
                                {
                                    if (Convert.ToDouble(e.FormattedValue) < (double)dataGridView[COLNAME_PLAT_TEMP, e.RowIndex - 1].Value)//cooling > 2
                                    {
                                        if (!LimitsWnd.Visible)//Ausklappen der Toolsidbox wenn die Pic welche Temperaturlimits anzeigt grade nicht aktiv ist
                                        {
                                            LimitsWnd.Show(this);
                                        }
                                        MessageBox.Show("Maximum cooling slope is 2" + CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator[0] + "2 K/s" +
                                         "\nPlease correct the value!", "Cell validating error");
                                    }
                                }
                                else
                                {
                                    if (Convert.ToDouble(e.FormattedValue) < Convert.ToDouble(tB_startTemp.Text))//cooling > 2
                                    {
                                        if (!LimitsWnd.Visible)//Ausklappen der Toolsidbox wenn die Pic welche Temperaturlimits anzeigt grade nicht aktiv ist
                                        {
                                            LimitsWnd.Show(this);
                                        }
                                        MessageBox.Show("Maximum cooling slope is 2" + CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator[0] + "2 K/s" +
                                         "\nPlease correct the value!", "Cell validating error");
                                    }
                                }
                            }
                        }
                    }
                    //Schleifen validating
                    if (e.ColumnIndex == 8 && Convert.ToDouble(e.FormattedValue) > 0 &&
                        !String.IsNullOrEmpty(dataGridView[COLNAME_PLAT_TEMP, e.RowIndex].Value.ToString()))
                    {
                        // Example: a row at 90 °C with go-to 1, where step 1 is at 60 °C with
                        // slope 3.0: the jump back would cool at 3.0 K/s, so the value is refused.
                        double CURR_STEP_PLATTEMP = (double)dataGridView[COLNAME_PLAT_TEMP, e.RowIndex].Value;
                        double TO_STEP_PLATTEMP = (double)dataGridView[COLNAME_PLAT_TEMP, Convert.ToInt32(e.FormattedValue) - 1].Value;
                        double TO_STEP_SLOPE = (double)dataGridView[COLNAME_SLOPE, Convert.ToInt32(e.FormattedValue) - 1].Value;
                        if (CURR_STEP_PLATTEMP > TO_STEP_PLATTEMP)
                        {
                            if (TO_STEP_SLOPE > 2.2)
                            {
                                if (!LimitsWnd.Visible)//Ausklappen der Toolsidbox wenn die Pic welche Temperaturlimits anzeigt grade nicht aktiv ist (toolbox)
                                {
                                    LimitsWnd.Show(this);
                                }
                                MessageBox.Show("Incorrect loop detected!\n" +
                                "Heating slope will be cooling slope with more than 2" + CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator[0] + "2 K/s", "Cell validating error");
                                e.Cancel = true;
                            }
                        }
                    }
                    if (e.ColumnIndex == 11 && Convert.ToDouble(e.FormattedValue) < 30)
                    {
                        MessageBox.Show("minimum LID temperature is 30 °C", "Cell validating error");
                        e.Cancel = true;
                    }
                    // The maximum checks come last and run only when nothing above returned; they
                    // also mark the set as unsaved.
                    if (!ValidateDataTableCellInput(sender, e)) e.Cancel = true;
                }//if normal string
            }
            catch { }
        }

        /// <summary>
        /// Überprüft jede Input-Werte der Eingabetabelle
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <returns></returns>
        private bool ValidateDataTableCellInput(object sender, DataGridViewCellValidatingEventArgs e)
        {
            // Marks the set unsaved for every validated non-empty cell, then checks column 1
            // against the variant's SLOPE_MAX_INCL and column 2 against 99 °C. Example: 4.5 K/s is
            // refused on the first variant but passes on the second, whose maximum is 5.0.
            bgHasToSave = true;

            if (e.ColumnIndex == 1 && Convert.ToDouble(e.FormattedValue) > SLOPE_MAX_INCL)
            {
                if (!LimitsWnd.Visible)//Ausklappen der Toolsidbox wenn die Pic welche Temperaturlimits anzeigt grade nicht aktiv ist
                {
                    LimitsWnd.Show(this);
                }
                MessageBox.Show("Maximum heating slope is " + SLOPE_MAX_INCL + " K/s" +
                    "\nPlease correct the value!", "Cell validating error");
                return false;
            }
            else if (e.ColumnIndex == 2 && Convert.ToDouble(e.FormattedValue) > PLATTEMP_MAX_INCL)
            {
                if (!LimitsWnd.Visible)//Ausklappen der Toolsidbox wenn die Pic welche Temperaturlimits anzeigt grade nicht aktiv ist
                {
                    LimitsWnd.Show(this);
                }
                MessageBox.Show("Maximum plateau temperature is " + PLATTEMP_MAX_INCL + " °C" +
                    "\nPlease correct the value!", "Cell validating error");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Mode: Normal Expert  - Rohtext Input Kopieren (schnellere Eingabe für mehrere Methoden)
        /// </summary>
        /// <param name="expertMode"></param>
        public void SetUserMode(bool expertMode)
        {
            // A public switch between the modes for other classes. Unlike the Mode menu, it asks
            // for no password.
            if (expertMode)
            {
                normalToolStripMenuItem.Checked = false;
                expertToolStripMenuItem.Checked = true;
                SetMode(Mode.Expert);
            }
            else
            {
                normalToolStripMenuItem.Checked = true;
                expertToolStripMenuItem.Checked = false;
                SetMode(Mode.Normal);
            }
        }

        public string GetXMLString()
        {
            // Produces the set as parameter-set text. SaveXML(false) serializes without a dialog,
            // the XML is escaped so it can sit as element text, and GenerateParaSet wraps it as
            // the MethodsXML parameter with no PID part. An incomplete table gives an empty
            // MethodsXML.
            return GenerateParaSet(ReplaceXMLEntities(SaveXML(false)), "");
        }
        
        /// <summary>
        /// Static and filled by every constructor call. GetOvershootByFluidSelectionEtc uses the
        /// first match, so the repeated entries added by later forms do not change results.
        /// </summary>
        private static List<OverShoot> Overshoots = new List<OverShoot>();

        public void SetXMLString(string xmlInput)
        {
            // The reverse of GetXMLString: the MethodsXML part is taken out of the parameter set,
            // validated against the schema, deserialized, and then replaces the editor state
            // through Load_MethodSet. A schema error returns and keeps the current set; any other
            // failure shows a message.
            string PIDSet = "";
            string XMLMethodSet = "";
            GetParameterSetParts(xmlInput, out XMLMethodSet, out PIDSet);
            // Only the MethodsXML part is loaded. The PIDXML part is read but not used here. Text
            // that is no parameter set gives null, which then fails as an empty document.
            xmlInput = XMLMethodSet ?? "";

            MethodSet resultMethodSet = new MethodSet();
            byte[] byteArray = Encoding.UTF8.GetBytes(xmlInput);
            MemoryStream tempStream = new MemoryStream(byteArray);
            try
            {
                XmlDocument XmlDoc = new XmlDocument();
                XmlDoc.XmlResolver = null;
                XmlDoc.Schemas.Add(null, XmlReader.Create(new StringReader(QuadeTro.Properties.Resources.MethodSet)));
                XmlDoc.Load(tempStream);
                XmlDoc.Validate(XmlValidationEvent);
                if (XmlError)
                {
                    XmlError = false;
                    return;
                }
                tempStream.Position = 0;
                XmlSerializer serializer = new XmlSerializer(typeof(MethodSet));
                using (XmlReader reader = XmlReader.Create(tempStream))
                {
                    resultMethodSet = serializer.Deserialize(reader) as MethodSet;
                }

                Load_MethodSet(resultMethodSet,false);
            }
            catch
            {
                MessageBox.Show("Incorrect XML file");
            }
        }

        /// <summary>
        /// Escapes the five XML special characters so that a whole XML text can sit inside one
        /// element; ResolveXMLEntities below does the reverse.
        /// </summary>
        private string ReplaceXMLEntities(string xml)
        {
            // & is replaced first so that the & of entities produced by the later replacements is
            // not escaped again. Example: "<a>" becomes "&lt;a&gt;".
            xml = xml.Replace("&", "&amp;");
            xml = xml.Replace(">", "&gt;");
            xml = xml.Replace("<", "&lt;");
            xml = xml.Replace("\"", "&quot;");
            xml = xml.Replace("'", "&apos;");
            return xml;
        }

        /// <summary>
        /// Turns the five entities back into characters. CutParaSettoMethodSet calls it on text
        /// that holds escaped markup.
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

   
        /// <summary>
        /// Builds the parameter-set text by string concatenation, so MethodSet and PIDSet must
        /// already be escaped. Example: MethodSet "&amp;lt;MethodSet/&amp;gt;" with an empty PIDSet
        /// gives &lt;ParameterSet&gt;&lt;Parameter parameterType="String"
        /// name="MethodsXML"&gt;&lt;String&gt;&amp;lt;MethodSet/&amp;gt;&lt;/String&gt;&lt;/Parameter&gt;&lt;/ParameterSet&gt;.
        /// </summary>
        private string GenerateParaSet(string MethodSet, string PIDSet)
        {
            string paraSetBeginning = "<ParameterSet>";

            //Method-Crawl-Data
            string parameterXMLMethods = "<Parameter parameterType=\"String\" name=\"MethodsXML\"><String>" + MethodSet + "</String></Parameter>";
            string parameterXMLPIDSet = "";

            if (!string.IsNullOrEmpty(PIDSet))
            {
                parameterXMLPIDSet = "<Parameter parameterType=\"String\" name=\"PIDXML\"><String>" + PIDSet + "</String></Parameter>";
            }

            string endParameterSet = "</ParameterSet>";
            return paraSetBeginning + parameterXMLMethods + parameterXMLPIDSet + endParameterSet;
        }

        /// <summary>
        /// Deserializes a parameter set. It reads the text of the first parameter when that
        /// parameter is named MethodsXML, and, when there are exactly two, the text of the second
        /// when it is named PIDXML. Parts not found stay ""; any exception sets both to null, which
        /// SetXMLString turns into an empty document.
        /// </summary>
        private void GetParameterSetParts(string ParaSetString, out string methSet, out string pidSet)
        {
            ParameterSet resultParaSetTemp = new ParameterSet();
            byte[] byteArray = Encoding.UTF8.GetBytes(ParaSetString);
            MemoryStream tempStream = new MemoryStream(byteArray);

            methSet = "";
            pidSet = "";
            try
            {
                tempStream.Position = 0;
                XmlSerializer serializer = new XmlSerializer(typeof(ParameterSet));
                using (XmlReader reader = XmlReader.Create(tempStream))
                {
                    resultParaSetTemp = serializer.Deserialize(reader) as ParameterSet;
                }
                if (resultParaSetTemp.Parameters.Count > 0)
                {
                    if (resultParaSetTemp.Parameters[0].Name == Parameter.Parametername.MethodsXML.ToString())//Aktiver Parameter = MethodXML
                    {
                        methSet = resultParaSetTemp.Parameters[0].String.ElementText;
                    }
                    if (resultParaSetTemp.Parameters.Count == 2)//Zweiter Parameter
                    {
                        if (resultParaSetTemp.Parameters[1].Name == Parameter.Parametername.PIDXML.ToString())//Aktiver Parameter = PIDMethodXML
                        {
                            pidSet = resultParaSetTemp.Parameters[1].String.ElementText;
                        }
                    }
                }
            }
            catch (Exception)
            {
                methSet = null;
                pidSet = null;
            }
        }

        /// <summary>
        /// Extracts the &lt;MethodSet&gt;…&lt;/MethodSet&gt; part of a text, resolving entities
        /// first when the text is escaped. Text without &lt;MethodSet&gt;, or whose first
        /// &lt;/MethodSet&gt; already ends it, is returned unchanged. Example:
        /// "&lt;String&gt;&lt;MethodSet&gt;x&lt;/MethodSet&gt;&lt;/String&gt;" becomes
        /// "&lt;MethodSet&gt;x&lt;/MethodSet&gt;".
        /// </summary>
        private string CutParaSettoMethodSet(string ParaSet)
        {
            try
            {
                if (ParaSet.Contains("&lt;"))
                    ParaSet = ResolveXMLEntities(ParaSet);
                if (!ParaSet.Contains("<MethodSet>"))
                    return ParaSet;
                if (ParaSet.IndexOf("</MethodSet>") + "</MethodSet>".Length == ParaSet.Length)
                    return ParaSet;

                ParaSet = ParaSet.Remove(0, ParaSet.IndexOf("<MethodSet>")); //entfernt das was vorher und genau auf &quot; endet
                ParaSet = ParaSet.Remove(ParaSet.IndexOf("</MethodSet>") + "</MethodSet>".Length);
            }
            catch { }

            return ParaSet;
        }

    #endregion // Methoden aus DataTable.cs

    #region TextBox-Buchstaben-Input-Prüfung / Maximums Funktion
    /// <summary>
    /// The right-click paste check for the side text boxes, mirroring the grid version. A
    /// non-integer clipboard is allowed only into the creator box, and only when the result keeps
    /// the creator pattern and at most 100 characters. An integer clipboard is checked against 99
    /// °C for the start box and 115 °C for the lid box. Failures call GetClipboard and flash the
    /// box.
    /// </summary>
    private void TextBoxVerifyEvent_MouseDown(object sender, MouseEventArgs e)
        { 	       
            if (sender.GetType() == typeof(TextBox))
            {
                TextBox tempControl = (TextBox)sender;
                Timer TimerCellBG = new Timer();
                TimerCellBG.Interval = 100;
                TimerCellBG.Tick += delegate (object sender_tick, EventArgs args)
                {
                    TimerCellBG.Stop();
                    tempControl.BackColor = Color.White;
                };

                if (e.Button == MouseButtons.Right)
                {

                    if (!Int32.TryParse(Clipboard.GetText(), out _))
                    {
                        if (tempControl.Name == "tB_creator")
                        {
                            string tempString;
                            tempString = tempControl.Text;//Check and limit strLen
                            if (tempControl.SelectedText.Length > 0)
                                tempString = tempString.Remove(tempControl.SelectionStart, tempControl.SelectionLength).Insert(tempControl.SelectionStart, Clipboard.GetText());
                            else
                                tempString = tempString.Insert(tempControl.SelectionStart, Clipboard.GetText());

                            if (!Regex.Match(tempString, REGEXMATCHSTRINGCREATOR).Success | tempString.Length > MAXZEICHENCREATOR)
                            {
                                ClipboardTempCell.GetClipboard();
                                tempControl.BackColor = failcolor;
                                TimerCellBG.Start();
                            }
                            else
                            { return; }
                        }
                        else
                        {
                            ClipboardTempCell.GetClipboard();
                            tempControl.BackColor = failcolor;
                            TimerCellBG.Start();
                        }

                    }
                    else
                    {
                        string tempString;
                        tempString = tempControl.Text;//Check and limit strLen
                        if (tempControl.SelectedText.Length > 0)
                            tempString = tempString.Remove(tempControl.SelectionStart, tempControl.SelectionLength).Insert(tempControl.SelectionStart, Clipboard.GetText());
                        else
                            tempString = tempString.Insert(tempControl.SelectionStart, Clipboard.GetText());
                        switch (tempControl.Name)
                        {
                            case "tB_startTemp":
                                // Example: "9" plus a pasted "5" gives 95, which is accepted; "9"
                                // plus "50" gives 950, which fails.
                                if (Convert.ToInt32(tempString) > INTSTARTTEMP)
                                {
                                    ClipboardTempCell.GetClipboard();
                                    tempControl.BackColor = failcolor;
                                    TimerCellBG.Start();
                                }
                                break;
                            case "tB_startTempLID":
                                if (Convert.ToInt32(tempString) > INTSTARTTEMPLID)
                                {
                                    ClipboardTempCell.GetClipboard();
                                    tempControl.BackColor = failcolor;
                                    TimerCellBG.Start();
                                }
                                break;
                        }
                    }
                }//SRC MouseRight
            }//SRC textbox
        }

        private void TextBoxVerifyEvent_MouseUp(object sender, MouseEventArgs e)
        {
            ClipboardTempCell.SetClipboard();
        }

        /// <summary>
        /// The Ctrl+V counterpart of the right-click check above, with the same rules.
        /// </summary>
        private void TextBoxVerifyEvent_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        { 	
            if (sender.GetType() == typeof(TextBox))
            {
                TextBox tempControl = (TextBox)sender;

                if (e.Control == true && e.KeyCode == Keys.V)
                {
                    Timer TimerCellBG = new Timer();
                    TimerCellBG.Interval = 100;
                    TimerCellBG.Tick += delegate (object sender_tick, EventArgs args)
                    {
                        TimerCellBG.Stop();
                        tempControl.BackColor = Color.White;
                    };



                    if (!Int32.TryParse(Clipboard.GetText(), out _))
                    {
                        if (tempControl.Name == "tB_creator")
                        {
                            string tempString;
                            tempString = tempControl.Text;//Check and limit strLen
                            if (tempControl.SelectedText.Length > 0)
                                tempString = tempString.Remove(tempControl.SelectionStart, tempControl.SelectionLength).Insert(tempControl.SelectionStart, Clipboard.GetText());
                            else
                                tempString = tempString.Insert(tempControl.SelectionStart, Clipboard.GetText());

                            if (!Regex.Match(tempString, REGEXMATCHSTRINGCREATOR).Success | tempString.Length > MAXZEICHENCREATOR)
                            {
                                ClipboardTempCell.GetClipboard();
                                tempControl.BackColor = failcolor;
                                TimerCellBG.Start();
                            }
                            else
                            { return; }
                        }
                        else
                        {
                            ClipboardTempCell.GetClipboard();
                            tempControl.BackColor = failcolor;
                            TimerCellBG.Start();
                        }
                    }
                    else
                    {
                        string tempString;
                        tempString = tempControl.Text;//Check and limit strLen
                        if (tempControl.SelectedText.Length > 0)
                            tempString = tempString.Remove(tempControl.SelectionStart, tempControl.SelectionLength).Insert(tempControl.SelectionStart, Clipboard.GetText());
                        else
                            tempString = tempString.Insert(tempControl.SelectionStart, Clipboard.GetText());
                        switch (tempControl.Name)
                        {
                            case "tB_startTemp":
                                if (Convert.ToInt32(tempString) > INTSTARTTEMP)
                                {
                                    ClipboardTempCell.GetClipboard();
                                    tempControl.BackColor = failcolor;
                                    TimerCellBG.Start();
                                }
                                break;
                            case "tB_startTempLID":
                                if (Convert.ToInt32(tempString) > INTSTARTTEMPLID)
                                {
                                    ClipboardTempCell.GetClipboard();
                                    tempControl.BackColor = failcolor;
                                    TimerCellBG.Start();
                                }
                                break;
                        }
                    }
                }//SRC ctrl-v
            }//SRC tempControl
        }

        private void TextBoxVerifyEvent_KeyUp(object sender, KeyEventArgs e)
        {
             ClipboardTempCell.SetClipboard();
        }

        //Methode für Key-Press-Input-Überprüfung der Zelleninhalte - auch rein,  wenn per Ctrl-V ein Inhalt in der Zelle vorhanden ist
        private void TextBoxVerify_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Per-key checks for the side boxes. The temperature boxes take digits only and refuse
            // a key whose predicted value exceeds 99 (block) or 115 (lid); the creator box refuses
            // a key that breaks its pattern or makes the text longer than 100 characters. Control
            // keys pass unchecked. Example: "11" plus '6' in the lid box predicts 116, so the key
            // is refused.
            if (sender.GetType() == typeof(TextBox)) //Typ TextBoxControl zur Zeit aktiv // nur double-Sender-Steuerelement vom Typ TextBox
            {
                TextBox tempControl = (TextBox)sender;
                string tempstring_textBox = tempControl.Text;
                Timer TimerCellBG = new Timer();
                TimerCellBG.Interval = 100;
                TimerCellBG.Tick += delegate (object sender_tick, EventArgs args)
                {
                    TimerCellBG.Stop();
                    tempControl.BackColor = Color.White;
                };

                switch (tempControl.Name)///Temp-Box-Switch
                {
                    //Ints
                    case "tB_startTemp":
                        if (!Char.IsDigit(e.KeyChar) && !Char.IsControl(e.KeyChar))
                        {
                            e.Handled = true;
                            tempControl.BackColor = failcolor;
                            TimerCellBG.Start();
                        }
                        else if (!Char.IsControl(e.KeyChar))
                        {
                            if (tempControl.SelectedText.Length > 0)
                                tempstring_textBox = tempstring_textBox.Remove(tempControl.SelectionStart, tempControl.SelectionLength).Insert(tempControl.SelectionStart, e.KeyChar.ToString());
                            else
                                tempstring_textBox = tempstring_textBox.Insert(tempControl.SelectionStart, e.KeyChar.ToString());

                            if (Convert.ToInt32(tempstring_textBox) > INTSTARTTEMP)
                            {
                                e.Handled = true;
                                tempControl.BackColor = failcolor;
                                TimerCellBG.Start();
                            }
                        }
                        break;
                    case "tB_startTempLID":
                        if (!Char.IsDigit(e.KeyChar) && !Char.IsControl(e.KeyChar))
                        {
                            e.Handled = true;
                            tempControl.BackColor = failcolor;
                            TimerCellBG.Start();
                        }
                        else if (!Char.IsControl(e.KeyChar))
                        {
                            if (tempControl.SelectedText.Length > 0)
                                tempstring_textBox = tempstring_textBox.Remove(tempControl.SelectionStart, tempControl.SelectionLength).Insert(tempControl.SelectionStart, e.KeyChar.ToString());
                            else
                                tempstring_textBox = tempstring_textBox.Insert(tempControl.SelectionStart, e.KeyChar.ToString());

                            if (Convert.ToInt32(tempstring_textBox) > INTSTARTTEMPLID)
                            {
                                e.Handled = true;
                                tempControl.BackColor = failcolor;
                                TimerCellBG.Start();
                            }
                        }
                        break;
                    case "tB_creator":
                        if (!Char.IsControl(e.KeyChar))
                        {
                            if (tempControl.SelectedText.Length > 0)
                                tempstring_textBox = tempstring_textBox.Remove(tempControl.SelectionStart, tempControl.SelectionLength).Insert(tempControl.SelectionStart, e.KeyChar.ToString());
                            else
                                tempstring_textBox = tempstring_textBox.Insert(tempControl.SelectionStart, e.KeyChar.ToString());

                            if (!Regex.Match(tempstring_textBox, REGEXMATCHSTRINGCREATOR).Success | tempstring_textBox.Length > MAXZEICHENCREATOR)
                            {
                                e.Handled = true;
                                tempControl.BackColor = failcolor;
                                TimerCellBG.Start();
                            }
                        }
                        break;
                }
            }
        }

        private void tB_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (sender.GetType() == typeof(TextBox))
            {
                TextBox tempControl = (TextBox)sender;
                if (tempControl.Name == "tB_startTemp")
                {
                    // Runs when a temperature box loses focus. An empty box, or a value below 4 °C
                    // (block) or 30 °C (lid), keeps the focus there and shows a message; the key
                    // checks above enforce the upper limits.
                    if (tempControl.Text == "" || Convert.ToInt32(tempControl.Text) < 4)
                    {
                        e.Cancel = true;
                        MessageBox.Show("minimum temperature is 4°C","Error");
                    }
                }
                if (tempControl.Name == "tB_startTempLID")
                {
                    if (tempControl.Text == "" || Convert.ToInt32(tempControl.Text) < 30)
                    {
                        e.Cancel = true;
                        MessageBox.Show("Minimum LID temperature is 30°C", "Error");
                    }
                }
            }
        }
           #endregion

        #region Von Designer generierte Methode nicht ändern.
        /// <summary>
        /// Von Designer generierte Methode nicht ändern.   DISPOSE-Methode 
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
                MetaDataDlg.Dispose(); // while its owner still exists, not later by the finalizer
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Von Designer generierte Methode nicht ändern.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ScriptEditor));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Legend legend1 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataVisualization.Charting.Series series1 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea2 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.CustomLabel customLabel1 = new System.Windows.Forms.DataVisualization.Charting.CustomLabel();
            this.splitContainer_gross = new System.Windows.Forms.SplitContainer();
            this.splitContainer_klein = new System.Windows.Forms.SplitContainer();
            this.panel_input = new System.Windows.Forms.Panel();
            this.edroMethType = new System.Windows.Forms.TextBox();
            this.l_PostHeating = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.l_startTempLID = new System.Windows.Forms.Label();
            this.tB_startTempLID = new System.Windows.Forms.TextBox();
            this.l_startTemp = new System.Windows.Forms.Label();
            this.tB_startTemp = new System.Windows.Forms.TextBox();
            this.l_methType = new System.Windows.Forms.Label();
            this.button5 = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.l_totalTime = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.l_Variant = new System.Windows.Forms.Label();
            this.l_plate = new System.Windows.Forms.Label();
            this.cB_method = new System.Windows.Forms.ComboBox();
            this.dateTimePicker = new System.Windows.Forms.DateTimePicker();
            this.label1 = new System.Windows.Forms.Label();
            this.bkgDateOfCreation = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.l_fluid = new System.Windows.Forms.Label();
            this.tB_description = new System.Windows.Forms.TextBox();
            this.edroDateOfCreation = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.tB_creator = new System.Windows.Forms.TextBox();
            this.cB_fluid = new System.Windows.Forms.ComboBox();
            this.p_PostHeating = new System.Windows.Forms.Panel();
            this.rb_postTemper_on = new System.Windows.Forms.RadioButton();
            this.rb_postTemper_off = new System.Windows.Forms.RadioButton();
            this.label6 = new System.Windows.Forms.Label();
            this.cb_ModelType = new System.Windows.Forms.ComboBox();
            this.cB_plateType = new System.Windows.Forms.ComboBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label4 = new System.Windows.Forms.Label();
            this.dataGridView = new StepGrid();
            this.chart = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.chart_preMethod = new QuadeTro.Chart_preMethod();
            this.l_debug = new System.Windows.Forms.Label();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.methodToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.newMethodToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteMethodToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.resetMethodToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.renameMethodToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.loadMethodSetToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sendMethodSetToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveMethodSetToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.EditDeleteMethodOnDeviceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteAllMethodsAtTheDeviceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addNewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.modeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.normalToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.expertToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.definePIDSetToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewLimitsWindowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer_gross)).BeginInit();
            this.splitContainer_gross.Panel1.SuspendLayout();
            this.splitContainer_gross.Panel2.SuspendLayout();
            this.splitContainer_gross.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer_klein)).BeginInit();
            this.splitContainer_klein.Panel1.SuspendLayout();
            this.splitContainer_klein.Panel2.SuspendLayout();
            this.splitContainer_klein.SuspendLayout();
            this.panel_input.SuspendLayout();
            this.panel1.SuspendLayout();
            this.p_PostHeating.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chart_preMethod)).BeginInit();
            this.menuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainer_gross
            // 
            this.splitContainer_gross.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer_gross.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer_gross.IsSplitterFixed = true;
            this.splitContainer_gross.Location = new System.Drawing.Point(0, 24);
            this.splitContainer_gross.Name = "splitContainer_gross";
            this.splitContainer_gross.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer_gross.Panel1
            // 
            this.splitContainer_gross.Panel1.Controls.Add(this.splitContainer_klein);
            // 
            // splitContainer_gross.Panel2
            // 
            this.splitContainer_gross.Panel2.Controls.Add(this.chart);
            this.splitContainer_gross.Panel2.Controls.Add(this.chart_preMethod);
            this.splitContainer_gross.Size = new System.Drawing.Size(1184, 738);
            this.splitContainer_gross.SplitterDistance = 343;
            this.splitContainer_gross.TabIndex = 0;
            // 
            // splitContainer_klein
            // 
            this.splitContainer_klein.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer_klein.IsSplitterFixed = true;
            this.splitContainer_klein.Location = new System.Drawing.Point(0, 0);
            this.splitContainer_klein.Name = "splitContainer_klein";
            // 
            // splitContainer_klein.Panel1
            // 
            this.splitContainer_klein.Panel1.Controls.Add(this.panel_input);
            this.splitContainer_klein.Panel1.Controls.Add(this.pictureBox1);
            this.splitContainer_klein.Panel1.Controls.Add(this.label4);
            // 
            // splitContainer_klein.Panel2
            // 
            this.splitContainer_klein.Panel2.Controls.Add(this.dataGridView);
            this.splitContainer_klein.Size = new System.Drawing.Size(1184, 343);
            this.splitContainer_klein.SplitterDistance = 444;
            this.splitContainer_klein.TabIndex = 0;
            // 
            // panel_input
            // 
            this.panel_input.Controls.Add(this.edroMethType);
            this.panel_input.Controls.Add(this.l_PostHeating);
            this.panel_input.Controls.Add(this.textBox1);
            this.panel_input.Controls.Add(this.l_startTempLID);
            this.panel_input.Controls.Add(this.tB_startTempLID);
            this.panel_input.Controls.Add(this.l_startTemp);
            this.panel_input.Controls.Add(this.tB_startTemp);
            this.panel_input.Controls.Add(this.l_methType);
            this.panel_input.Controls.Add(this.button5);
            this.panel_input.Controls.Add(this.button1);
            this.panel_input.Controls.Add(this.panel1);
            this.panel_input.Controls.Add(this.l_Variant);
            this.panel_input.Controls.Add(this.l_plate);
            this.panel_input.Controls.Add(this.cB_method);
            this.panel_input.Controls.Add(this.dateTimePicker);
            this.panel_input.Controls.Add(this.label1);
            this.panel_input.Controls.Add(this.bkgDateOfCreation);
            this.panel_input.Controls.Add(this.label3);
            this.panel_input.Controls.Add(this.l_fluid);
            this.panel_input.Controls.Add(this.tB_description);
            this.panel_input.Controls.Add(this.edroDateOfCreation);
            this.panel_input.Controls.Add(this.label7);
            this.panel_input.Controls.Add(this.tB_creator);
            this.panel_input.Controls.Add(this.cB_fluid);
            this.panel_input.Controls.Add(this.p_PostHeating);
            this.panel_input.Controls.Add(this.label6);
            this.panel_input.Controls.Add(this.cb_ModelType);
            this.panel_input.Controls.Add(this.cB_plateType);
            this.panel_input.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel_input.Location = new System.Drawing.Point(44, 0);
            this.panel_input.Name = "panel_input";
            this.panel_input.Size = new System.Drawing.Size(400, 343);
            this.panel_input.TabIndex = 119;
            // 
            // edroMethType
            // 
            this.edroMethType.Location = new System.Drawing.Point(157, 33);
            this.edroMethType.Name = "edroMethType";
            this.edroMethType.ReadOnly = true;
            this.edroMethType.Size = new System.Drawing.Size(219, 20);
            this.edroMethType.TabIndex = 130;
            // 
            // l_PostHeating
            // 
            this.l_PostHeating.Location = new System.Drawing.Point(16, 223);
            this.l_PostHeating.Name = "l_PostHeating";
            this.l_PostHeating.Size = new System.Drawing.Size(101, 29);
            this.l_PostHeating.TabIndex = 129;
            this.l_PostHeating.Text = "keep temperature after method:";
            this.l_PostHeating.Visible = false;
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(195, 256);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(100, 20);
            this.textBox1.TabIndex = 128;
            this.textBox1.Visible = false;
            // 
            // l_startTempLID
            // 
            this.l_startTempLID.AutoSize = true;
            this.l_startTempLID.Location = new System.Drawing.Point(15, 284);
            this.l_startTempLID.Name = "l_startTempLID";
            this.l_startTempLID.Size = new System.Drawing.Size(123, 13);
            this.l_startTempLID.TabIndex = 127;
            this.l_startTempLID.Text = "start temperature LID °C:";
            this.l_startTempLID.Visible = false;
            // 
            // tB_startTempLID
            // 
            this.tB_startTempLID.Enabled = false;
            this.tB_startTempLID.Location = new System.Drawing.Point(157, 281);
            this.tB_startTempLID.Name = "tB_startTempLID";
            this.tB_startTempLID.Size = new System.Drawing.Size(97, 20);
            this.tB_startTempLID.TabIndex = 126;
            this.tB_startTempLID.Visible = false;
            this.tB_startTempLID.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TextBoxVerify_KeyPress);
            this.tB_startTempLID.KeyUp += new System.Windows.Forms.KeyEventHandler(this.TextBoxVerifyEvent_KeyUp);
            this.tB_startTempLID.MouseDown += new System.Windows.Forms.MouseEventHandler(this.TextBoxVerifyEvent_MouseDown);
            this.tB_startTempLID.MouseUp += new System.Windows.Forms.MouseEventHandler(this.TextBoxVerifyEvent_MouseUp);
            this.tB_startTempLID.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.TextBoxVerifyEvent_PreviewKeyDown);
            this.tB_startTempLID.Validating += new System.ComponentModel.CancelEventHandler(this.tB_Validating);
            // 
            // l_startTemp
            // 
            this.l_startTemp.AutoSize = true;
            this.l_startTemp.Location = new System.Drawing.Point(15, 259);
            this.l_startTemp.Name = "l_startTemp";
            this.l_startTemp.Size = new System.Drawing.Size(103, 13);
            this.l_startTemp.TabIndex = 125;
            this.l_startTemp.Text = "start temperature °C:";
            // 
            // tB_startTemp
            // 
            this.tB_startTemp.Enabled = false;
            this.tB_startTemp.Location = new System.Drawing.Point(157, 256);
            this.tB_startTemp.Name = "tB_startTemp";
            this.tB_startTemp.Size = new System.Drawing.Size(97, 20);
            this.tB_startTemp.TabIndex = 124;
            this.tB_startTemp.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TextBoxVerify_KeyPress);
            this.tB_startTemp.KeyUp += new System.Windows.Forms.KeyEventHandler(this.TextBoxVerifyEvent_KeyUp);
            this.tB_startTemp.MouseDown += new System.Windows.Forms.MouseEventHandler(this.TextBoxVerifyEvent_MouseDown);
            this.tB_startTemp.MouseUp += new System.Windows.Forms.MouseEventHandler(this.TextBoxVerifyEvent_MouseUp);
            this.tB_startTemp.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.TextBoxVerifyEvent_PreviewKeyDown);
            this.tB_startTemp.Validating += new System.ComponentModel.CancelEventHandler(this.tB_Validating);
            // 
            // l_methType
            // 
            this.l_methType.AutoSize = true;
            this.l_methType.Location = new System.Drawing.Point(15, 35);
            this.l_methType.Name = "l_methType";
            this.l_methType.Size = new System.Drawing.Size(30, 13);
            this.l_methType.TabIndex = 113;
            this.l_methType.Text = "type:";
            // 
            // button5
            // 
            this.button5.Location = new System.Drawing.Point(301, 270);
            this.button5.Name = "button5";
            this.button5.Size = new System.Drawing.Size(75, 23);
            this.button5.TabIndex = 123;
            this.button5.Text = "SetxmlString";
            this.button5.UseVisualStyleBackColor = true;
            this.button5.Visible = false;
            this.button5.Click += new System.EventHandler(this.button5_Click);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(301, 240);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 122;
            this.button1.Text = "GetxmlString";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Visible = false;
            this.button1.Click += new System.EventHandler(this.button1_Click_1);
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.l_totalTime);
            this.panel1.Controls.Add(this.label8);
            this.panel1.Location = new System.Drawing.Point(17, 307);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(237, 29);
            this.panel1.TabIndex = 120;
            // 
            // l_totalTime
            // 
            this.l_totalTime.AutoSize = true;
            this.l_totalTime.Location = new System.Drawing.Point(111, 8);
            this.l_totalTime.Name = "l_totalTime";
            this.l_totalTime.Size = new System.Drawing.Size(0, 13);
            this.l_totalTime.TabIndex = 120;
            this.l_totalTime.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(0, 0);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(105, 28);
            this.label8.TabIndex = 119;
            this.label8.Text = "estimated total time:";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // l_Variant
            // 
            this.l_Variant.AutoSize = true;
            this.l_Variant.Location = new System.Drawing.Point(15, 154);
            this.l_Variant.Name = "l_Variant";
            this.l_Variant.Size = new System.Drawing.Size(51, 13);
            this.l_Variant.TabIndex = 13;
            this.l_Variant.Text = "well type:";
            // 
            // l_plate
            // 
            this.l_plate.AutoSize = true;
            this.l_plate.Location = new System.Drawing.Point(15, 178);
            this.l_plate.Name = "l_plate";
            this.l_plate.Size = new System.Drawing.Size(56, 13);
            this.l_plate.TabIndex = 13;
            this.l_plate.Text = "plate type:";
            // 
            // cB_method
            // 
            this.cB_method.BackColor = System.Drawing.SystemColors.Control;
            this.cB_method.Location = new System.Drawing.Point(157, 8);
            this.cB_method.Name = "cB_method";
            this.cB_method.Size = new System.Drawing.Size(219, 21);
            this.cB_method.TabIndex = 113;
            this.cB_method.SelectedIndexChanged += new System.EventHandler(this.cB_method_SelectedIndexChanged);
            this.cB_method.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cB_method_KeyPress);
            // 
            // dateTimePicker
            // 
            this.dateTimePicker.Location = new System.Drawing.Point(71, 110);
            this.dateTimePicker.Name = "dateTimePicker";
            this.dateTimePicker.Size = new System.Drawing.Size(77, 20);
            this.dateTimePicker.TabIndex = 2;
            this.dateTimePicker.Visible = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(15, 59);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(111, 13);
            this.label1.TabIndex = 11;
            this.label1.Text = "description of method:";
            // 
            // bkgDateOfCreation
            // 
            this.bkgDateOfCreation.AutoSize = true;
            this.bkgDateOfCreation.Location = new System.Drawing.Point(15, 130);
            this.bkgDateOfCreation.Name = "bkgDateOfCreation";
            this.bkgDateOfCreation.Size = new System.Drawing.Size(84, 13);
            this.bkgDateOfCreation.TabIndex = 11;
            this.bkgDateOfCreation.Text = "date of creation:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(15, 107);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(84, 13);
            this.label3.TabIndex = 11;
            this.label3.Text = "name of creator:";
            // 
            // l_fluid
            // 
            this.l_fluid.AutoSize = true;
            this.l_fluid.Location = new System.Drawing.Point(15, 202);
            this.l_fluid.Name = "l_fluid";
            this.l_fluid.Size = new System.Drawing.Size(69, 13);
            this.l_fluid.TabIndex = 14;
            this.l_fluid.Text = "fluid quantity:";
            // 
            // tB_description
            // 
            this.tB_description.Enabled = false;
            this.tB_description.Location = new System.Drawing.Point(157, 56);
            this.tB_description.Multiline = true;
            this.tB_description.Name = "tB_description";
            this.tB_description.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tB_description.Size = new System.Drawing.Size(219, 45);
            this.tB_description.TabIndex = 1;
            this.tB_description.TextChanged += new System.EventHandler(this.tB_description_TextChanged);
            // 
            // edroDateOfCreation
            // 
            this.edroDateOfCreation.Enabled = false;
            this.edroDateOfCreation.Location = new System.Drawing.Point(157, 127);
            this.edroDateOfCreation.Name = "edroDateOfCreation";
            this.edroDateOfCreation.Size = new System.Drawing.Size(219, 20);
            this.edroDateOfCreation.TabIndex = 0;
            this.edroDateOfCreation.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TextBoxVerify_KeyPress);
            this.edroDateOfCreation.KeyUp += new System.Windows.Forms.KeyEventHandler(this.TextBoxVerifyEvent_KeyUp);
            this.edroDateOfCreation.MouseDown += new System.Windows.Forms.MouseEventHandler(this.TextBoxVerifyEvent_MouseDown);
            this.edroDateOfCreation.MouseUp += new System.Windows.Forms.MouseEventHandler(this.TextBoxVerifyEvent_MouseUp);
            this.edroDateOfCreation.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.TextBoxVerifyEvent_PreviewKeyDown);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(15, 11);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(86, 13);
            this.label7.TabIndex = 117;
            this.label7.Text = "name of method:";
            // 
            // tB_creator
            // 
            this.tB_creator.Enabled = false;
            this.tB_creator.Location = new System.Drawing.Point(157, 104);
            this.tB_creator.Name = "tB_creator";
            this.tB_creator.Size = new System.Drawing.Size(219, 20);
            this.tB_creator.TabIndex = 0;
            this.tB_creator.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TextBoxVerify_KeyPress);
            this.tB_creator.KeyUp += new System.Windows.Forms.KeyEventHandler(this.TextBoxVerifyEvent_KeyUp);
            this.tB_creator.MouseDown += new System.Windows.Forms.MouseEventHandler(this.TextBoxVerifyEvent_MouseDown);
            this.tB_creator.MouseUp += new System.Windows.Forms.MouseEventHandler(this.TextBoxVerifyEvent_MouseUp);
            this.tB_creator.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.TextBoxVerifyEvent_PreviewKeyDown);
            // 
            // cB_fluid
            // 
            this.cB_fluid.DropDownStyle = System.Windows.Forms.ComboBoxStyle.Simple;
            this.cB_fluid.Enabled = false;
            this.cB_fluid.FormattingEnabled = true;
            this.cB_fluid.Items.AddRange(new object[] {
            " 10 -  29 µl\"",
            " 30 -  74 µl\"",
            " 75 - 100 µl\""});
            this.cB_fluid.Location = new System.Drawing.Point(157, 199);
            this.cB_fluid.Name = "cB_fluid";
            this.cB_fluid.Size = new System.Drawing.Size(219, 21);
            this.cB_fluid.TabIndex = 4;
            // 
            // p_PostHeating
            // 
            this.p_PostHeating.Controls.Add(this.rb_postTemper_on);
            this.p_PostHeating.Controls.Add(this.rb_postTemper_off);
            this.p_PostHeating.Location = new System.Drawing.Point(157, 226);
            this.p_PostHeating.Name = "p_PostHeating";
            this.p_PostHeating.Size = new System.Drawing.Size(97, 23);
            this.p_PostHeating.TabIndex = 11;
            // 
            // rb_postTemper_on
            // 
            this.rb_postTemper_on.AutoSize = true;
            this.rb_postTemper_on.Enabled = false;
            this.rb_postTemper_on.Location = new System.Drawing.Point(11, 3);
            this.rb_postTemper_on.Name = "rb_postTemper_on";
            this.rb_postTemper_on.Size = new System.Drawing.Size(37, 17);
            this.rb_postTemper_on.TabIndex = 10;
            this.rb_postTemper_on.TabStop = true;
            this.rb_postTemper_on.Text = "on";
            this.rb_postTemper_on.UseVisualStyleBackColor = true;
            // 
            // rb_postTemper_off
            // 
            this.rb_postTemper_off.AutoSize = true;
            this.rb_postTemper_off.Enabled = false;
            this.rb_postTemper_off.Location = new System.Drawing.Point(54, 3);
            this.rb_postTemper_off.Name = "rb_postTemper_off";
            this.rb_postTemper_off.Size = new System.Drawing.Size(37, 17);
            this.rb_postTemper_off.TabIndex = 111;
            this.rb_postTemper_off.TabStop = true;
            this.rb_postTemper_off.Text = "off";
            this.rb_postTemper_off.UseVisualStyleBackColor = true;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(15, 116);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(81, 13);
            this.label6.TabIndex = 12;
            this.label6.Text = "date of creation";
            this.label6.Visible = false;
            // 
            // cb_ModelType
            // 
            this.cb_ModelType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.Simple;
            this.cb_ModelType.Enabled = false;
            this.cb_ModelType.FormattingEnabled = true;
            this.cb_ModelType.Items.AddRange(new object[] {
            "ODTC® 96",
            "ODTC® 384"});
            this.cb_ModelType.Location = new System.Drawing.Point(157, 151);
            this.cb_ModelType.Name = "cb_ModelType";
            this.cb_ModelType.Size = new System.Drawing.Size(219, 21);
            this.cb_ModelType.TabIndex = 3;
            // 
            // cB_plateType
            // 
            this.cB_plateType.BackColor = System.Drawing.SystemColors.Window;
            this.cB_plateType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.Simple;
            this.cB_plateType.Enabled = false;
            this.cB_plateType.ForeColor = System.Drawing.SystemColors.WindowText;
            this.cB_plateType.FormattingEnabled = true;
            this.cB_plateType.Items.AddRange(new object[] {
            "Bio-Rad"});
            this.cB_plateType.Location = new System.Drawing.Point(157, 175);
            this.cB_plateType.Name = "cB_plateType";
            this.cB_plateType.Size = new System.Drawing.Size(219, 21);
            this.cB_plateType.TabIndex = 3;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.InitialImage = ((System.Drawing.Image)(resources.GetObject("pictureBox1.InitialImage")));
            this.pictureBox1.Location = new System.Drawing.Point(431, 31);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(200, 67);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 32;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Visible = false;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(483, 205);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(35, 13);
            this.label4.TabIndex = 116;
            this.label4.Text = "label5";
            this.label4.Visible = false;
            // 
            // dataGridView
            // 
            this.dataGridView.AllowUserToResizeColumns = false;
            this.dataGridView.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridView.DefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridView.Dock = System.Windows.Forms.DockStyle.Left;
            this.dataGridView.Enabled = false;
            this.dataGridView.Location = new System.Drawing.Point(0, 0);
            this.dataGridView.MaximumSize = new System.Drawing.Size(900, 0);
            this.dataGridView.Name = "dataGridView";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.dataGridView.Size = new System.Drawing.Size(654, 343);
            this.dataGridView.TabIndex = 23;
            this.dataGridView.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.dataGridView_CellBeginEdit);
            this.dataGridView.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView_CellClick);
            this.dataGridView.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dataGridView_CellValidating);
            this.dataGridView.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView_CellValueChanged);
            this.dataGridView.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dataGridView_DataError);
            this.dataGridView.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.dataGridView_EditingControlShowing);
            this.dataGridView.RowsAdded += new System.Windows.Forms.DataGridViewRowsAddedEventHandler(this.dataGridView_RowsAdded);
            this.dataGridView.RowValidated += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView_RowValidated);
            this.dataGridView.RowValidating += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.dataGridView_RowValidating);
            this.dataGridView.UserDeletedRow += new System.Windows.Forms.DataGridViewRowEventHandler(this.dataGridView_UserDeletedRow);
            this.dataGridView.UserDeletingRow += new System.Windows.Forms.DataGridViewRowCancelEventHandler(this.dataGridView_UserDeletingRow);
            this.dataGridView.Layout += new System.Windows.Forms.LayoutEventHandler(this.dataGridView_Layout);
            this.dataGridView.MouseMove += new System.Windows.Forms.MouseEventHandler(this.dataGridView_MouseMove);
            // 
            // chart
            // 
            chartArea1.Name = "ChartArea1";
            this.chart.ChartAreas.Add(chartArea1);
            this.chart.Dock = System.Windows.Forms.DockStyle.Fill;
            legend1.Name = "Legend1";
            this.chart.Legends.Add(legend1);
            this.chart.Location = new System.Drawing.Point(0, 0);
            this.chart.Name = "chart";
            series1.ChartArea = "ChartArea1";
            series1.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line;
            series1.Legend = "Legend1";
            series1.Name = "Series1";
            this.chart.Series.Add(series1);
            this.chart.Size = new System.Drawing.Size(1184, 391);
            this.chart.TabIndex = 25;
            this.chart.Text = "chart1";
            // 
            // chart_preMethod
            // 
            this.chart_preMethod.BackColor = System.Drawing.SystemColors.Control;
            chartArea2.AxisX.Interval = 5D;
            chartArea2.AxisX.MajorGrid.Interval = 5D;
            chartArea2.AxisX.Maximum = 15D;
            chartArea2.AxisX.Minimum = 0D;
            chartArea2.AxisX.Title = "time in minutes";
            customLabel1.Text = "RT";
            customLabel1.ToPosition = 40D;
            chartArea2.AxisY.CustomLabels.Add(customLabel1);
            chartArea2.AxisY.MajorGrid.Interval = 20D;
            chartArea2.AxisY.Maximum = 100D;
            chartArea2.AxisY.Minimum = 0D;
            chartArea2.AxisY.Title = "temperature in °C";
            chartArea2.Name = "PreMethod";
            this.chart_preMethod.ChartAreas.Add(chartArea2);
            this.chart_preMethod.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chart_preMethod.Location = new System.Drawing.Point(0, 0);
            this.chart_preMethod.Name = "chart_preMethod";
            this.chart_preMethod.Size = new System.Drawing.Size(1184, 391);
            this.chart_preMethod.TabIndex = 26;
            this.chart_preMethod.Visible = false;
            // 
            // l_debug
            // 
            this.l_debug.AutoSize = true;
            this.l_debug.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.l_debug.Location = new System.Drawing.Point(262, 9);
            this.l_debug.Name = "l_debug";
            this.l_debug.Size = new System.Drawing.Size(0, 13);
            this.l_debug.TabIndex = 121;
            this.l_debug.Visible = false;
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.methodToolStripMenuItem,
            this.modeToolStripMenuItem,
            this.definePIDSetToolStripMenuItem,
            this.aboutToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(1184, 24);
            this.menuStrip1.TabIndex = 122;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // methodToolStripMenuItem
            // 
            this.methodToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newMethodToolStripMenuItem,
            this.deleteMethodToolStripMenuItem,
            this.resetMethodToolStripMenuItem,
            this.renameMethodToolStripMenuItem,
            this.toolStripSeparator2,
            this.loadMethodSetToolStripMenuItem,
            this.sendMethodSetToolStripMenuItem,
            this.saveMethodSetToolStripMenuItem,
            this.toolStripSeparator4,
            this.EditDeleteMethodOnDeviceToolStripMenuItem,
            this.deleteAllMethodsAtTheDeviceToolStripMenuItem,
            this.toolStripSeparator1,
            this.exitToolStripMenuItem,
            this.addNewToolStripMenuItem});
            this.methodToolStripMenuItem.Name = "methodToolStripMenuItem";
            this.methodToolStripMenuItem.Size = new System.Drawing.Size(61, 20);
            this.methodToolStripMenuItem.Text = "Method";
            // 
            // newMethodToolStripMenuItem
            // 
            this.newMethodToolStripMenuItem.Name = "newMethodToolStripMenuItem";
            this.newMethodToolStripMenuItem.Size = new System.Drawing.Size(242, 22);
            this.newMethodToolStripMenuItem.Text = "New Method";
            this.newMethodToolStripMenuItem.Click += new System.EventHandler(this.Method_ToolStripMenuItem_Click);
            // 
            // deleteMethodToolStripMenuItem
            // 
            this.deleteMethodToolStripMenuItem.Enabled = false;
            this.deleteMethodToolStripMenuItem.Name = "deleteMethodToolStripMenuItem";
            this.deleteMethodToolStripMenuItem.Size = new System.Drawing.Size(242, 22);
            this.deleteMethodToolStripMenuItem.Text = "Delete Method";
            this.deleteMethodToolStripMenuItem.Click += new System.EventHandler(this.Method_ToolStripMenuItem_Click);
            // 
            // resetMethodToolStripMenuItem
            // 
            this.resetMethodToolStripMenuItem.Enabled = false;
            this.resetMethodToolStripMenuItem.Name = "resetMethodToolStripMenuItem";
            this.resetMethodToolStripMenuItem.Size = new System.Drawing.Size(242, 22);
            this.resetMethodToolStripMenuItem.Text = "Reset Method";
            this.resetMethodToolStripMenuItem.Click += new System.EventHandler(this.Method_ToolStripMenuItem_Click);
            // 
            // renameMethodToolStripMenuItem
            // 
            this.renameMethodToolStripMenuItem.Enabled = false;
            this.renameMethodToolStripMenuItem.Name = "renameMethodToolStripMenuItem";
            this.renameMethodToolStripMenuItem.Size = new System.Drawing.Size(242, 22);
            this.renameMethodToolStripMenuItem.Text = "Initial Method Setup";
            this.renameMethodToolStripMenuItem.Click += new System.EventHandler(this.Method_ToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(239, 6);
            // 
            // loadMethodSetToolStripMenuItem
            // 
            this.loadMethodSetToolStripMenuItem.Name = "loadMethodSetToolStripMenuItem";
            this.loadMethodSetToolStripMenuItem.Size = new System.Drawing.Size(242, 22);
            this.loadMethodSetToolStripMenuItem.Text = "Load Method Set";
            this.loadMethodSetToolStripMenuItem.Click += new System.EventHandler(this.Method_ToolStripMenuItem_Click);
            // 
            // sendMethodSetToolStripMenuItem
            // 
            this.sendMethodSetToolStripMenuItem.Name = "sendMethodSetToolStripMenuItem";
            this.sendMethodSetToolStripMenuItem.Size = new System.Drawing.Size(242, 22);
            this.sendMethodSetToolStripMenuItem.Text = "Send Method Set";
            this.sendMethodSetToolStripMenuItem.Visible = false;
            // 
            // saveMethodSetToolStripMenuItem
            // 
            this.saveMethodSetToolStripMenuItem.Name = "saveMethodSetToolStripMenuItem";
            this.saveMethodSetToolStripMenuItem.Size = new System.Drawing.Size(242, 22);
            this.saveMethodSetToolStripMenuItem.Text = "Save Method Set";
            this.saveMethodSetToolStripMenuItem.Click += new System.EventHandler(this.Method_ToolStripMenuItem_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(239, 6);
            // 
            // EditDeleteMethodOnDeviceToolStripMenuItem
            // 
            this.EditDeleteMethodOnDeviceToolStripMenuItem.Name = "EditDeleteMethodOnDeviceToolStripMenuItem";
            this.EditDeleteMethodOnDeviceToolStripMenuItem.Size = new System.Drawing.Size(242, 22);
            this.EditDeleteMethodOnDeviceToolStripMenuItem.Text = "Edit delete method list";
            this.EditDeleteMethodOnDeviceToolStripMenuItem.Visible = false;
            this.EditDeleteMethodOnDeviceToolStripMenuItem.Click += new System.EventHandler(this.Method_ToolStripMenuItem_Click);
            // 
            // deleteAllMethodsAtTheDeviceToolStripMenuItem
            // 
            this.deleteAllMethodsAtTheDeviceToolStripMenuItem.CheckOnClick = true;
            this.deleteAllMethodsAtTheDeviceToolStripMenuItem.Name = "deleteAllMethodsAtTheDeviceToolStripMenuItem";
            this.deleteAllMethodsAtTheDeviceToolStripMenuItem.Size = new System.Drawing.Size(242, 22);
            this.deleteAllMethodsAtTheDeviceToolStripMenuItem.Text = "Delete all methods at the device";
            this.deleteAllMethodsAtTheDeviceToolStripMenuItem.Click += new System.EventHandler(this.Method_ToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(239, 6);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(242, 22);
            this.exitToolStripMenuItem.Text = "Exit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.Method_ToolStripMenuItem_Click);
            // 
            // addNewToolStripMenuItem
            // 
            this.addNewToolStripMenuItem.Name = "addNewToolStripMenuItem";
            this.addNewToolStripMenuItem.Size = new System.Drawing.Size(242, 22);
            this.addNewToolStripMenuItem.Text = "Add new";
            this.addNewToolStripMenuItem.Visible = false;
            // 
            // modeToolStripMenuItem
            // 
            this.modeToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.normalToolStripMenuItem,
            this.expertToolStripMenuItem});
            this.modeToolStripMenuItem.Name = "modeToolStripMenuItem";
            this.modeToolStripMenuItem.Size = new System.Drawing.Size(50, 20);
            this.modeToolStripMenuItem.Text = "Mode";
            // 
            // normalToolStripMenuItem
            // 
            this.normalToolStripMenuItem.CheckOnClick = true;
            this.normalToolStripMenuItem.Name = "normalToolStripMenuItem";
            this.normalToolStripMenuItem.Size = new System.Drawing.Size(114, 22);
            this.normalToolStripMenuItem.Text = "Normal";
            this.normalToolStripMenuItem.Click += new System.EventHandler(this.Mode_ToolStripMenuItem_Click);
            // 
            // expertToolStripMenuItem
            // 
            this.expertToolStripMenuItem.CheckOnClick = true;
            this.expertToolStripMenuItem.Name = "expertToolStripMenuItem";
            this.expertToolStripMenuItem.Size = new System.Drawing.Size(114, 22);
            this.expertToolStripMenuItem.Text = "Expert";
            this.expertToolStripMenuItem.Click += new System.EventHandler(this.Mode_ToolStripMenuItem_Click);
            // 
            // definePIDSetToolStripMenuItem
            // 
            this.definePIDSetToolStripMenuItem.Name = "definePIDSetToolStripMenuItem";
            this.definePIDSetToolStripMenuItem.Size = new System.Drawing.Size(90, 20);
            this.definePIDSetToolStripMenuItem.Text = "Define PIDSet";
            this.definePIDSetToolStripMenuItem.Visible = false;
            this.definePIDSetToolStripMenuItem.Click += new System.EventHandler(this.definePIDSetToolStripMenuItem_Click);
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.viewLimitsWindowToolStripMenuItem,
            this.aboutToolStripMenuItem1});
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
            this.aboutToolStripMenuItem.Text = "Help";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.MenuHelpClick);
            // 
            // viewLimitsWindowToolStripMenuItem
            // 
            this.viewLimitsWindowToolStripMenuItem.Name = "viewLimitsWindowToolStripMenuItem";
            this.viewLimitsWindowToolStripMenuItem.Size = new System.Drawing.Size(181, 22);
            this.viewLimitsWindowToolStripMenuItem.Text = "View Limits Window";
            this.viewLimitsWindowToolStripMenuItem.Click += new System.EventHandler(this.viewLimitsWindowToolStripMenuItem_Click);
            // 
            // aboutToolStripMenuItem1
            // 
            this.aboutToolStripMenuItem1.Name = "aboutToolStripMenuItem1";
            this.aboutToolStripMenuItem1.Size = new System.Drawing.Size(181, 22);
            this.aboutToolStripMenuItem1.Text = "About";
            this.aboutToolStripMenuItem1.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // errorProvider1
            // 
            this.errorProvider1.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this.errorProvider1.ContainerControl = this;
            // 
            // ScriptEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1184, 762);
            this.Controls.Add(this.l_debug);
            this.Controls.Add(this.splitContainer_gross);
            this.Controls.Add(this.menuStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(1084, 638);
            this.Name = "ScriptEditor";
            this.Text = "SiLA XML Script Editor v";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ScriptEditor_FormClosing);
            this.Shown += new System.EventHandler(this.ScriptEditor_Shown);
            this.Layout += new System.Windows.Forms.LayoutEventHandler(this.LayoutSwitchEvent);
            this.Leave += new System.EventHandler(this.ScriptEditor_Leave);
            this.splitContainer_gross.Panel1.ResumeLayout(false);
            this.splitContainer_gross.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer_gross)).EndInit();
            this.splitContainer_gross.ResumeLayout(false);
            this.splitContainer_klein.Panel1.ResumeLayout(false);
            this.splitContainer_klein.Panel1.PerformLayout();
            this.splitContainer_klein.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer_klein)).EndInit();
            this.splitContainer_klein.ResumeLayout(false);
            this.panel_input.ResumeLayout(false);
            this.panel_input.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.p_PostHeating.ResumeLayout(false);
            this.p_PostHeating.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chart_preMethod)).EndInit();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.SplitContainer splitContainer_gross;
        private System.Windows.Forms.SplitContainer splitContainer_klein;
        public System.Windows.Forms.ComboBox cB_method;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label label7;
        public System.Windows.Forms.ComboBox cB_fluid;
        private System.Windows.Forms.Label label6;
        public System.Windows.Forms.ComboBox cB_plateType;
        private System.Windows.Forms.Panel p_PostHeating;
        public System.Windows.Forms.RadioButton rb_postTemper_on;
        public System.Windows.Forms.RadioButton rb_postTemper_off;
        public System.Windows.Forms.TextBox tB_creator;
        private System.Windows.Forms.Label label4;
        public System.Windows.Forms.Label l_fluid;
        private System.Windows.Forms.Label label3;
        public System.Windows.Forms.DateTimePicker dateTimePicker;
        private System.Windows.Forms.Label l_plate;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem methodToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem newMethodToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteMethodToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem resetMethodToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem renameMethodToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem loadMethodSetToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveMethodSetToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem EditDeleteMethodOnDeviceToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteAllMethodsAtTheDeviceToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addNewToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem modeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem normalToolStripMenuItem;
        public System.Windows.Forms.ToolStripMenuItem expertToolStripMenuItem;
        private System.Windows.Forms.ErrorProvider errorProvider1;
        /// <summary>
        /// The grid is the StepGrid subclass below, which adapts the grid's behavior under Mono;
        /// the designer creates it as that type.
        /// </summary>
        private StepGrid dataGridView;
        private System.Windows.Forms.DataVisualization.Charting.Chart chart;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.Panel panel_input;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label l_totalTime;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label l_debug;
        private System.Windows.Forms.ToolStripMenuItem sendMethodSetToolStripMenuItem;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button5;
        private System.Windows.Forms.ToolStripMenuItem definePIDSetToolStripMenuItem;
        private System.Windows.Forms.Label l_methType;
        public System.Windows.Forms.TextBox tB_startTemp;
        private System.Windows.Forms.Label l_startTemp;
        private System.Windows.Forms.Label l_startTempLID;
        public System.Windows.Forms.TextBox tB_startTempLID;
        private Chart_preMethod chart_preMethod;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Label l_Variant;
        private System.Windows.Forms.Label label1;
        public System.Windows.Forms.TextBox tB_description;
        public System.Windows.Forms.ComboBox cb_ModelType;
        private System.Windows.Forms.Label bkgDateOfCreation;
        private System.Windows.Forms.TextBox edroDateOfCreation;
        private System.Windows.Forms.Label l_PostHeating;
        private System.Windows.Forms.TextBox edroMethType;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem1;
        public System.Windows.Forms.ToolStripMenuItem viewLimitsWindowToolStripMenuItem;
        private PIDSet.fPIDSet PIDSetForm;
        /// <summary>
        /// Created in the constructor. Many validation paths open it so that the limits are visible
        /// beside an error.
        /// </summary>
        private WndLimits LimitsWnd;
        /// <summary>
        /// Static reference to the most recently constructed form, used by the static
        /// EnableDataGridView.
        /// </summary>
        private static ScriptEditor scriptEditor;

    }
#endregion Von Designer generierte Methode nicht ändern.

    /// <summary>
    /// The step table. Mono's grid adds a row to the bound table as soon as the placeholder row is
    /// entered, and while it removes the placeholder that holds the current cell it cancels that row
    /// and adds it again: two steps, the typed value in neither. Here entering the placeholder adds
    /// nothing; the step is added when a cell of it is edited (dataGridView_CellBeginEdit).
    /// </summary>
    class StepGrid : DataGridView
    {
        // Mono scrolls a cell into view counting the widths of the hidden columns too, so after a
        // key move in the go-to or loops column it takes them for out of view and scrolls its hidden
        // horizontal bar (range 0..100 until columns overflow) by one column; the bar gets no range.
        public StepGrid()
        {
            HorizontalScrollBar.Maximum = 0;
        }

        /// <summary>
        /// Left empty so that the base handler, which raises UserAddedRow, does not run; rows are
        /// added in dataGridView_CellBeginEdit instead.
        /// </summary>
        protected override void OnUserAddedRow(DataGridViewRowEventArgs e)
        {
        }

        // Mono's grid lays out without raising Layout, so the column width rule never ran: raised here.
        public new event LayoutEventHandler Layout;
        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            Layout?.Invoke(this, e);
        }

        // Mono's grid deletes the selected row on the Delete key without raising UserDeletingRow:
        // it is raised here first, and a cancel keeps the row.
        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Only the first selected row is asked about. AllowUserToDeleteRows follows the answer
            // and stays that way until the next Delete press sets it again, so a cancel also
            // blocks the base delete.
            if (e.KeyCode == Keys.Delete && SelectedRows.Count > 0 && !SelectedRows[0].IsNewRow)
            {
                DataGridViewRowCancelEventArgs args = new DataGridViewRowCancelEventArgs(SelectedRows[0]);
                OnUserDeletingRow(args);
                AllowUserToDeleteRows = !args.Cancel;
            }
            base.OnKeyDown(e);
        }

        // Mono's grid does not open a cell's context menu on a right click either: it is opened here.
        protected override void OnCellMouseClick(DataGridViewCellMouseEventArgs e)
        {
            base.OnCellMouseClick(e);
            // Right clicks on headers, which have index -1, are ignored. The menu opens at the
            // mouse position in grid coordinates.
            if (e.Button == MouseButtons.Right && e.RowIndex >= 0 && e.ColumnIndex >= 0 && this[e.ColumnIndex, e.RowIndex].ContextMenuStrip != null)
                this[e.ColumnIndex, e.RowIndex].ContextMenuStrip.Show(this, PointToClient(Control.MousePosition));
        }

        // Mono's grid never raises RowValidating and RowValidated either: they are raised when a row
        // is left, RowValidated only when the row passes.
        protected override void OnRowLeave(DataGridViewCellEventArgs e)
        {
            base.OnRowLeave(e);
            DataGridViewCellCancelEventArgs args = new DataGridViewCellCancelEventArgs(e.ColumnIndex, e.RowIndex);
            OnRowValidating(args);
            if (!args.Cancel) OnRowValidated(e);
        }

        // Mono points the binding at the placeholder row, which the binding takes as the last step, and
        // so moves the current cell back to that step; the binding is there now, the second move stays.
        protected override bool SetCurrentCellAddressCore(int columnIndex, int rowIndex, bool setAnchorCellAddress, bool validateCurrentCell, bool throughMouseClick)
        {
            bool moved = base.SetCurrentCellAddressCore(columnIndex, rowIndex, setAnchorCellAddress, validateCurrentCell, throughMouseClick);
            if (moved && rowIndex >= 0 && rowIndex == NewRowIndex && CurrentCellAddress.Y != rowIndex)
                moved = base.SetCurrentCellAddressCore(columnIndex, rowIndex, setAnchorCellAddress, validateCurrentCell, throughMouseClick);
            return moved;
        }

        // Mono hands CellValidating the parsed value, Windows the typed text, which the cell checks
        // read: the event is raised with the text of the cell being edited, and its answer kept.
        protected override void OnCellValidating(DataGridViewCellValidatingEventArgs e)
        {
            // The event-args constructor that takes column, row and formatted value is not public,
            // so it is called through reflection with the current cell's EditedFormattedValue, the
            // text being typed. The handlers' Cancel is then copied back to the original args.
            DataGridViewCellValidatingEventArgs typed = (DataGridViewCellValidatingEventArgs)Activator.CreateInstance(typeof(DataGridViewCellValidatingEventArgs),
                System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic, null, new object[] { e.ColumnIndex, e.RowIndex, CurrentCell.EditedFormattedValue }, null);
            base.OnCellValidating(typed);
            e.Cancel = typed.Cancel;
        }
    }

    /// <summary>
    /// radioButton back colour: the checked Mode item (Normal / Expert) gets a highlighted background
    /// </summary>
    class CheckedItemRenderer : ToolStripProfessionalRenderer
    {
        protected override void OnRenderMenuItemBackground(ToolStripItemRenderEventArgs e)
        {
            // Checked menu items get a GradientActiveCaption fill over their whole size; all other
            // items are drawn by the default renderer.
            if (e.Item is ToolStripMenuItem item && item.Checked)
            {
                using (Brush brush = new SolidBrush(SystemColors.GradientActiveCaption))
                {
                    e.Graphics.FillRectangle(brush, new Rectangle(Point.Empty, e.Item.Size));
                }
            }
            else
            {
                base.OnRenderMenuItemBackground(e);
            }
        }
    }
}//ende namespace
