/*
 * Dispatches on the first command-line argument Windows passes to a screensaver: "/p" opens
 * nothing, "/c" runs the options form, and "/s" or no argument runs the screensaver form, while
 * anything else shows an error box. Each path first builds an ErrorReporter, so a failure while
 * constructing the form is reported and Main returns. Only after construction does the reporter
 * join Application.ThreadException and the form start its message loop.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using garlevan.ErrRep;
using System.Globalization;

namespace ClockSaver
{
  static class Program
  {

    /// <summary>
    /// The main entry point for the application.
    /// </summary>
    [STAThread]
    static void Main(string[] args)
    {
      if (args.Length > 0)
      {
        // Lowercasing and cutting to two characters lets "/S" or "/c:1234" match "/s" and "/c".
        string argument = args[0].ToLower(CultureInfo.InvariantCulture).Trim().Substring(0, 2);
        switch (argument)
        {
          // Breaks out without creating any form, so the program simply exits.
          case "/p":
            break;
          case "/c":
            ShowOptions();
            break;
          case "/s":
            ShowScreenSaver();
            break;
          default:
            MessageBox.Show("Invalid command line argument :" + argument, "Invalid Command Line Argument",
            MessageBoxButtons.OK, MessageBoxIcon.Error);
            break;
        }
      }
      else
        ShowScreenSaver();
    }

    /// <summary>
    /// Show Options Dialog
    /// </summary>
    private static void ShowOptions()
    {
      Application.EnableVisualStyles();

      OptionsForm optionsForm;
      ErrorReporter reporter = new ErrorReporter("http://www.errorreports.example/errep.php", "APP_ID");
      try
      {
        optionsForm = new OptionsForm();
      }
      catch (Exception ex)
      {
        reporter.Report(ex.ToString());
        return;
      }

      // Subscribed only after construction succeeds, so exceptions raised on the UI thread while
      // the form runs reach the reporter.
      Application.ThreadException += new ThreadExceptionEventHandler(reporter.ThreadExceptionHandler);
      Application.Run(optionsForm);
    }

    /// <summary>
    /// Show ScreenSaver Form
    /// </summary>
    private static void ShowScreenSaver()
    {
      ErrorReporter reporter = new ErrorReporter("http://www.errorreports.example/errep.php", "APP_ID");

      // Only the screensaver path sets ShowOnTop; the options path keeps the reporter's default.
      reporter.ShowOnTop = true;

      ScreenSaverForm screenSaver;
      try
      {
        screenSaver = new ScreenSaverForm();
      }
      catch (Exception ex)
      {
        reporter.Report(ex.ToString());
        return;
      }

      Application.ThreadException += new ThreadExceptionEventHandler(reporter.ThreadExceptionHandler);
      Application.Run(screenSaver);
    }
  }
}
