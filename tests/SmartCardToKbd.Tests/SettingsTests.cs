/*
 * Checks that Form1 loads Readers.Xml and Properties.Xml from the working folder when it is built.
 * Also checks that a broken Properties.Xml leaves both boxes off, and that settings saved with
 * BtnSave are read back by the next Form1.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace SmartCardToKbd.Tests
{
  public class SettingsTests : FormTest
  {
    [Fact]
    public void StartReadsSavedSettings()
    {
      ReadersDataSet.ReadersDataTableDataTable readers = new ReadersDataSet.ReadersDataTableDataTable();
      // Only the first four columns are given. ReaderState and IdCard stay DBNull, and WasRead
      // takes its default of false, as the assertion at 578 expects.
      readers.Rows.Add("Reader A", true, false, true);
      readers.WriteXml("Readers.Xml");
      SaveProperties(true, false);

      Form1 form = NewForm1();

      Assert.True(Field<CheckBox>(form, "checkBoxAutoHideForm").Checked);
      Assert.False(Field<CheckBox>(form, "checkBoxAutoRunForm").Checked);
      DataGridView grid = Field<DataGridView>(form, "ReadersGridView");
      // The grid must be bound to the very table object Form1 holds, not a copy.
      Assert.Same(Field<object>(form, "Readers"), grid.DataSource);
      Assert.Equal(new object[] { "Reader A", true, false, true, DBNull.Value, false, DBNull.Value },
        Field<ReadersDataSet.ReadersDataTableDataTable>(form, "Readers")[0].ItemArray);
    }

    [Fact]
    public void StartWithBrokenPropertiesHasBothBoxesOff()
    {
      // The XML is cut off, so it cannot be read. The form still starts, with both boxes off and
      // scanning not started.
      File.WriteAllText("Properties.Xml", "<Properties><AutoHideForm>");

      Form1 form = NewForm1();

      Assert.False(Field<CheckBox>(form, "checkBoxAutoHideForm").Checked);
      Assert.False(Field<CheckBox>(form, "checkBoxAutoRunForm").Checked);
      Assert.Equal("Start", Field<ToolStripButton>(form, "BtnStart").Text);
    }

    [Fact]
    public void SavedSettingsAreReadBackByTheNextStart()
    {
      Form1 form = NewForm1();
      // Only Reader, Enable and ReadUID are given, so ReadATR defaults to false when it is read
      // back.
      Field<ReadersDataSet.ReadersDataTableDataTable>(form, "Readers").Rows.Add("Reader B", true, true);
      Field<CheckBox>(form, "checkBoxAutoHideForm").Checked = true;
      // Saving writes both files into the working folder, where the next Form1 reads them.
      Field<ToolStripButton>(form, "BtnSave").PerformClick();

      Form1 next = NewForm1();

      Assert.True(Field<CheckBox>(next, "checkBoxAutoHideForm").Checked);
      Assert.False(Field<CheckBox>(next, "checkBoxAutoRunForm").Checked);
      ReadersDataSet.ReadersDataTableDataTable readers = Field<ReadersDataSet.ReadersDataTableDataTable>(next, "Readers");
      Assert.Equal(1, readers.Rows.Count);
      Assert.Equal(new object[] { "Reader B", true, true, false }, new object[] { readers[0]["Reader"], readers[0]["Enable"], readers[0]["ReadUID"], readers[0]["ReadATR"] });
    }
  }
}
