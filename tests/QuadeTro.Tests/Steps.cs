using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace QuadeTro.Tests
{
    /// <summary>
    /// Drives the editor as a user does: the setup dialog through Method > New Method, and the
    /// step table by typing into its cells.
    /// </summary>
    static class Steps
    {
        public static DataGridView Grid(ScriptEditor ed) => Ui.Field<DataGridView>(ed, "dataGridView");
        public static Dictionary<string, object> Set(ScriptEditor ed) => Ui.Field<Dictionary<string, object>>(ed, "dMethodSet");
        public static DataTable Table(ScriptEditor ed) => Ui.Field<List<DataTable>>(ed, "Source_DataTable")[Ui.Field<int>(ed, "activDataTable")];

        public static void Menu(ScriptEditor ed, string item) => Ui.Run(() => Ui.Field<ToolStripMenuItem>(ed, item).PerformClick());

        /// <summary>fills the open setup dialog and presses OK</summary>
        public static Action<Form> Fill(string name, bool preMethod = false, int wellType = 0, int fluid = 1, string temper = "25", string creator = null) => f =>
        {
            if (!(f is MethodMetadata)) { f.Close(); return; }
            if (Ui.Field<RadioButton>(f, "rbMethod").Enabled)
                Ui.Field<RadioButton>(f, preMethod ? "rbPreMethod" : "rbMethod").Checked = true;
            Ui.Field<TextBox>(f, "edMethodName").Text = name;
            if (creator != null) Ui.Field<TextBox>(f, "edNameOfCreator").Text = creator;
            if (wellType >= 0) Ui.Field<ComboBox>(f, "cmbWellType").SelectedIndex = wellType;
            if (!preMethod)
            {
                Ui.Field<ComboBox>(f, "cmbPlateType").SelectedIndex = 0;
                Ui.Field<ComboBox>(f, "cmbFluidQuantity").SelectedIndex = fluid;
                Ui.Field<RadioButton>(f, "rbPostHeatingOn").Checked = true;
            }
            Ui.Field<TextBox>(f, "edStartOrTargetTemper").Text = temper;
            Ui.Button(f, "OK").PerformClick();
        };

        /// <summary>Method > New Method with the dialog filled as given</summary>
        public static void NewMethod(ScriptEditor ed, Action<Form> fill)
        {
            Ui.OnDialog(fill);
            Menu(ed, "newMethodToolStripMenuItem");
        }

        /// <summary>double-clicks the cell, types the text into its edit box and presses Return, through
        /// the grid's own mouse and key handling</summary>
        public static void Type(ScriptEditor ed, int row, int col, string text) => Ui.Run(() =>
        {
            var grid = Grid(ed);
            var cell = grid.GetCellDisplayRectangle(col, row, false);
            foreach (var clicks in new[] { 1, 2 })
                Ui.Call(grid, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, clicks, cell.X + 5, cell.Y + 5, 0));
            var box = (Control)grid.EditingControl;
            foreach (char c in text)
                Ui.Call(box, "WndProc", Message.Create(box.Handle, 0x0102 /* WM_CHAR */, (IntPtr)c, IntPtr.Zero));
            Ui.Call(grid, "ProcessDialogKey", Keys.Return);
            Application.DoEvents();
        });

        public static Step Step(int number, double slope, double temper, double time, int gotoStep = 0, int loops = 0) =>
            new Step { Number = number, Slope = slope, BlockTemperature = temper, PlateauTime = time, OverShootSlope1 = 0.1, OverShootSlope2 = 0.1, GotoNumber = gotoStep, LoopNumber = loops, PIDSet = 1, LidTemp = 110 };

        /// <summary>a set of a pre-method and a method of three steps (heat to 95, cool to 55, 72 looping back to step 2 three times)</summary>
        public static MethodSet Sample(int variant = 960000, int fluid = 1)
        {
            var set = new MethodSet();
            set.PreMethods.Add(new PreMethod("Pre") { creator = "lab", TargetBlockTemperature = 40, TargetLidTemp = 110, date = DateTime.Today });
            var method = new Method("M1") { creator = "lab", description = "three steps", Variant = variant, FluidQuantity = fluid, PostHeating = true, StartBlockTemperature = 25, StartLidTemperature = 110, date = DateTime.Today };
            method.Steps.Add(Step(1, 2, 95, 30));
            method.Steps.Add(Step(2, 2, 55, 30));
            method.Steps.Add(Step(3, 2, 72, 30, 2, 3));
            method.PidSet.PIDs.Add(new PIDSet.PID { number = 1, PHeating = 60, PCooling = 80, IHeating = 250, ICooling = 100, DHeating = 10, DCooling = 10, PLid = 100, ILid = 70 });
            set.Methods.Add(method);
            return set;
        }

        /// <summary>an editor with the sample set loaded and the method M1 selected</summary>
        public static ScriptEditor Loaded(int variant = 960000, int fluid = 1)
        {
            var ed = Ui.Editor();
            Ui.Run(() => { ed.Load_MethodSet(Sample(variant, fluid), false); ed.cB_method.SelectedIndex = 1; Application.DoEvents(); });
            return ed;
        }

        /// <summary>selects a cell of another row, so the current row is left and validated</summary>
        public static void Leave(ScriptEditor ed, int row, int toRow) => Ui.Run(() =>
        {
            var grid = Grid(ed);
            grid.CurrentCell = grid[1, row];
            grid.CurrentCell = grid[1, toRow];
            Application.DoEvents();
        });

        /// <summary>the file dialog gets the path and its Open/Save button, in the home folder ("Personal"):
        /// Mono's dialog refuses both buttons, with a message box, while it stands in a folder that is gone</summary>
        public static Action<Form> File(string path) => f =>
        {
            Ui.Call(Ui.All<Control>(f).First(c => c.Text == "Personal"), "OnClick", EventArgs.Empty);
            Ui.All<ComboBox>(f).First(c => c.GetType() == typeof(ComboBox) && !c.Text.Contains("*.")).Text = path;
            Ui.All<Button>(f).First(b => b.Text.Replace("&", "") == "Open" || b.Text.Replace("&", "") == "Save").PerformClick();
        };
    }
}
