/*
 * Tests drive Form1 through its private controls, which Field fetches by reflection. Toolbar
 * buttons are clicked with PerformClick, and grid and tray-icon events are raised by calling their
 * non-public On methods. Each test builds a new Form1 in FormTest's fresh working folder, so a
 * SaveProperties call made beforehand decides what the form reads when it starts. The tests check
 * that Start toggles the scan timer and the button text, that the grid's check-box columns flip
 * their settings, and that the tray icon and the saved start-up boxes behave as expected.
 */
using System;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace SmartCardToKbd.Tests
{
  /// <summary>
  /// The toolbar, the grid's check boxes, the tray icon and the start-up boxes.
  /// </summary>
  public class ControlTests : FormTest
  {
    [Fact]
    public void StartThenStopScanning()
    {
      Form1 form = NewForm1();
      ToolStripButton start = Field<ToolStripButton>(form, "BtnStart");
      Timer timer = Field<Timer>(form, "timerScan");

      start.PerformClick();
      Assert.True(timer.Enabled);
      Assert.Equal("Stop", start.Text);

      // A row added while scanning lets the second click show that stopping also empties the
      // readers table, not just the timer.
      Field<ReadersDataSet.ReadersDataTableDataTable>(form, "Readers").Rows.Add("Reader A", true);
      start.PerformClick();
      Assert.False(timer.Enabled);
      Assert.Empty(Field<ReadersDataSet.ReadersDataTableDataTable>(form, "Readers").Rows);
      Assert.Equal("Start", start.Text);
    }

    [Fact]
    public void GridCheckBoxesToggleTheirSettings()
    {
      Form1 form = NewForm1();
      ReadersDataSet.ReadersDataTableDataTable readers = Field<ReadersDataSet.ReadersDataTableDataTable>(form, "Readers");
      // Values go in column order: Reader, Enable, ReadUID, ReadATR, ReaderState, WasRead, IdCard.
      // The indices passed to ClickCell count the same way.
      DataRow row = readers.Rows.Add("Reader A", true, false, false, "Inserted", true, "ATR: 3b UID: 01");

      ClickCell(form, 2);
      ClickCell(form, 3);
      Assert.Equal(new object[] { "Reader A", true, true, true, "Inserted", true, "ATR: 3b UID: 01" }, row.ItemArray);
      // The "Stav" cell holds text, not a check box.
      ClickCell(form, 4);
      Assert.Equal(new object[] { "Reader A", true, true, true, "Inserted", true, "ATR: 3b UID: 01" }, row.ItemArray);

      // Unticking Enable (column 1) also resets ReaderState and IdCard to DBNull and WasRead to
      // false. ReadUID and ReadATR keep their values.
      ClickCell(form, 1);
      Assert.Equal(new object[] { "Reader A", false, true, true, DBNull.Value, false, DBNull.Value }, row.ItemArray);
      ClickCell(form, 1);
      Assert.True((bool)row["Enable"]);
    }

    [Fact]
    public void SavedAutorunStartsScanning()
    {
      // Autorun is on and auto-hide is off. The file must exist before Form1 is built, because the
      // timer is checked straight after construction.
      SaveProperties(false, true);

      Form1 form = NewForm1();

      Assert.True(Field<Timer>(form, "timerScan").Enabled);
      Assert.Equal("Stop", Field<ToolStripButton>(form, "BtnStart").Text);
    }

    [Fact]
    public void HideToTheTrayAndBack()
    {
      Form1 form = NewForm1();
      NotifyIcon icon = Field<NotifyIcon>(form, "notifyProgramIcon");
      form.Show();

      Field<ToolStripButton>(form, "btnHide").PerformClick();
      Assert.False(form.Visible);
      Assert.True(icon.Visible);

      // This left click reaches the tray icon's handler through reflection, because nothing public
      // raises it.
      Raise(icon, "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
      Assert.True(form.Visible);
      Assert.False(icon.Visible);
    }

    [Fact]
    public void SavedAutoHideHidesAfterStart()
    {
      SaveProperties(true, false);

      Form1 form = NewForm1();
      form.Show();

      // Hiding does not happen at construction, so messages are pumped until the form hides.
      // PumpUntil fails after 20 s.
      PumpUntil(() => !form.Visible);
      Assert.True(Field<NotifyIcon>(form, "notifyProgramIcon").Visible);
    }

    /// <summary>
    /// Raises the grid's CellContentClick on row 0, as a click on the cell's content does.
    /// </summary>
    static void ClickCell(Form1 form, int column)
    {
      // The arguments are the column index first, then row index 0.
      Raise(Field<DataGridView>(form, "ReadersGridView"), "OnCellContentClick", new DataGridViewCellEventArgs(column, 0));
    }

    static void Raise(object control, string method, EventArgs e)
    {
      // Only non-public instance methods are matched. If the name is not found, GetMethod returns
      // null and Invoke throws NullReferenceException.
      control.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { e });
    }
  }
}
