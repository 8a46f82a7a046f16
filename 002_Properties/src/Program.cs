using System;
using System.Windows.Forms;

/// <summary>
/// Entry point: runs the server window, whose constructor starts the server.
/// </summary>
public static class Program
{
    [STAThread]
    static void Main()
    {
        Application.EnableVisualStyles();
        Application.SetCompatibleTextRenderingDefault(false);
        Application.Run(new MainForm());
    }
}
