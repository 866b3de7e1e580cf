/*
 * Tests the register, about and CSV dialogs, and provides two helpers used across the tests. Field
 * reads a named field by reflection, searching the object's type and each base type and allowing
 * non-public and static fields. Drive shows a dialog modally and runs the test's actions from
 * inside its message loop, then returns the dialog's result. Each test edits controls inside
 * Drive, presses OK or Cancel, and checks either the caller's array, the dialog's properties, or
 * the shared CSVPropertiesDefinition flags.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Jallatia.Tests
{
    public class DialogTests
    {
        internal static T Field<T>(object o, string name)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                // Fields declared on a base class are not returned by GetField on a derived type,
                // so the loop walks up the type chain itself.
                FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
                if (f != null) return (T)f.GetValue(o);
            }
            // Reached only when no type in the chain declares the name.
            throw new MissingFieldException(o.GetType().Name, name);
        }

        /// <summary>Shows the dialog modally, runs the user's actions once it is up, and returns its result.</summary>
        internal static DialogResult Drive(Form dialog, Action user)
        {
            // BeginInvoke queues the actions until after Shown returns, so they run inside
            // ShowDialog's loop. The actions must close the dialog, or ShowDialog never returns.
            dialog.Shown += (s, e) => dialog.BeginInvoke(user);
            return dialog.ShowDialog();
        }

        [Fact]
        public void CcpDialogWritesTheEditedChannelBytesIntoTheCallersArray()
        {
            // The caller's array is passed in and edited directly; index 1 starts at 0x03.
            byte[] ccp = { 0x00, 0x03, 0x00, 0x00, 0x00 };
            var dialog = new Arran_CCP(ccp);
            DialogResult result = Drive(dialog, () =>
            {
                dialog.ch1Bit13.SelectedIndex = 5;
                Field<ComboBox>(dialog, "ch2Bit13").SelectedIndex = 3;
                Field<CheckBox>(dialog, "ch2Bit0").Checked = true;
                dialog.ch3Bit45.SelectedIndex = 2;
                dialog.ch4Bit67.SelectedIndex = 3;
                Field<Button>(dialog, "buttonOK").PerformClick();
            });
            Assert.Equal(DialogResult.OK, result);
            // Each index is shifted to the bit position in its control's name. 5<<1 is 0x0A, plus
            // bit 0 kept from 0x03, gives 0x0B. 3<<1 is 0x06, plus the ticked bit 0, gives 0x07.
            // 2<<4 is 0x20, and 3<<6 is 0xC0.
            Assert.Equal(new byte[] { 0x00, 0x0B, 0x07, 0x20, 0xC0 }, ccp);
        }

        [Fact]
        public void AfeDialogReturnsThePeriodLessOneAndTheComposedRegister()
        {
            var dialog = new Arran_AFE(new byte[] { 3, 0x09 });
            byte[] got = null;
            DialogResult result = Drive(dialog, () =>
            {
                Field<NumericUpDown>(dialog, "samplePeriod").Value = 8;
                Field<ComboBox>(dialog, "comboBit2").SelectedIndex = 1;
                Field<ComboBox>(dialog, "comboBit45").SelectedIndex = 2;
                Field<ComboBox>(dialog, "comboBit7").SelectedIndex = 1;
                Field<Button>(dialog, "buttonOK").PerformClick();
            });
            // The composed bytes are read after ShowDialog has returned.
            got = dialog.returnNewAFE();
            Assert.Equal(DialogResult.OK, result);
            // A period of 8 becomes 7. 0x09 gains 1<<2, 2<<4 and 1<<7, giving 0xAD.
            Assert.Equal(new byte[] { 7, 0x09 | 0x04 | 0x20 | 0x80 }, got);
        }

        [Fact]
        public void EngDialogWritesTheByteOnOkOnly()
        {
            byte[] eng = { 5 };
            var cancelled = new Arran_ENG(eng);
            Drive(cancelled, () => { Field<NumericUpDown>(cancelled, "engValue").Value = 9; Field<Button>(cancelled, "buttonCancel").PerformClick(); });
            // Cancel leaves the caller's byte at 5, even though the box was changed to 9.
            Assert.Equal(5, eng[0]);
            var dialog = new Arran_ENG(eng);
            Drive(dialog, () => { Field<NumericUpDown>(dialog, "engValue").Value = 200; Field<Button>(dialog, "buttonOK").PerformClick(); });
            Assert.Equal(200, eng[0]);
        }

        [Fact]
        public void AboutBoxShowsTheBoardsProductName()
        {
            // The board type is shared state, and the product label is read right after
            // construction, without showing the form.
            SensorConfiguration.Instance.BoardNumber = SensorConfiguration.BoardType.SensorEvalTool;
            var about = new AboutBox();
            Assert.Equal(Branding.Instance.AboutProductSensorEvaluationTool, Field<Label>(about, "labelProduct").Text);
            Assert.Contains("Jallatia version", Field<Label>(about, "labelVersion").Text);
        }

        [Fact]
        public void CsvFileDialogGivesNameLimitAndKindOrAbortsOnEveryCancel()
        {
            var dialog = new CSVDialogueFile();
            DialogResult result = Drive(dialog, () =>
            {
                Field<TextBox>(dialog, "textBoxFileName").Text = "run1";
                Field<NumericUpDown>(dialog, "numericLimit").Value = 1500;
                Field<CheckBox>(dialog, "checkBoxIsTime").Checked = true;
                Field<Button>(dialog, "buttonOK").PerformClick();
            });
            Assert.Equal(DialogResult.OK, result);
            // ".csv" is appended to the typed name "run1".
            Assert.Equal("run1.csv", dialog.FileName);
            Assert.Equal(1500, dialog.maxNoSamples);
            Assert.True(dialog.isTime);

            var cancelled = new CSVDialogueFile();
            // Cancelling and closing the window both give Abort.
            Assert.Equal(DialogResult.Abort, Drive(cancelled, () => Field<Button>(cancelled, "buttonCancel").PerformClick()));
            var closed = new CSVDialogueFile();
            Assert.Equal(DialogResult.Abort, Drive(closed, () => closed.Close()));
        }

        [Fact]
        public void CsvWriterOptionsSetTheSharedFlagsAndConcentrationOnlyWhileOffered()
        {
            foreach (bool offered in new[] { false, true })
            {
                // ConcentrationCalcVisible is set before the dialog is built. While it is false,
                // ticking the box leaves ConcentrationCalc false.
                CSVPropertiesDefinition.ConcentrationCalcVisible = offered;
                var dialog = new CSV_File_Writer_Options();
                Drive(dialog, () =>
                {
                    Field<CheckBox>(dialog, "checkBoxRawData").Checked = true;
                    Field<CheckBox>(dialog, "checkBoxPeakToPeak").Checked = true;
                    Field<CheckBox>(dialog, "checkBoxRMSRolling").Checked = false;
                    Field<CheckBox>(dialog, "checkBoxConcentration").Checked = true;
                    Field<Button>(dialog, "buttonOK").PerformClick();
                });
                Assert.True(CSVPropertiesDefinition.RawDataWrite);
                Assert.True(CSVPropertiesDefinition.PeakToPeak);
                Assert.False(CSVPropertiesDefinition.RMSRolling);
                Assert.Equal(offered, CSVPropertiesDefinition.ConcentrationCalc);
            }
            // The shared flags are reset so that later tests start from false.
            CSVPropertiesDefinition.ConcentrationCalcVisible = false;
            CSVPropertiesDefinition.RawDataWrite = CSVPropertiesDefinition.PeakToPeak = CSVPropertiesDefinition.ConcentrationCalc = false;
        }
    }
}
