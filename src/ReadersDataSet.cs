using System;
using System.Data;

namespace SmartCardToKbd
{
  /// <summary>
  /// The settings tables, kept in Readers.Xml and Properties.Xml.
  /// </summary>
  public class ReadersDataSet
  {
    /// <summary>
    /// One row a reader. The columns follow the grid's order, since Form1 indexes both by the
    /// same number.
    /// </summary>
    public class ReadersDataTableDataTable : DataTable
    {
      public ReadersDataTableDataTable() : base("ReadersDataTable")
      {
        Columns.Add("Reader", typeof(string));
        AddBoolColumn(this, "Enable");
        AddBoolColumn(this, "ReadUID");
        AddBoolColumn(this, "ReadATR");
        Columns.Add("ReaderState", typeof(string));
        AddBoolColumn(this, "WasRead");
        Columns.Add("IdCard", typeof(string));
        PrimaryKey = new DataColumn[] { Columns["Reader"] };
      }

      public DataRow this[int index]
      {
        get { return Rows[index]; }
      }

      public DataRow FindByReader(string reader)
      {
        return Rows.Find(reader);
      }
    }

    public class PropertiesDataTable : DataTable
    {
      public PropertiesDataTable() : base("Properties")
      {
        AddBoolColumn(this, "AutoHideForm");
        AddBoolColumn(this, "Autorun");
      }

      public DataRow this[int index]
      {
        get { return Rows[index]; }
      }

      public DataRow AddPropertiesRow(bool autoHideForm, bool autorun)
      {
        return Rows.Add(autoHideForm, autorun);
      }
    }

    static void AddBoolColumn(DataTable table, string name)
    {
      table.Columns.Add(name, typeof(bool)).DefaultValue = false;
    }
  }
}
