/*
 * Polls smart card readers on a timer and types each newly inserted card's ATR and UID as
 * simulated keystrokes into whatever window has focus. Reader rows live in a typed DataTable bound
 * to the grid and are written to XML, together with the Properties table, only when the save
 * button is clicked. Each tick opens a context, adds a row for each newly listed reader, scans
 * every enabled row, then releases the context and restarts the timer. The WasRead column latches
 * each card so it is typed once per insertion; it clears when the card is absent or a read fails.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Xml;
using SCLib;

namespace SmartCardToKbd
{
  public partial class Form1 : Form
  {
    /// <summary>
    /// Shared by all scans; its context is established and released on every tick.
    /// </summary>
    SCResMgr _ResMgr = new SCResMgr();
    /// <summary>
    /// Reset before each scan pass, set by ScanCard when any enabled reader holds a card, then read
    /// for the status label.
    /// </summary>
    bool IsCardInserted = false;
    ReadersDataSet.ReadersDataTableDataTable Readers = new ReadersDataSet.ReadersDataTableDataTable();
    ReadersDataSet.PropertiesDataTable Properties = new ReadersDataSet.PropertiesDataTable();

    public Form1()
    {
      InitializeComponent();
      ReadersGridView.DataSource = Readers;
      try
      {
        // A missing or unreadable file leaves the table empty; rows then appear on the first scan.
        Readers.ReadXml("Readers.Xml");

      } catch {}

      try
      {
        Properties.ReadXml("Properties.Xml");
        // Row 0 must exist, because the checkbox handlers index Properties[0] directly.
        if (Properties.Rows.Count == 0) Properties.AddPropertiesRow(false,false);
        checkBoxAutoHideForm.Checked = (bool)Properties[0]["AutoHideForm"];
        checkBoxAutoRunForm.Checked = (bool)Properties[0]["Autorun"];

      }
      catch
      {
        // On a failed read both options default to false, so the lookups below find row 0.
        Properties.AddPropertiesRow(false,false);
      }

      if ((bool)Properties[0]["Autorun"])
      {
        start();
      }

      if ((bool)Properties[0]["AutoHideForm"])
      {
        // Hiding waits for HideTimer's 250 ms tick, which comes after the constructor returns and
        // Application.Run shows the form.
        HideTimer.Start();
      }


    }

    [DllImport("User32.dll")]
    private static extern void keybd_event(byte bVk, byte bScan, uint dwFlags, uint x);
    [DllImport("User32.dll", EntryPoint = "VkKeyScanA")]
    private static extern byte VkKeyScan(char aChar);
    void timerScan_Tick(object sender, EventArgs e)
    {
      try
      {
        // GetStatusChange may wait up to 5000 ms per reader, so the interval counts from the end
        // of a pass.
        timerScan.Stop();
        _ResMgr.EstablishContext(SCardContextScope.SCARD_SCOPE_SYSTEM);
        List<string> ReaderNames = new List<string>();
        _ResMgr.ListReaders(ReaderNames);
        // Rows are only ever added here; an unplugged reader keeps its row.
        for (int r = 0; r < ReaderNames.Count; r++)
        {
          GetDataRow(ReaderNames[r]);
        }
        IsCardInserted = false;
        for (int r = 0; r < Readers.Rows.Count; r++)
        {
          if ((bool)Readers.Rows[r]["Enable"])
          {
            ScanCard((string)Readers.Rows[r]["Reader"]);
          }
        }
        if (IsCardInserted) statusReader.Text = "Card Inserted"; else
          statusReader.Text = "Card Not Inserted";

      }
      catch
      {
      }
      // Runs even after an error, so scanning resumes on the next tick.
      _ResMgr.ReleaseContext();
      timerScan.Start();
   }

    DataRow GetDataRow(string lReaderName)
    {
      // Returns the row keyed by this reader name, or adds one with the name as its first value.
      DataRow dr = Readers.FindByReader(lReaderName);
      if (dr == null)
      {
        return Readers.Rows.Add(lReaderName, null, null);
      }
      else return dr;
    }

    internal void ScanCard(string lReaderName)
    {
      DataRow drs = GetDataRow(lReaderName);
      try
      {
        SCLib.SCStateInfo rs = new SCLib.SCStateInfo();

        rs.sReaderName = lReaderName;
        rs.nCurrentState = SCStates.SCARD_STATE_UNAWARE;
        rs.nEventState = SCStates.SCARD_STATE_UNAWARE;

        // With both states set to unaware, the reader's current state comes back in nEventState.
        _ResMgr.GetStatusChange(5000, ref rs);

        bool lCardInserted = false;

        try
        {
          if ((rs.nEventState & SCStates.SCARD_STATE_PRESENT) > 0)
          {
            lCardInserted = true;
            IsCardInserted = true;
            drs["ReaderState"] = "Inserted";
          }
          else
          {
            drs["ReaderState"] = "Not Inserted";
          };
        }
        catch { }

        // Clearing the latch while the card is absent lets the next insertion be typed.
        if (!lCardInserted)
        {
          drs["WasRead"] = false;
          return;
        }

        string lATR = "";
        string lUID = "";

        if (!(bool)drs["WasRead"])
        {
          for (int i = 0; i < rs.vbATR.Length; i++)
          {
            // Each ATR byte becomes two lowercase hex digits; bytes 3B 8F give "3b8f".
            lATR += rs.vbATR[i].ToString("x2");
          }

          SCReader reader = new SCReader(_ResMgr);

          try
          {
            reader.Connect(lReaderName, SCardAccessMode.SCARD_SHARE_EXCLUSIVE, SCardProtocolIdentifiers.SCARD_PROTOCOL_T1);
            reader.BeginTransaction();

            // Transmit replaces ltbRecvBuff with the reply, so its length is the reply length.
            byte[] ltbSendBuff = { 0xFF, 0xCA, 0x00, 0x00, 0x00 };
            byte[] ltbRecvBuff = new byte[200];

            reader.Transmit(ltbSendBuff, out ltbRecvBuff);

            reader.EndTransaction(SCardDisposition.SCARD_LEAVE_CARD);
            reader.Disconnect(SCardDisposition.SCARD_LEAVE_CARD);

            // The last two bytes are the status word; only 90 00 counts, and the bytes before it
            // form the UID, so a reply 04 A1 B2 C3 90 00 gives "04a1b2c3".
            if (ltbRecvBuff.Length > 1 && ltbRecvBuff[ltbRecvBuff.Length - 1] == 0 && ltbRecvBuff[ltbRecvBuff.Length - 2] == 0x90)
            {
              for (int i = 0; i < ltbRecvBuff.Length - 2; i++)
              {
                lUID += ltbRecvBuff[i].ToString("x2");
              }

            }
            try
            {
              reader.EndTransaction(SCardDisposition.SCARD_LEAVE_CARD);
            }
            catch {}
            try
            {
              reader.Disconnect(SCardDisposition.SCARD_LEAVE_CARD);
            }
            catch { }
            
          }
          catch 
          {
            // The catches below show the error and clear WasRead, so the next tick retries.
            throw;
          }
          // Shows both values whatever the row's UID and ATR options say; a failed UID read shows
          // blank.
          drs["IDCard"] = "ATR: " + lATR + " UID: " + lUID;
        }

        if (!(bool)drs["WasRead"])
        {
          // Each keybd_event pair is a press (flags 0) then a release (flags 2); the ATR is
          // wrapped by the same two keys as the UID, but each is sent while the key of the first
          // call is held, so the two values come out distinct.
          if ((bool)drs["ReadATR"] && (lATR.Length > 0))
          {
            keybd_event(0x10, 0x2a, 0, 0);
            keybd_event(0xdb, 0x1a, 0, 0);
            keybd_event(0xdb, 0x1a, 2, 0);
            keybd_event(0x10, 0x2a, 2, 0);
            sendKeys(lATR);
            keybd_event(0x10, 0x2a, 0, 0);
            keybd_event(0xdd, 0x1b, 0, 0);
            keybd_event(0xdd, 0x1b, 2, 0);
            keybd_event(0x10, 0x2a, 2, 0);
          }
          if ((bool)drs["ReadUID"] && (lUID.Length > 0))
          {
            keybd_event(0xdb, 0x1a, 0, 0);
            keybd_event(0xdb, 0x1a, 2, 0);
            sendKeys(lUID);
            keybd_event(0xdd, 0x1b, 0, 0);
            keybd_event(0xdd, 0x1b, 2, 0);

          }
          // Set after typing, so the card is not typed again while it stays in the reader.
          drs["WasRead"] = true;
        }
      }
      catch (SCardException e)
      {
        statusError.Text = "Error in SCReader. " + e.Message;
        drs["WasRead"] = false;
      }
      catch (Exception e)
      {
        statusError.Text = "Connect error " + e.Message;
        drs["WasRead"] = false;
      }
    }

    private void sendKeys(string aKeys)
    {
      for (int i = 0; i < aKeys.Length; i++)
      {
        sendKey(aKeys[i]);
      }
    }
    private void sendKey(char aKey)
    {
      // Each character is typed as a press and release of the key VkKeyScan returns for it.
      byte vk = VkKeyScan(aKey);
      keybd_event(vk, 0, 0, 0);
      keybd_event(vk, 0, 2, 0);
    }
    private void BtnSetup_Click(object sender, EventArgs e)
    {
      // Grid edits and checkbox changes persist only through this button.
      Readers.WriteXml("Readers.Xml");
      Properties.WriteXml("Properties.Xml");

    }

    private void BtnStart_Click(object sender, EventArgs e)
    {
      // A non-null Tag marks scanning as running.
      if (BtnStart.Tag == null)
      {
        start();
      }
      else
      {
        stop();
      }
    }

    private void start()
    {
      BtnStart.Tag = 1;
      timerScan.Start();
      BtnStart.Text = "Stop";

    }

    private void stop()
    {
      BtnStart.Tag = null;
      timerScan.Stop();
      // Clearing drops every row with its settings; saving after stop writes an empty reader
      // table.
      Readers.Rows.Clear();
      BtnStart.Text = "Start";

    }

    private void ReadersGridView_CellClick(object sender, DataGridViewCellEventArgs e)
    {


    }

    private void ReadersGridView_CellContentClick(object sender, DataGridViewCellEventArgs e)
    {
      // Column 1 is Enable in the designer's column order; the bound value is toggled here by
      // hand.
      if (e.ColumnIndex == 1)
      {
        Readers[e.RowIndex][e.ColumnIndex] = !(bool)Readers[e.RowIndex][e.ColumnIndex];
        if ((bool)Readers[e.RowIndex][e.ColumnIndex])
        {
        }
        else
        {
          // Disabling blanks the row's display and resets its latch.
          Readers[e.RowIndex]["ReaderState"] = null;
          Readers[e.RowIndex]["IdCard"] = null;
          Readers[e.RowIndex]["WasRead"] = false;
          Readers.Rows[e.RowIndex].AcceptChanges();
        }

      }

      // Columns 2 and 3 are the UID and ATR options.
      if (e.ColumnIndex == 2 | e.ColumnIndex == 3)
      {
        Readers[e.RowIndex][e.ColumnIndex] = !(bool)Readers[e.RowIndex][e.ColumnIndex];

      }
    }

    private void btnHide_Click(object sender, EventArgs e)
    {
      HideForm();
    }

    private void HideForm()
    {
      this.Hide();
      // The tray icon is the way back: clicking it shows the form again and hides the icon.
      notifyProgramIcon.Visible = true;
      

    }

    private void notifyProgramIcon_MouseClick(object sender, MouseEventArgs e)
    {
      this.Show();
      notifyProgramIcon.Visible = false;
    }

    private void checkBoxAutoHideForm_CheckedChanged(object sender, EventArgs e)
    {
      // Changes only row 0 in memory; the save button writes it to disk.
      Properties[0]["AutoHideForm"] = checkBoxAutoHideForm.Checked;
    }

    private void HideTimer_Tick(object sender, EventArgs e)
    {
      HideForm();
      // Stopping makes the hide happen once per start.
      HideTimer.Stop();

    }

    private void checkBoxAutoRunForm_CheckedChanged(object sender, EventArgs e)
    {
      Properties[0]["Autorun"] = checkBoxAutoRunForm.Checked;
      
    }
  }
}
