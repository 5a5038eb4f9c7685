/*
 * Drives the editor's main window through its menus, dialogs, grid and chart, one job per fact,
 * and checks the method set, step table, runtime, preview and XML that result. Most facts start
 * from Steps.Loaded. The assertions show that its set holds the pre-method Pre, with a target of
 * 40 °C, and the method M1, with steps at 95, 55 and 72 °C, the third going back to step 2 three
 * times. Other facts start from a fresh Ui.Editor or from Steps.Sample loaded by hand. The results
 * are read back through the set, the grid's table, private fields and the saved or returned XML.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Xunit;

namespace QuadeTro.Tests
{
    /// <summary>One test a job of the editor, run through the main window as Program.Main starts it.</summary>
    public class JobTests
    {
        /// <summary>
        /// Casts the set's entry M1 to Method; several facts read its steps and PID set after a job
        /// to see what the job changed.
        /// </summary>
        static Method M1(ScriptEditor ed) => (Method)Steps.Set(ed)["M1"];

        [Fact]
        public void MainWindowStartsWithItsMenus()
        {
            var ed = Ui.Editor();
            // Only items whose Available flag is set count, so hidden menus drop out, and the
            // order of the three names is checked as well.
            var menus = Ui.Run(() => Ui.Field<MenuStrip>(ed, "menuStrip1").Items.Cast<ToolStripItem>().Where(i => i.Available).Select(i => i.Text).ToList());
            Assert.Equal(new[] { "Method", "Mode", "Help" }, menus);
            // Both the window and the step grid must be showing right after start.
            Assert.True(Ui.Run(() => ed.Visible && Steps.Grid(ed).Visible));
        }

        [Fact]
        public void NewMethodAddsTheEntryWithPidSetOne()
        {
            var ed = Ui.Editor();
            Steps.NewMethod(ed, Steps.Fill("Warm", preMethod: true, temper: "40", creator: "Ann"));
            // A pre-method keeps the typed temperature as its TargetBlockTemperature, so the 40
            // appears there.
            Assert.Equal(40, ((PreMethod)Steps.Set(ed)["Warm"]).TargetBlockTemperature);
            Steps.NewMethod(ed, Steps.Fill("Denature", creator: "Bob"));
            // The method just added becomes the selected combo entry.
            Assert.Equal("Denature", Ui.Run(() => ed.cB_method.Text));
            Assert.Equal("Bob", ((Method)Steps.Set(ed)["Denature"]).creator);
            var pid = ((Method)Steps.Set(ed)["Denature"]).PidSet.PIDs.Single();
            // A new method gets a PID set of exactly one entry, numbered 1, with PHeating 60,
            // PCooling 80, IHeating 250 and ICooling 100.
            Assert.Equal(new[] { 1, 60, 80, 250, 100 }, new[] { pid.number, pid.PHeating, pid.PCooling, pid.IHeating, pid.ICooling });
            // the new method's table is still empty, so no further method is begun
            Steps.Menu(ed, "newMethodToolStripMenuItem");
            Assert.Contains(Ui.Seen, s => s.StartsWith("Table evaluation error|"));
            // Warm and Denature are the only entries, so the refused third start added nothing.
            Assert.Equal(2, Steps.Set(ed).Count);
        }

        [Fact]
        public void InitialMethodSetupRenamesAndKeepsStepsAndPidSet()
        {
            var ed = Steps.Loaded();
            var before = M1(ed);
            // A marked date lets the check below prove that the rename carries the old date over.
            before.date = new DateTime(2020, 1, 2);
            // The setup dialog renames M1 to M2 and sets the start temperature to 30.
            Ui.OnDialog(f => { Ui.Field<TextBox>(f, "edMethodName").Text = "M2"; Ui.Field<TextBox>(f, "edStartOrTargetTemper").Text = "30"; Ui.Button(f, "OK").PerformClick(); });
            Steps.Menu(ed, "renameMethodToolStripMenuItem");
            var renamed = (Method)Steps.Set(ed)["M2"];
            Assert.Equal("M2", Ui.Run(() => ed.cB_method.Text));
            Assert.Equal(30, renamed.StartBlockTemperature);
            // The very same PID set object moves to the renamed entry, so a change through one
            // shows in the other.
            Assert.Same(before.PidSet, renamed.PidSet);
            Assert.Equal(3, renamed.Steps.Count);
            Assert.Equal(before.date, renamed.date);
            // the main window shows the new data right after OK
            Assert.Equal("30", Ui.Run(() => ed.tB_startTemp.Text));

            // a pre-method keeps its lid temperature; a well type is picked only where none is shown
            var pre = (PreMethod)Steps.Set(ed)["Pre"];
            pre.TargetLidTemp = 107;
            Ui.Run(() => ed.cB_method.SelectedIndex = 0);
            // A combo box never reports -2, so this value tells a dialog that never ran apart from
            // one that showed no selection (-1).
            int shownWellType = -2;
            Ui.OnDialog(f =>
            {
                var wellType = Ui.Field<ComboBox>(f, "cmbWellType");
                shownWellType = wellType.SelectedIndex;
                // Picking index 0 only when nothing is shown keeps the rename valid either way,
                // while shownWellType records what the dialog offered.
                if (shownWellType < 0) wellType.SelectedIndex = 0;
                Ui.Field<TextBox>(f, "edMethodName").Text = "Pre2";
                Ui.Button(f, "OK").PerformClick();
            });
            Steps.Menu(ed, "renameMethodToolStripMenuItem");
            var renamedPre = (PreMethod)Steps.Set(ed)["Pre2"];
            Assert.Equal(0, shownWellType);
            // The lid temperature of 107, set just before, survives the rename.
            Assert.Equal(pre.TargetLidTemp, renamedPre.TargetLidTemp);
            Assert.Equal(pre.date, renamedPre.date);
            // A pre-method is shown without the step grid.
            Assert.False(Ui.Run(() => Steps.Grid(ed).Visible));
        }

        [Fact]
        public void DeleteMethodAsksAndReloadsTheRest()
        {
            var ed = Steps.Loaded();
            Ui.Click("Yes");
            Steps.Menu(ed, "deleteMethodToolStripMenuItem");
            // After the confirmed delete, M1 is gone from the set and the combo keeps only Pre.
            Assert.False(Steps.Set(ed).ContainsKey("M1"));
            Assert.Equal(new[] { "Pre" }, Ui.Run(() => ed.cB_method.Items.Cast<string>().ToArray()));

            // the only entry left: its name leaves the combo and the menus that need one go off
            var only = Steps.Sample();
            // Without its pre-methods the sample holds M1 alone, so deleting it leaves the set
            // empty.
            only.PreMethods.Clear();
            Ui.Run(() => ed.Load_MethodSet(only, false));
            Ui.Click("Yes");
            Steps.Menu(ed, "deleteMethodToolStripMenuItem");
            Assert.Empty(Steps.Set(ed));
            Assert.Empty(Ui.Run(() => ed.cB_method.Items.Cast<string>().ToArray()));
            // With no entry left, neither delete nor rename can be chosen.
            Assert.False(Ui.Run(() => Ui.Field<ToolStripMenuItem>(ed, "deleteMethodToolStripMenuItem").Enabled || Ui.Field<ToolStripMenuItem>(ed, "renameMethodToolStripMenuItem").Enabled));
        }

        [Fact]
        public void ResetMethodClearsTableRuntimeAndChart()
        {
            var ed = Steps.Loaded();
            // The loaded steps give a positive runtime, so the zero after the reset shows a real
            // change.
            Assert.True(Ui.Field<double>(ed, "totalseconds") > 0);
            Steps.Menu(ed, "resetMethodToolStripMenuItem");
            Assert.Equal(0, Steps.Table(ed).Rows.Count);
            Assert.Equal(0, Ui.Field<double>(ed, "totalseconds"));
            Assert.Empty(Ui.Run(() => Ui.Field<Chart>(ed, "chart").Series));
        }

        [Fact]
        public void SaveThenLoadMethodSetGivesBackTheSet()
        {
            // A new GUID in the name keeps separate runs from reading each other's files.
            var path = Path.Combine(Path.GetTempPath(), "methodset-" + Guid.NewGuid() + ".xml");
            var ed = Steps.Loaded();
            Ui.OnDialog(Steps.File(path));
            Steps.Menu(ed, "saveMethodSetToolStripMenuItem");
            // The saved file carries the PID set data as a PIDSet element.
            Assert.Contains("<PIDSet>", File.ReadAllText(path));

            // A second editor loads the file, so none of the checked values can come from the
            // first editor.
            var other = Ui.Editor();
            Ui.OnDialog(Steps.File(path));
            Steps.Menu(other, "loadMethodSetToolStripMenuItem");
            // Pre-methods come before methods in the combo.
            Assert.Equal(new[] { "Pre", "M1" }, Ui.Run(() => other.cB_method.Items.Cast<string>().ToArray()));
            var loaded = M1(other);
            Assert.Equal(new[] { 95.0, 55, 72 }, loaded.Steps.Select(s => s.BlockTemperature));
            // The loop of step 3, back to step 2 three times, survives the round trip, and so does
            // the PID set's IHeating of 250.
            Assert.Equal(2, loaded.Steps[2].GotoNumber);
            Assert.Equal(3, loaded.Steps[2].LoopNumber);
            Assert.Equal(250, loaded.PidSet.PIDs.Single().IHeating);
            Assert.Equal(40, ((PreMethod)Steps.Set(other)["Pre"]).TargetBlockTemperature);
            File.Delete(path);
        }

        [Fact]
        public void DeleteAllMethodsAtTheDeviceIsConfirmedAndSaved()
        {
            var ed = Steps.Loaded();
            Ui.Click("OK");
            Steps.Menu(ed, "deleteAllMethodsAtTheDeviceToolStripMenuItem");
            // After the confirmed delete-all, the EditDeleteMethodOnDeviceToolStripMenuItem item
            // is switched off.
            Assert.False(Ui.Run(() => Ui.Field<ToolStripMenuItem>(ed, "EditDeleteMethodOnDeviceToolStripMenuItem").Enabled));
            Ui.Click("Yes");
            // The flag goes out with the set. Inside the parameter set the method set is escaped
            // text, so the tag reads &lt;DeleteAllMethods&gt;.
            Assert.Contains("&lt;DeleteAllMethods&gt;true", Ui.Run(() => ed.GetXMLString()));
        }

        [Fact]
        public void ExitAsksBeforeLeavingUnsavedWork()
        {
            var ed = Steps.Loaded();
            // bgHasToSave marks unsaved work; with it set, Exit asks before closing.
            Ui.Run(() => ed.bgHasToSave = true);
            Ui.Click("No");
            Steps.Menu(ed, "exitToolStripMenuItem");
            // Answering No keeps the editor open.
            Assert.True(Ui.Run(() => ed.Visible));
            Ui.Click("Yes");
            Steps.Menu(ed, "exitToolStripMenuItem");
            // With Yes the window either closes or hides; both count as leaving.
            Assert.True(Ui.Run(() => ed.IsDisposed || !ed.Visible));
        }

        [Fact]
        public void MethodComboShowsThePreMethodWithItsFixedEstimate()
        {
            var ed = Steps.Loaded();
            Ui.Run(() => ed.cB_method.SelectedIndex = 0);
            // A pre-method shows a fixed runtime of ten minutes, in the same dd.hh:mm:ss form as a
            // method's runtime.
            Assert.Equal("00.00:10:00", Ui.Run(() => Ui.Field<Label>(ed, "l_totalTime").Text));
            Assert.True(Ui.Run(() => Ui.Field<Chart_preMethod>(ed, "chart_preMethod").Visible && !Steps.Grid(ed).Visible));
            // The start temperature box shows the pre-method's target of 40.
            Assert.Equal("40", Ui.Run(() => ed.tB_startTemp.Text));
            // the pre-method's own description (none), not the method's shown before
            Assert.Equal("", Ui.Run(() => ed.tB_description.Text));
        }

        [Fact]
        public void SwitchingAwayFromAnIncompleteTableIsRefused()
        {
            var ed = Steps.Loaded();
            // Row 1, column 3 is the plateau time of step 2; emptying it makes the table
            // incomplete.
            Ui.Run(() => Steps.Table(ed).Rows[1][3] = DBNull.Value);
            Ui.Run(() => ed.cB_method.SelectedIndex = 0);
            // The switch is refused and M1 stays selected.
            Assert.Equal("M1", Ui.Run(() => ed.cB_method.Text));
            // With the time restored, the same switch goes through.
            Ui.Run(() => Steps.Table(ed).Rows[1][3] = 30.0);
            Ui.Run(() => ed.cB_method.SelectedIndex = 0);
            Assert.Equal("Pre", Ui.Run(() => ed.cB_method.Text));
        }

        [Fact]
        public void DeleteKeyAsksBeforeRemovingAStep()
        {
            var ed = Steps.Loaded();
            // Puts the current cell in step 2, selects that row alone and sends the Delete key to
            // the grid's own key handler.
            void DeleteKey() => Ui.Run(() =>
            {
                var grid = Steps.Grid(ed);
                grid.CurrentCell = grid[1, 1];
                grid.ClearSelection();
                grid.Rows[1].Selected = true;
                Ui.Call(grid, "OnKeyDown", new KeyEventArgs(Keys.Delete));
            });
            Ui.Click("No");
            DeleteKey();
            // Declining leaves all three steps.
            Assert.Equal(3, Steps.Table(ed).Rows.Count);
            Ui.Click("Yes");
            DeleteKey();
            // After Yes the remaining steps are renumbered 1 and 2, and the former step 3 at 72 °C
            // moves up to row 1.
            Assert.Equal(new object[] { 1, 2 }, Steps.Table(ed).Rows.Cast<System.Data.DataRow>().Select(r => r[0]));
            Assert.Equal(72.0, Steps.Table(ed).Rows[1][2]);
            // The question about step 2 came up once per press, two times in all.
            Assert.Equal(2, Ui.Seen.Count(s => s.EndsWith("Delete Step 2 ?")));
        }

        [Fact]
        public void StepsTypedIntoTheNewRowAreNumberedKeptAndPreviewed()
        {
            var ed = Steps.Loaded();
            Steps.NewMethod(ed, Steps.Fill("Typed"));
            // Each row gives the slope, temperature and plateau time as typed text for columns 1
            // to 3.
            var typed = new[] { new[] { "2", "95", "30" }, new[] { "2", "55", "30" }, new[] { "1", "72", "20" } };
            for (int row = 0; row < typed.Length; row++)
                for (int col = 1; col <= 3; col++)
                    Steps.Type(ed, row, col, typed[row][col - 1]);
            // Switching to M1 and back to Typed, at index 2 after Pre and M1, makes the set hold
            // the typed steps, as the checks below show.
            Ui.Run(() => ed.cB_method.SelectedIndex = 1);
            Ui.Run(() => ed.cB_method.SelectedIndex = 2);
            var table = Steps.Table(ed);
            Assert.Equal(new object[] { 1, 2, 3 }, table.Rows.Cast<System.Data.DataRow>().Select(r => r[0]));
            // The stored numbers print as the typed text again; for example, 95.0 prints as 95.
            Assert.Equal(typed.Select(t => string.Join("|", t)), table.Rows.Cast<System.Data.DataRow>().Select(r => string.Join("|", r[1], r[2], r[3])));
            Assert.Equal(new[] { 95.0, 55, 72 }, ((Method)Steps.Set(ed)["Typed"]).Steps.Select(s => s.BlockTemperature));
            // M1, selected in between, still has its own three steps.
            Assert.Equal(3, M1(ed).Steps.Count);
            // Step 2 cools from 95 to 55 °C, and its overshoot must match the fluid model called
            // with these values. The last argument, 40, equals the size of that ramp, as the last
            // argument does in the other calls of this model in these facts.
            Assert.Equal(Ui.Run(() => ed.GetOvershootByFluidSelectionEtc(95, 55, 2, 30, 50, 40)).Temper, table.Rows[1][5]);
            // GetSeries gets a copy because it can drop a trailing empty row from the table it is
            // given, which would alter the shown table; the runtime is counted from 25 °C.
            Assert.Equal(StepsCalc.GetSeries(out int steps, out MethSeries serie, table.Copy(), 25), Ui.Field<double>(ed, "totalseconds"), 6);
            // a fourth step, begun with the current cell in step 1
            Ui.Run(() => Steps.Grid(ed).CurrentCell = Steps.Grid(ed)[1, 0]);
            Steps.Type(ed, 3, 1, "3");
            // The new row becomes step 4 and keeps its slope of 3, although the current cell was
            // in step 1.
            Assert.Equal(new object[] { 1, 2, 3, 4 }, table.Rows.Cast<System.Data.DataRow>().Select(r => r[0]));
            Assert.Equal(3.0, table.Rows[3][1]);
        }

        [Fact]
        public void InsertedAndDeletedStepsAreRenumbered()
        {
            var ed = Steps.Loaded();
            Ui.Run(() =>
            {
                var grid = Steps.Grid(ed);
                var cell = grid.GetCellDisplayRectangle(1, 1, false);
                // HitTestPoint is set by reflection to the same point the right click reports, two
                // pixels inside the slope cell of step 2.
                ed.GetType().GetField("HitTestPoint", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(ed, new System.Drawing.Point(cell.X + 2, cell.Y + 2));
                var rightClick = new DataGridViewCellMouseEventArgs(1, 1, 2, 2, new MouseEventArgs(MouseButtons.Right, 1, cell.X + 2, cell.Y + 2, 0));
                Ui.Call(grid, "OnCellMouseClick", rightClick);
                Assert.True(grid[1, 1].ContextMenuStrip.Visible);
                // The first item of the cell's context menu inserts an empty step before step 2.
                grid[1, 1].ContextMenuStrip.Items[0].PerformClick();
            });
            Assert.Equal(new object[] { 1, 2, 3, 4 }, Steps.Table(ed).Rows.Cast<System.Data.DataRow>().Select(r => r[0]));
            // The inserted row has no slope yet.
            Assert.Equal(DBNull.Value, Steps.Table(ed).Rows[1][1]);
            Ui.Click("Yes");
            // The second item, confirmed with Yes, deletes the empty row, and the old step 2 at 55
            // °C is back in row 1.
            Ui.Run(() => Steps.Grid(ed)[1, 1].ContextMenuStrip.Items[1].PerformClick());
            Assert.Equal(new object[] { 1, 2, 3 }, Steps.Table(ed).Rows.Cast<System.Data.DataRow>().Select(r => r[0]));
            Assert.Equal(55.0, Steps.Table(ed).Rows[1][2]);
        }

        [Fact]
        public void ValidatedRowsGetOvershootsFromTheFluidModel()
        {
            var ed = Steps.Loaded();
            // In normal mode the LID column is hidden.
            Assert.False(Ui.Run(() => Steps.Grid(ed).Columns["LID"].Visible));
            // Leaving a cell validates its row and fills in the row's overshoot.
            Steps.Leave(ed, 0, 1);
            Steps.Leave(ed, 1, 2);
            var table = Steps.Table(ed);
            // Step 1 ramps from the 25 °C start up to 95 °C; the last argument, 70, equals that
            // ramp.
            var heat = Ui.Run(() => ed.GetOvershootByFluidSelectionEtc(25, 95, 2, 30, 50, 70));
            // step 2 is the target of step 3's loop, so its ramp starts at 72 °C
            var cool = Ui.Run(() => ed.GetOvershootByFluidSelectionEtc(72, 55, 2, 30, 50, 17));
            Assert.Equal(heat.Temper, table.Rows[0][5]);
            Assert.Equal(cool.Temper, table.Rows[1][5]);
            // Heating and cooling give different values, so each row was computed for its own
            // direction.
            Assert.NotEqual(heat.Temper, cool.Temper);
            Ui.Run(() => ed.SetUserMode(true));
            // Expert mode shows the overshoot column.
            Assert.True(Ui.Run(() => Steps.Grid(ed).Columns["overshoot temp\nin °C"].Visible));
        }

        [Fact]
        public void PreviewReplaysTheLoopAndShowsThePostHeatingLine()
        {
            var ed = Steps.Loaded();
            var chart = Ui.Field<Chart>(ed, "chart");
            var series = Ui.Run(() => chart.Series.ToList());
            // The method line comes first, then the post-heating line.
            Assert.IsType<MethSeries>(series[0]);
            Assert.IsType<PostSeries>(series[1]);
            // start point, two points for each of the 3 steps and for each of the 3 replays of steps 2 and 3
            Assert.Equal(1 + 2 * 3 + 2 * 2 * 3, series[0].Points.Count);
            var total = Ui.Field<double>(ed, "totalseconds");
            Assert.Equal(series[0].Points.Last().XValue, total);
            // The post-heating line runs on to 110% of the runtime.
            Assert.Equal(total * 1.1, series[1].Points.Last().XValue, 6);
            // The runtime label shows the same seconds as days.hours:minutes:seconds.
            Assert.Equal(TimeSpan.FromSeconds(total).ToString(@"dd\.hh\:mm\:ss"), Ui.Run(() => Ui.Field<Label>(ed, "l_totalTime").Text));

            // a method of a single step is previewed when it is selected
            var single = Steps.Sample();
            // Only step 1 is left.
            single.Methods[0].Steps.RemoveRange(1, 2);
            // DoEvents processes the window messages the selection left behind before the preview
            // is compared.
            Ui.Run(() => { ed.Load_MethodSet(single, false); ed.cB_method.SelectedIndex = 1; Application.DoEvents(); });
            // (the step in edit holds its overshoot as a proposed value, which a copy of the table leaves out)
            var (expected, points) = Ui.Run(() => (StepsCalc.GetSeries(out int steps, out MethSeries serie, Steps.Table(ed), 25), serie.Points.Count));
            // With a single step there is no loop, so the series has 1 + 2 = 3 points.
            Assert.Equal(expected, Ui.Field<double>(ed, "totalseconds"), 6);
            Assert.Equal(points, Ui.Run(() => chart.Series[0].Points.Count));
        }

        [Fact]
        public void PreviewRefusesRunsOverTwelveHours()
        {
            var ed = Steps.Loaded();
            // Step 2 gets a plateau of 99999.9 s, and step 3, which goes back to step 2, gets 100
            // loops. Steps 2 and 3 then run 101 times, about 10.1 million seconds, far beyond 12
            // hours (43200 s).
            Ui.Run(() => Steps.Table(ed).Rows[1][3] = 99999.9);
            Ui.Run(() => Steps.Table(ed).Rows[2][9] = 100);
            // Leaving a cell of step 2 checks the runtime and raises the message.
            Steps.Leave(ed, 1, 0);
            Assert.Contains(Ui.Seen, s => s.Contains("runtime of more than 12 hours is not allowed"));
        }

        [Fact]
        public void ExpertModeWithAWrongPasswordFallsBackToNormal()
        {
            var ed = Steps.Loaded();
            // The password box gets a wrong text, and OK is pressed.
            Ui.OnDialog(f => { Ui.All<TextBox>(f).Single().Text = "not the password"; Ui.Button(f, "OK").PerformClick(); });
            Steps.Menu(ed, "expertToolStripMenuItem");
            // The mode falls back: Normal is checked and Expert is not.
            Assert.True(Ui.Run(() => Ui.Field<ToolStripMenuItem>(ed, "normalToolStripMenuItem").Checked && !ed.expertToolStripMenuItem.Checked));
            // Normal mode hides the PID column and the PID set menu item.
            Assert.False(Ui.Run(() => Steps.Grid(ed).Columns["pid"].Visible || Ui.Field<ToolStripMenuItem>(ed, "definePIDSetToolStripMenuItem").Visible));
        }

        [Fact]
        public void DefinePidSetEditsTheSelectedMethodsSet()
        {
            var ed = Steps.Loaded();
            // The PID set menu item needs expert mode.
            Ui.Run(() => ed.SetUserMode(true));
            Ui.OnDialog(f =>
            {
                // A second PID set is added and its PHeating is set to 12 before closing.
                Ui.Button(f, "Add PID    Parameter Set").PerformClick();
                Ui.Field<TextBox>(f, "tB_PHeating").Text = "12";
                Ui.Button(f, "Close").PerformClick();
            });
            Steps.Menu(ed, "definePIDSetToolStripMenuItem");
            // The new set is numbered 2, after the sample's set 1.
            Assert.Equal(new[] { 1, 2 }, M1(ed).PidSet.PIDs.Select(p => p.number));
            Assert.Equal(12, M1(ed).PidSet.PIDs[1].PHeating);
            // With the pre-method Pre selected, the menu refuses to define a PID set.
            Ui.Run(() => ed.cB_method.SelectedIndex = 0);
            Steps.Menu(ed, "definePIDSetToolStripMenuItem");
            Assert.Contains(Ui.Seen, s => s.EndsWith("PIDSet can only be defined per SELECTED Method!"));
        }

        [Fact]
        public void LimitsWindowFollowsTheMenuAndTheVariant()
        {
            // With variant 3840000 the window shows 5.0 K/s, the heating maximum that WndLimits
            // writes for Variant.v384.
            var ed = Steps.Loaded(variant: 3840000);
            var limits = Ui.Field<Form>(ed, "LimitsWnd");
            Steps.Menu(ed, "viewLimitsWindowToolStripMenuItem");
            Assert.True(Ui.Run(() => limits.Visible));
            Assert.Contains("5.0 K/s", Ui.Run(() => Ui.All<Label>(limits).Single().Text));
            Steps.Menu(ed, "aboutToolStripMenuItem");
            // Opening About leaves the Limits menu item checked while the window shows.
            Assert.True(Ui.Run(() => ed.viewLimitsWindowToolStripMenuItem.Checked));
            // Form.Close reports CloseReason.UserClosing, which WndLimits turns into Hide, so the
            // same form can be shown again.
            Ui.Run(() => limits.Close());
            Assert.False(Ui.Run(() => limits.Visible || limits.IsDisposed));
            // The menu item toggles the window: one click shows it, the next hides it.
            Steps.Menu(ed, "viewLimitsWindowToolStripMenuItem");
            Assert.True(Ui.Run(() => limits.Visible));
            Steps.Menu(ed, "viewLimitsWindowToolStripMenuItem");
            Assert.False(Ui.Run(() => limits.Visible));
            Ui.Run(() => ed.Load_MethodSet(Steps.Sample(), false));
            Ui.Run(() => ed.cB_method.SelectedIndex = 1);
            // Selecting M1 of the reloaded sample switches the text to 4.4 K/s, the Variant.v96
            // value; the static SetText writes into the one window.
            Assert.Contains("4.4 K/s", Ui.Run(() => Ui.All<Label>(limits).Single().Text));
        }

        [Fact]
        public void AboutShowsTheAssemblyVersion()
        {
            var ed = Ui.Editor();
            string text = null;
            // The About dialog's labels are joined, and the dialog is closed at once.
            Ui.OnDialog(f => { text = string.Join("|", Ui.All<Label>(f).Select(l => l.Text)); f.Close(); });
            Ui.Run(() => Ui.Field<ToolStripMenuItem>(ed, "aboutToolStripMenuItem1").PerformClick());
            // The dialog has exactly one label, holding the text and the assembly version.
            Assert.Equal("Script Editor Version " + typeof(ScriptEditor).Assembly.GetName().Version, text);
        }

        [Fact]
        public void XmlStringRoundTrips()
        {
            var ed = Steps.Loaded();
            // A name in the private delete list must come out in the XML as a MethodName.
            Ui.Run(() => Ui.Field<List<string>>(ed, "deleteList").Add("Old method"));
            var xml = Ui.Run(() => ed.GetXMLString());
            // The method set travels as escaped text inside a String parameter named MethodsXML.
            Assert.StartsWith("<ParameterSet><Parameter parameterType=\"String\" name=\"MethodsXML\"><String>&lt;MethodSet&gt;", xml);
            var other = Ui.Editor();
            Ui.Run(() => other.SetXMLString(xml));
            Assert.Contains("&lt;MethodName&gt;Old method&lt;/MethodName&gt;", xml);
            // Read into a second editor and written again, the string comes back unchanged.
            Assert.Equal(xml, Ui.Run(() => other.GetXMLString()));
            // text that is no parameter set is refused with a message and the set stays
            Ui.Run(() => other.SetXMLString("no parameter set"));
            Assert.Contains(Ui.Seen, s => s.EndsWith("|Incorrect XML file"));
            // The refused text left the set as it was.
            Assert.Equal(xml, Ui.Run(() => other.GetXMLString()));
        }

        [Fact]
        public void SetUserModeSwitchesWithoutPassword()
        {
            var ed = Steps.Loaded();
            Ui.Run(() => ed.SetUserMode(true));
            // Expert mode shows the LID column and the LID start temperature box.
            Assert.True(Ui.Run(() => Steps.Grid(ed).Columns["LID"].Visible && ed.tB_startTempLID.Visible));
            Ui.Run(() => ed.SetUserMode(false));
            Assert.False(Ui.Run(() => Steps.Grid(ed).Columns["LID"].Visible || ed.tB_startTempLID.Visible));
            // SetUserMode switches directly, without asking for a password or showing any message.
            Assert.Empty(Ui.Seen);
        }

        [Fact]
        public void PublicMethodSetCallsLoadAndShowTheEntries()
        {
            var ed = Ui.Editor();
            Ui.Run(() => ed.Load_MethodSet(Steps.Sample(), false));
            // GetMethodSet returns the loaded set: one pre-method, Pre, and one method of three
            // steps.
            var set = Ui.Run(() => ed.GetMethodSet());
            Assert.Equal("Pre", set.PreMethods.Single().MethodName);
            Assert.Equal(3, set.Methods.Single().Steps.Count);
            // SetMethodElements fills the main window's controls from a method; here these are the
            // description "three steps", model type 0 and post-heating on.
            Ui.Run(() => ed.SetMethodElements(set.Methods[0]));
            Assert.Equal("three steps", Ui.Run(() => ed.tB_description.Text));
            Assert.Equal(0, Ui.Run(() => ed.cb_ModelType.SelectedIndex));
            Assert.True(Ui.Run(() => ed.rb_postTemper_on.Checked));
        }

        [Fact]
        public void PidSetDialogReturnsTheEditedSet()
        {
            var set = Steps.Sample().Methods[0].PidSet;
            var dialog = Ui.Run(() => new PIDSet.fPIDSet());
            Ui.OnDialog(f => { Ui.Field<TextBox>(f, "tB_ILid").Text = "33"; f.Close(); });
            // ShowDialog takes the set by ref and returns through it the same object that
            // GetPIDSet gives, holding the ILid of 33 typed into the dialog.
            Ui.Run(() => dialog.ShowDialog(ref set, "M1"));
            Assert.Same(set, dialog.GetPIDSet());
            Assert.Equal(33, set.PIDs[0].ILid);
            // GetPIDSetString gives the set as escaped XML, starting with PID 1 and its PHeating
            // of 60.
            Assert.StartsWith("&lt;PIDSet&gt;&lt;PID number=&quot;1&quot;&gt;&lt;PHeating&gt;60", Ui.Run(() => dialog.GetPIDSetString()));
        }
    }
}
