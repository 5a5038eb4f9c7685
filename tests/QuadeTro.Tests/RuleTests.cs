/*
 * Checks the rules under the editor's jobs. These are StepsCalc's runtime and series with loop
 * replays, zero slopes and runaway limits; the overshoot decision and the fluid model with its
 * heat-up cap; and row validation and the schema check of SetXMLString. They also cover the key
 * and input filters of the step grid and of the setup, delete-list and PID dialogs. Table builds
 * rows in the editor's own step-table layout so StepsCalc can be called directly, and Evaluate
 * fills in a MethodMetadata dialog by reflection so its OK check can run without the dialog being
 * shown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace QuadeTro.Tests
{
    /// <summary>The rules the jobs rest on: runtime and series, overshoot model, schema, dialogs' limits.</summary>
    public class RuleTests
    {
        /// <summary>a step table of the editor's own layout with the given rows (slope, temperature, time, go to, loops)</summary>
        static DataTable Table(params double[][] rows)
        {
            var ed = Ui.Editor();
            // DataTable.Clone copies the columns of the editor's first table but none of its rows.
            var table = Ui.Field<List<DataTable>>(ed, "Source_DataTable")[0].Clone();
            int n = 1;
            // Each row gets the next step number, its five given values and fixed values for the
            // other columns; go to and loops are cast to int.
            foreach (var r in rows)
                table.Rows.Add(n++, r[0], r[1], r[2], 0.1, 0.0, 0.0, 0.1, (int)r[3], (int)r[4], 1, 110);
            return table;
        }

        [Fact]
        public void StepsCalcReplaysGotoLoops()
        {
            // Step 3 goes to step 1 twice; plain is the same table without the loop.
            var table = Table(new[] { 1.0, 50, 10, 0, 0 }, new[] { 2.0, 60, 10, 0, 0 }, new[] { 2.0, 70, 10, 1, 2 });
            var plain = StepsCalc.TimeCalc(out int plainSteps, Table(new[] { 1.0, 50, 10, 0, 0 }, new[] { 2.0, 60, 10, 0, 0 }, new[] { 2.0, 70, 10, 0, 0 }));
            var looped = StepsCalc.TimeCalc(out int steps, table);
            Assert.Equal(3, plainSteps);
            // step 3 goes to step 1 twice: two more passes of steps 1 to 3, the first ramp from 70 down to 50 °C
            Assert.Equal(3 + 2 * 3, steps);
            // Plain, from 0 °C: 50 + 10 + 5 + 10 + 5 + 10 = 90 s. Each replay ramps 70 to 50 °C at
            // 1 K/s (20 s) and then adds 10 + 5 + 10 + 5 + 10, 60 s in all, so looped = 90 + 120 =
            // 210 s.
            Assert.Equal(plain + 2 * (20 + 10 + 5 + 10 + 5 + 10), looped, 6);
            // the series starts at 25 °C instead of 0 °C
            var series = StepsCalc.GetSeries(out int seriesSteps, out MethSeries serie, table, 25);
            // Starting at 25 °C cuts the first ramp from 50 s to 25 s: 210 − 25 = 185 s.
            Assert.Equal(looped - 25, series, 6);
            // One start point plus two points per step run gives 1 + 2 × 9 = 19.
            Assert.Equal(1 + 2 * steps, serie.Points.Count);
        }

        [Fact]
        public void StepsCalcSkipsZeroSlopeAlsoInLoopsAndGetSeriesDropsATrailingEmptyRow()
        {
            var table = Table(new[] { 0.0, 50, 10, 0, 0 });
            // A second row with a slope but no temperature or time.
            table.Rows.Add(2, 2.0, DBNull.Value, DBNull.Value, 0.1, 0.0, 0.0, 0.1, 0, 0, 1, 110);
            var seconds = StepsCalc.GetSeries(out int steps, out MethSeries serie, table, 25);
            // Slope 0 gives the ramp from 25 to 50 °C no time, so only the 10 s plateau counts, in
            // one step.
            Assert.Equal(10, seconds);
            Assert.Equal(1, steps);
            // GetSeries removed the empty row from the table it was given.
            Assert.Equal(1, table.Rows.Count);

            // step 2 has slope 0 and goes back to step 1 twice: its plateaus add, its ramps add nothing
            var looped = Table(new[] { 2.0, 50, 10, 0, 0 }, new[] { 0.0, 60, 10, 1, 2 });
            // The first pass takes 12.5 + 10 + 10 s, then the replays take 2 × (5 + 10 + 10) = 50
            // s, for 82.5 s in all.
            Assert.Equal((50 - 25) / 2.0 + 10 + 10 + 2 * ((60 - 50) / 2.0 + 10 + 10), StepsCalc.GetSeries(out steps, out serie, looped, 25), 6);
            // TimeCalc starts at 0 °C, so the first ramp takes 25 s: 95 s in all, over 2 + 2 × 2 =
            // 6 steps.
            Assert.Equal(50 / 2.0 + 10 + 10 + 2 * ((60 - 50) / 2.0 + 10 + 10), StepsCalc.TimeCalc(out steps, looped), 6);
            Assert.Equal(2 + 2 * 2, steps);
        }

        [Fact]
        public void StepsCalcRefusesRunawayLoops()
        {
            // Three steps each loop 100 times back to the step before, and the step count must hit
            // the 100.000-step limit and throw.
            var many = Table(new[] { 2.0, 50, 1, 0, 0 }, new[] { 2.0, 52, 1, 1, 100 }, new[] { 2.0, 54, 1, 2, 100 }, new[] { 2.0, 56, 1, 3, 100 });
            Assert.Contains("100.000 steps", Assert.Throws<InvalidOperationException>(() => StepsCalc.GetSeries(out int s, out MethSeries m, many, 25)).Message);
            // Two plateaus of 99999.9 s run 101 times: 101 × 199999.8 s is about 20.2 million s,
            // some 234 days, beyond the 7-day limit.
            var long_ = Table(new[] { 2.0, 50, 99999.9, 0, 0 }, new[] { 2.0, 52, 99999.9, 1, 100 });
            Assert.Contains("7 days", Assert.Throws<InvalidOperationException>(() => StepsCalc.GetSeries(out int s, out MethSeries m, long_, 25)).Message);
        }

        [Fact]
        public void OvershootRulesDecideWhetherAStepGetsOne()
        {
            var ed = Steps.Loaded();
            // Heating 35 K at 2 K/s up to 60 °C with a 30 s plateau gets an overshoot; each later
            // case breaks one rule.
            Assert.NotNull(Ui.Run(() => ed.GetOvershootByStepParams(25, 60, 2, 30, 0)));
            Assert.Null(Ui.Run(() => ed.GetOvershootByStepParams(55, 60, 2, 30, 0)));   // heating by 5 K or less
            Assert.Null(Ui.Run(() => ed.GetOvershootByStepParams(70, 60, 2, 30, 0)));   // cooling by 10 K or less
            // Cooling by 15 K is above the 10 K bound, so this step gets one.
            Assert.NotNull(Ui.Run(() => ed.GetOvershootByStepParams(75, 60, 2, 30, 0)));
            Assert.Null(Ui.Run(() => ed.GetOvershootByStepParams(25, 60, 2, 0, 0)));    // no plateau time
            Assert.Null(Ui.Run(() => ed.GetOvershootByStepParams(25, 60, 0.5, 30, 0))); // slope 0.5 K/s or less
            Assert.Null(Ui.Run(() => ed.GetOvershootByStepParams(95, 35, 2, 30, 0)));   // destination at or below 35 °C

            var small = Steps.Loaded(variant: 3840000);
            // The same heating step gets none with variant 3840000.
            Assert.Null(Ui.Run(() => small.GetOvershootByStepParams(25, 60, 2, 30, 0)));
        }

        [Fact]
        public void OvershootModelsFollowTheRampDirectionAndTheCap()
        {
            var ed = Ui.Editor();
            // Slope, time and the last two arguments are the same; only the direction differs, 40
            // up to 60 °C and 80 down to 60 °C.
            var heat = Ui.Run(() => ed.GetOvershootByFluidSelectionEtc(40, 60, 2, 30, 20, 20));
            var cool = Ui.Run(() => ed.GetOvershootByFluidSelectionEtc(80, 60, 2, 30, 20, 20));
            // area of the log fit for 20 K, as a triangle rising at the ramp slope and falling at 2.2 K/s
            Assert.Equal(Math.Round(Math.Sqrt(2 * (5.1144 * Math.Log(20) - 6.6037) / (1 / 2.0 + 1 / 2.2)), 1), heat.Temper);
            Assert.Equal(Math.Round(Math.Sqrt(2 * (4.0941 * Math.Log(20) - 6.1247) / (1 / 2.0 + 1 / 2.2)), 1), cool.Temper);
            // A peak of 64.3 °C stays under the cap, so there is no flat top.
            Assert.Equal(0, heat.Time);

            // a heat-up peak is cut at 102 °C and the rest of the area is held as a flat top
            var capped = Ui.Run(() => ed.GetOvershootByFluidSelectionEtc(20, 95, 4.4, 30, 100, 75));
            // 95 °C plus at most 7 K reaches the 102 °C cap.
            Assert.Equal(7, capped.Temper);
            // The 7 K triangle takes (7/4.4 × 7 + 7/2.2 × 7) / 2 ≈ 16.7, and (80 − 16.7) / 7 ≈ 9.0
            // s of flat top.
            Assert.Equal(Math.Round((80 - (7 / 4.4 * 7 + 7 / 2.2 * 7) / 2) / 7, 1), capped.Time);
            // With no ramp at all the model gives no overshoot.
            Assert.Null(Ui.Run(() => ed.GetOvershootByFluidSelectionEtc(60, 60, 2, 30, 20, 0)));
        }

        [Fact]
        public void RowValidationAfterAnEmptyFirstStepRampsFromTheStartTemperature()
        {
            var ed = Steps.Loaded();
            // An empty row is put in front of the steps, so the first real step is now row 1.
            Ui.Run(() => Steps.Table(ed).Rows.InsertAt(Steps.Table(ed).NewRow(), 0));
            Steps.Leave(ed, 1, 2);
            // Row 1's overshoot equals that of a first step ramping from 25 to 95 °C, so the empty
            // row does not serve as a start temperature.
            Assert.Equal(Ui.Run(() => ed.GetOvershootByFluidSelectionEtc(25, 95, 2, 30, 50, 70)).Temper, Steps.Table(ed).Rows[1][5]);
        }

        [Fact]
        public void ATypedSlopeAboveTheVariantsMaximumIsRefusedAndOneWithinIsStored()
        {
            var ed = Steps.Loaded();
            // 9 K/s is above the maximum for this variant.
            Steps.Type(ed, 0, 1, "9");
            Assert.Contains(Ui.Seen, s => s.EndsWith("Maximum heating slope is " + Ui.Field<double>(ed, "SLOPE_MAX_INCL") + " K/s\nPlease correct the value!"));
            // The refused value is not stored. The slope stays 2.0, and the cell stays in edit, so
            // the next text goes into the same editing control.
            Assert.Equal(2.0, Steps.Table(ed).Rows[0][1]);
            Ui.Run(() => { Steps.Grid(ed).EditingControl.Text = "3"; Steps.Grid(ed).EndEdit(); });
            // 3 K/s is within the limit and is stored.
            Assert.Equal(3.0, Steps.Table(ed).Rows[0][1]);
        }

        [Fact]
        public void TheStepColumnStaysInViewAfterEditingTheLoopsInBothModes()
        {
            var ed = Steps.Loaded();
            // After an edit of the loops column, column 9, column 0 must still be fully in view at
            // its width of 50, in normal and in expert mode.
            foreach (var expert in new[] { false, true })
            {
                Ui.Run(() => ed.SetUserMode(expert));
                Steps.Type(ed, 0, 9, "5");
                Assert.Equal(50, Ui.Run(() => Steps.Grid(ed).GetColumnDisplayRectangle(0, false).Width));
            }
        }

        [Fact]
        public void ADocumentThatBreaksTheSchemaIsRefusedAndTheSetStays()
        {
            var ed = Steps.Loaded();
            var before = Ui.Run(() => ed.GetXMLString());
            // One required element is removed and one number becomes text; the tags are escaped
            // because the method set is text inside the parameter set.
            var broken = before.Replace("&lt;PlateauTemperature&gt;95&lt;/PlateauTemperature&gt;", "")
                               .Replace("&lt;PlateauTime&gt;30&lt;/PlateauTime&gt;", "&lt;PlateauTime&gt;long&lt;/PlateauTime&gt;");
            Ui.Run(() => ed.SetXMLString(broken));
            // The message names schema version 1.0, and the XML is left as it was.
            Assert.Contains(Ui.Seen, s => s.StartsWith("Error (Xml Schema Version 1.0)|Incorrect XML file"));
            Assert.Equal(before, Ui.Run(() => ed.GetXMLString()));
        }

        /// <summary>the setup dialog's OK check on the given entries, as ShowDialog prepares it</summary>
        static bool Evaluate(ScriptEditor ed, string name, string temper, int wellType, string lid = "110")
        {
            return Ui.Run(() =>
            {
                var dialog = new MethodMetadata();
                // The editor's set gives the check the names already taken, such as M1.
                foreach (var (field, value) in new (string, object)[] { ("MyOwnerScriptEditor", ed), ("DictMeth", Steps.Set(ed)) })
                    typeof(MethodMetadata).GetField(field, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(dialog, value);
                // With Pre-method checked, the entries are those of a pre-method, the lid
                // temperature included.
                Ui.Field<RadioButton>(dialog, "rbPreMethod").Checked = true;
                Ui.Field<TextBox>(dialog, "edMethodName").Text = name;
                Ui.Field<TextBox>(dialog, "edStartOrTargetTemper").Text = temper;
                Ui.Field<ComboBox>(dialog, "cmbWellType").SelectedIndex = wellType;
                Ui.Field<TextBox>(dialog, "ed_LidTemper").Text = lid;
                // EvaluateMethodData is private, so it is called by reflection, and its bool
                // result is returned.
                return (bool)Ui.Call(dialog, "EvaluateMethodData");
            });
        }

        [Fact]
        public void SetupDialogRefusesIncompleteEntries()
        {
            var ed = Steps.Loaded();
            // Only the first set of entries is valid; each later one breaks a single rule.
            Assert.True(Evaluate(ed, "Warm", "40", 0));
            Assert.False(Evaluate(ed, "", "40", 0));
            Assert.False(Evaluate(ed, "M1", "40", 0));
            // 3 and 100 lie outside the 4 to 99 °C range that WndLimits lists for temperatures.
            Assert.False(Evaluate(ed, "Warm", "3", 0));
            Assert.False(Evaluate(ed, "Warm", "100", 0));
            Assert.False(Evaluate(ed, "Warm", "40", -1));
            Assert.False(Evaluate(ed, "Warm", "40", 0, ""));
            var expected = new[] { "Method Name is required!", "Method Name already exist!", "out of range: 3", "out of range: 100", "Well Type has to be selected!", "LID-Temperature is invalid: " };
            // There is one message per refused call, in order, and none for the valid call, so six
            // in all.
            Assert.Equal(expected.Length, Ui.Seen.Count);
            for (int i = 0; i < expected.Length; i++) Assert.Contains(expected[i], Ui.Seen[i]);
        }

        [Fact]
        public void SetupDialogDropsOnlyTheRefusedCharacterTyped()
        {
            var (text, caret) = Ui.Run(() =>
            {
                var box = Ui.Field<TextBox>(new MethodMetadata(), "edMethodName");
                box.Text = "Warm";
                box.Select(2, 0);
                // 0x0102 sends '*' as a typed character to the name box, with the caret at
                // position 2.
                Ui.Call(box, "WndProc", Message.Create(box.Handle, 0x0102 /* WM_CHAR */, (IntPtr)'*', IntPtr.Zero));
                return (box.Text, box.SelectionStart);
            });
            Assert.Equal("Warm", text);
            // The '*' is dropped: the text stays Warm and the caret stays where it was.
            Assert.Equal(2, caret);
        }

        [Fact]
        public void CancelledEditsOfTheDeleteListChangeNothing()
        {
            var list = new List<string> { "Old" };
            var shown = new List<string>();
            // typeAndCancel fills the single text box of a prompt and then cancels it.
            Action<Form> typeAndCancel(string text) => f => { Ui.All<TextBox>(f).Single().Text = text; Ui.Button(f, "Cancel").PerformClick(); };
            Ui.OnDialog(f =>
            {
                var box = Ui.All<ListBox>(f).Single();
                Ui.OnDialog(typeAndCancel("added"));
                // Add, a double-click edit and the context menu's first item each open a prompt
                // that is then cancelled.
                Ui.Button(f, "Add").PerformClick();
                box.SelectedIndex = 0;
                Ui.OnDialog(typeAndCancel("edited"));
                Ui.Call(box, "OnMouseDoubleClick", new MouseEventArgs(MouseButtons.Left, 2, 5, 5, 0));
                Ui.OnDialog(typeAndCancel("renamed"));
                box.ContextMenuStrip.Items[0].PerformClick();
                // Records the list as shown before any confirmed change.
                shown.AddRange(box.Items.Cast<string>());
                Ui.OnDialog(d => { Ui.All<TextBox>(d).Single().Text = "New"; Ui.Button(d, "OK").PerformClick(); });
                // New is added with OK, but the outer Cancel then discards it too.
                Ui.Button(f, "Add").PerformClick();
                Ui.Button(f, "Cancel").PerformClick();
            });
            Assert.Equal(DialogResult.Cancel, Ui.Run(() => InputBox.ShowList("Delete methods", "deletelist:", ref list, null)));
            // None of the cancelled prompts changed the shown list.
            Assert.Equal(new[] { "Old" }, shown);
            // After Cancel, the ref list still holds only Old, without New.
            Assert.Equal(new[] { "Old" }, list);
        }

        [Fact]
        public void ARefusedPasteLeavesTheClipboardAsItWas()
        {
            var ed = Steps.Loaded();
            // A file list is set beside the text, so the check covers more than one clipboard
            // format.
            var files = new System.Collections.Specialized.StringCollection { "/tmp/run.xml" };
            var (text, kept) = Ui.Run(() =>
            {
                var data = new DataObject();
                data.SetText("abc");
                data.SetFileDropList(files);
                // true keeps the data on the clipboard after the application exits.
                Clipboard.SetDataObject(data, true);
                var grid = Steps.Grid(ed);
                grid.CurrentCell = grid[1, 0];
                grid.BeginEdit(true);
                var box = grid.EditingControl;
                // a right click on the slope cell checks the clipboard text, which is no slope
                var click = new MouseEventArgs(MouseButtons.Right, 1, 2, 2, 0);
                // MouseDown and MouseUp are private handlers of the editor, called directly with
                // the slope cell's editing box and a right click.
                Ui.Call(ed, "DataCellVerifyEvent_MouseDown", box, click);
                Ui.Call(ed, "DataCellVerifyEvent_MouseUp", box, click);
                grid.CancelEdit();
                return (Clipboard.GetText(), Clipboard.GetFileDropList().Cast<string>().ToArray());
            });
            // The refused paste left both the text and the file list in place.
            Assert.Equal("abc", text);
            Assert.Equal(files.Cast<string>(), kept);
        }

        [Fact]
        public void PidSetDialogKeepsItsLimits()
        {
            var set = Steps.Sample().Methods[0].PidSet;
            var dialog = Ui.Run(() => new PIDSet.fPIDSet());
            var typed = new List<bool>();
            Ui.OnDialog(f =>
            {
                var add = Ui.Button(f, "Add PID    Parameter Set");
                // Eight adds after the sample's one set make nine, and Add then turns off.
                for (int i = 0; i < 8; i++) add.PerformClick();
                typed.Add(add.Enabled);
                var delete = Ui.Button(f, "Delete PID Paramter Set");
                // Eight deletes go back to one set, and Delete turns off.
                for (int i = 0; i < 8; i++) delete.PerformClick();
                typed.Add(delete.Enabled);
                var box = Ui.Field<TextBox>(f, "tB_PCooling");
                box.Text = "2a5";
                // Setting 2a5 leaves 25: the letter is dropped.
                typed.Add(box.Text == "25");
                box.SelectionStart = box.Text.Length;
                foreach (var key in new[] { '5', '6' })
                {
                    var e = new KeyPressEventArgs(key);
                    // The handler is called directly, so the text stays 25: '5' would make 255 and
                    // is let through, while '6' would make 256 and is refused.
                    Ui.Call(f, "NumVerifyEvent_KeyPress", box, e);
                    typed.Add(e.Handled);
                }
                f.Close();
            });
            Ui.Run(() => dialog.ShowDialog(ref set, "M1"));
            Assert.Equal(new[] { false, false, true, false, true }, typed);
            Assert.Equal(1, set.PIDs.Count);
            // One PID set is left, and it keeps PCooling 25.
            Assert.Equal(25, set.PIDs[0].PCooling);
        }

        [Fact]
        public void StepTableFiltersTypedKeysPerColumn()
        {
            var ed = Steps.Loaded();
            bool Refused(int col, string text, char key) => Ui.Run(() =>
            {
                var grid = Steps.Grid(ed);
                // Row 2 is step 3.
                grid.CurrentCell = grid[col, 2];
                grid.BeginEdit(true);
                var box = (DataGridViewTextBoxEditingControl)grid.EditingControl;
                box.Text = text;
                box.SelectionStart = text.Length;
                var e = new KeyPressEventArgs(key);
                // The handler only decides; Handled true means the key is refused.
                Ui.Call(ed, "DataCellVerify_KeyPress", box, e);
                // CancelEdit and then EndEdit drop the typed text, so each check starts from the
                // same table.
                grid.CancelEdit();
                grid.EndEdit();
                return e.Handled;
            });
            // A decimal point after 4 is allowed, and a letter is not.
            Assert.False(Refused(1, "4", '.'));
            Assert.True(Refused(1, "4", 'x'));
            Assert.True(Refused(1, "4.44", '4'));   // two decimals at most
            Assert.True(Refused(8, "", '3'));       // step 3 may only go to an earlier step
            Assert.False(Refused(8, "", '2'));
            // 10 followed by 1 would make 101.
            Assert.True(Refused(9, "10", '1'));     // at most 100 loops
        }
    }
}
