/*
 * Starts the WinForms application with the main ADCleaner form. File tracing is turned on only
 * when Debug.IsDebug() reports a debug run. Any exception that escapes the message loop is shown
 * in an ExceptionDialog with its message and stack trace before Main returns.
 */
using System;
using System.Windows.Forms;
using ADCleanerLibrary;
using ElreVan.Utilities;
using ElreVan.CustomDialog;

namespace ADCleaner
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // The unbraced if covers only the tracing call on the next line.
            if (Debug.IsDebug())
            Tracer.InitializeTracing(Constants.LogFileLocation);
           
            try
            {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                Application.Run(new FormADCleaner());
            }
            catch (Exception ex)
            {
                ExceptionDialog exceptiondialog = new ExceptionDialog();
                exceptiondialog.SetExceptionMessage(ex.Message);
                exceptiondialog.SetExceptionTraceStack(ex.StackTrace);
                exceptiondialog.ShowDialog();
            }
        }
    }
}
