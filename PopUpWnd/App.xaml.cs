/*
 * Keeps the popup to a single running instance by creating a named mutex and continuing startup
 * only if it can be owned at once; if creating the mutex throws or ownership is refused, the app
 * shuts down before base startup runs.
 */
using System;
using System.Windows;


namespace PopUpWnd
{
    /// <summary>
    /// App.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class App : Application
    {
            System.Threading.Mutex mutex;
            protected override void OnStartup(StartupEventArgs e)
            {
                string appName = "PopUpWnd";
                try
                {
                    mutex = new System.Threading.Mutex(false, appName);
                }
                catch (Exception)
                {
                    Application.Current.Shutdown();
                    return;
                }
                // A zero timeout makes this return false immediately when another process already
                // owns the mutex.
                if (mutex.WaitOne(0, false))
                {
                    base.OnStartup(e);
                }
                else
                {
                    Application.Current.Shutdown();
                }
            }
        
    }
}
