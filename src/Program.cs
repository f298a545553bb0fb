using System;
using System.Windows.Forms;

namespace SmartCardToKbd
{
  static class Program
  {
    /// <summary>
    /// The main entry point for the application.
    /// </summary>
    [STAThread]
    static void Main()
    {
      Application.EnableVisualStyles();
      Application.SetCompatibleTextRenderingDefault(false);
      // Form1 scans the readers and types card data into the focused window.
      Application.Run(new Form1());
    }
  }
}
