using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace SmartCardToKbd.Tests
{
  /// <summary>
  /// Runs each test in a new working folder, where Form1 keeps Readers.Xml and Properties.Xml.
  /// </summary>
  public abstract class FormTest : IDisposable
  {
    readonly string _OldFolder = Environment.CurrentDirectory;
    protected readonly string Folder = Path.Combine(Path.GetTempPath(), "SmartCardToKbd.Tests." + Guid.NewGuid().ToString("N"));
    readonly List<Form> _Forms = new List<Form>();

    protected FormTest()
    {
      Directory.CreateDirectory(Folder);
      Environment.CurrentDirectory = Folder;
    }

    protected Form1 NewForm1()
    {
      Form1 form = new Form1();
      _Forms.Add(form);
      return form;
    }

    protected static T Field<T>(Form1 form, string name)
    {
      return (T)typeof(Form1).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
    }

    /// <summary>
    /// Writes Properties.Xml as "Ulozit nastavení" does, for the next Form1 to read.
    /// </summary>
    protected static void SaveProperties(bool autoHideForm, bool autorun)
    {
      ReadersDataSet.PropertiesDataTable properties = new ReadersDataSet.PropertiesDataTable();
      properties.AddPropertiesRow(autoHideForm, autorun);
      properties.WriteXml("Properties.Xml");
    }

    /// <summary>
    /// Runs the message loop, where the timers tick, until done holds; fails after 20 s.
    /// </summary>
    protected static void PumpUntil(Func<bool> done)
    {
      DateTime deadline = DateTime.Now.AddSeconds(20);
      while (!done())
      {
        Assert.True(DateTime.Now < deadline, "Timed out.");
        Application.DoEvents();
        Thread.Sleep(10);
      }
    }

    public void Dispose()
    {
      foreach (Form form in _Forms) form.Dispose();
      Environment.CurrentDirectory = _OldFolder;
      Directory.Delete(Folder, true);
    }
  }
}
