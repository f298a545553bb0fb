using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace SmartCardToKbd.Tests
{
  /// <summary>
  /// Reading a card through pcscd's "Virtual PCD 00 00" (vpcd, port 35963) with stubs/card.py as the card;
  /// the keys reach a focused TextBox through the User32 stand-in.
  /// </summary>
  public class ScanTests : FormTest
  {
    const string ReaderName = "Virtual PCD 00 00";
    // Declares T=1, the only protocol Form1 connects with.
    const string Atr = "3B80800101";

    [Fact]
    public void LaidCardIsShownAndTypedOnceAndTakenAway()
    {
      using (Form typed = FocusedTextBoxForm())
      {
        Form1 form = StartScanning(true, true);
        DataRow row;
        using (new Card("04A1B2C3"))
        {
          row = WaitForRead(form);
          Assert.Equal("Inserted", row["ReaderState"]);
          Assert.Equal("ATR: 3b80800101 UID: 04a1b2c3", row["IdCard"]);
          Assert.Equal("Card Inserted", Field<ToolStripStatusLabel>(form, "statusReader").Text);
          PumpUntil(() => typed.Controls[0].Text.Length >= "{3b80800101}[04a1b2c3]".Length);
          Assert.Equal("{3b80800101}[04a1b2c3]", typed.Controls[0].Text);

          WaitForTicks(form);
          Assert.Equal("{3b80800101}[04a1b2c3]", typed.Controls[0].Text);
        }
        PumpUntil(() => "Not Inserted".Equals(row["ReaderState"]));
        Assert.False((bool)row["WasRead"]);
      }
    }

    [Fact]
    public void CardRefusingGetDataHasNoUidTyped()
    {
      using (Form typed = FocusedTextBoxForm())
      {
        Form1 form = StartScanning(true, false);
        using (new Card(""))
        {
          Assert.Equal("ATR: 3b80800101 UID: ", WaitForRead(form)["IdCard"]);
          WaitForTicks(form);
          Assert.Equal("", typed.Controls[0].Text);
        }
      }
    }

    Form1 StartScanning(bool readUid, bool readAtr)
    {
      ReadersDataSet.ReadersDataTableDataTable readers = new ReadersDataSet.ReadersDataTableDataTable();
      readers.Rows.Add(ReaderName, true, readUid, readAtr);
      readers.WriteXml("Readers.Xml");
      Form1 form = NewForm1();
      Field<ToolStripButton>(form, "BtnStart").PerformClick();
      return form;
    }

    static DataRow WaitForRead(Form1 form)
    {
      DataRow row = Field<ReadersDataSet.ReadersDataTableDataTable>(form, "Readers").FindByReader(ReaderName);
      PumpUntil(() => (bool)row["WasRead"]);
      return row;
    }

    /// <summary>
    /// Each tick ends by setting the status bar's first field.
    /// </summary>
    static void WaitForTicks(Form1 form)
    {
      ToolStripStatusLabel status = Field<ToolStripStatusLabel>(form, "statusReader");
      for (int tick = 0; tick < 2; tick++)
      {
        status.Text = "";
        PumpUntil(() => status.Text.Length > 0);
      }
    }

    static Form FocusedTextBoxForm()
    {
      Form form = new Form();
      form.Controls.Add(new TextBox());
      form.Show();
      form.Activate();
      form.Controls[0].Focus();
      // With no window manager on the Xvfb display, the X keyboard focus follows the pointer.
      Cursor.Position = form.Controls[0].PointToScreen(new System.Drawing.Point(5, 5));
      PumpUntil(() => form.Controls[0].Focused);
      return form;
    }

    /// <summary>
    /// stubs/card.py on the reader while it runs; disposing takes the card away.
    /// </summary>
    sealed class Card : IDisposable
    {
      readonly Process _Process;

      public Card(string uid)
      {
        string card = Path.Combine(Path.GetDirectoryName(typeof(Card).Assembly.Location), "../../../../../stubs/card.py");
        _Process = Process.Start("python3", card + " " + Atr + " \"" + uid + "\" 35963");
      }

      public void Dispose()
      {
        _Process.Kill();
        _Process.WaitForExit();
        _Process.Dispose();
      }
    }
  }
}
