/*
 * Shows a localized notice popup whose text depends on a command-line flag and on the computer's
 * model name. The constructor scans the arguments for "NoDaylight" and picks one of two text
 * setups. The default setup asks WMI for the model to choose between two title and content
 * resource pairs, and shows a checkbox that writes a per-user registry DWORD. The other setup
 * hides that checkbox. Mouse handlers swap pack-URI images for the hover and press states, and
 * releasing either button ends the application. On load, the window shifts down and right if a
 * certain other window exists.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Management;
using System.Resources;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using Microsoft.Win32;

namespace PopUpWnd
{
    public partial class MainWindow
    {
        private bool isNodaylight;
        private int FirstShowFlag = -1;
        private int TabFlag = -1;
        private int LanguageFlag = 1;
        /// <summary>
        /// This reads the same embedded resource base name as the TextTable designer class. A
        /// missing key yields null text rather than an exception.
        /// </summary>
        public ResourceManager m_ResourceManager = new ResourceManager("PopUpWnd.TextTable", System.Reflection.Assembly.GetExecutingAssembly());
        public MainWindow()
        {
            InitializeComponent();

            string[] arguments = Environment.GetCommandLineArgs();

            foreach (string argument in arguments)
            {
                // The check matches substrings and is case-sensitive, so an argument such as
                // "-NoDaylightMode" also counts. The executable path at index 0 is scanned too.
                if (argument.Contains("NoDaylight"))
                {
                    isNodaylight = true;
                }
            }

            if (isNodaylight)
            {
                Set_CurrentCultureTextForNoDaylight();
            }
            else
            {
                Set_CurrentCultureText();
            }
        }

        /// <summary>
        /// This overload only sets the flag. It makes no InitializeComponent call and does no text
        /// setup.
        /// </summary>
        public MainWindow(bool NoDaylight)
        {
            isNodaylight = NoDaylight;
        }

        /// <summary>
        /// Returns the first local "Model" property of Win32_ComputerSystem as a string. It returns
        /// null when no instance has one, or when enumeration or ToString throws, for example on a
        /// null value. The searcher and collection are disposed on every return path inside the
        /// try.
        /// </summary>
        public static string GetModelName()
        {
            string query = "SELECT * FROM Win32_ComputerSystem";
            ManagementObjectSearcher searcher = new ManagementObjectSearcher(query);
            ManagementObjectCollection queryCollection = searcher.Get();
            try
            {
                foreach (ManagementObject mo in queryCollection)
                {
                    PropertyDataCollection properties = mo.Properties;
                    foreach (PropertyData property in properties)
                    {
                        if (property.IsLocal && property.Name == "Model")
                        {
                            String model = mo[property.Name].ToString();
                            searcher.Dispose();
                            queryCollection.Dispose();
                            return model;
                        }
                    }
                }
                searcher.Dispose();
                queryCollection.Dispose();
                return null;
            }
            catch
            {
                searcher.Dispose();
                queryCollection.Dispose();
                return null;
            }
        }

        public void Set_CurrentCultureText()
        {
            try
            {
                Thread.CurrentThread.CurrentCulture = CultureInfo.CurrentCulture;

                // Each GetModelName call runs a separate WMI query, so a non-matching model costs
                // two queries. A null result becomes empty, which fails both tests and falls to
                // the default texts.
                if ((GetModelName() ?? string.Empty).Contains("10T550") || (GetModelName() ?? string.Empty).Contains("10T360"))
                {
                    Title.Text = m_ResourceManager.GetString("POPUP_TITLE_10T550");
                    // The enlarged font size is set only in this branch. The other branch keeps
                    // the sizes from the XAML.
                    Title.FontSize = 15;
                    Content.Text = m_ResourceManager.GetString("POPUP_CONTENT_10T550");
                    Content.FontSize = 15;
                }
                else
                {
                    Title.Text = m_ResourceManager.GetString("POPUP_TITLE");
                    Content.Text = m_ResourceManager.GetString("POPUP_CONTENT");
                }
                ConfirmButtonText.Text = m_ResourceManager.GetString("BUTTON_CLOSE");
                ChkLabel.Content = m_ResourceManager.GetString("ChkLabel");
            }
            catch (Exception ex)
            {
                // Failures are only traced. Fields assigned before the exception keep their new
                // text.
                Trace.WriteLine("Exception : " + ex.ToString());
            }
        }

        public void Set_CurrentCultureTextForNoDaylight()
        {
            try
            {
                Thread.CurrentThread.CurrentCulture = CultureInfo.CurrentCulture;
                Title.Text = m_ResourceManager.GetString("POPUP_TITLE_DAYLIGHTMODE");
                Content.Text = m_ResourceManager.GetString("POPUP_CONTENT_DAYLIGHTMODE");
                ConfirmButtonText.Text = m_ResourceManager.GetString("BUTTON_CLOSE");
                // Hidden keeps the layout space, unlike Collapsed, and leaves the registry value
                // unchangeable from this window in this mode.
                ChkLabel.Visibility = Visibility.Hidden;
                ChkBox.Visibility = Visibility.Hidden;
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Exception : " + ex.ToString());
            }
        }

        private void AgreeGrid_MouseLeftButtonDown_1(object sender, MouseButtonEventArgs e)
        {
            // The button is drawn from three image slices (left, middle, right), so each state
            // swaps all three together.
            AgreeImgL.Source = new BitmapImage(new Uri("pack://application:,,,/Resources/popup_btn_default_press_l.png"));
            AgreeImgM.Source = new BitmapImage(new Uri("pack://application:,,,/Resources/popup_btn_default_press_m.png"));
            AgreeImgR.Source = new BitmapImage(new Uri("pack://application:,,,/Resources/popup_btn_default_press_r.png"));
        }

        private void AgreeGrid_MouseLeftButtonUp_1(object sender, MouseButtonEventArgs e)
        {
            // Closing happens on release, not on press, so the pressed images show first.
            Application.Current.Shutdown();
        }

        private void CloseBtn_MouseEnter_1(object sender, MouseEventArgs e)
        {
            // Hover, leave and press each load a fresh BitmapImage from the application's
            // resources.
            CloseBtn.Source = new BitmapImage(new Uri("pack://application:,,,/Resources/popup_close_r.png"));
        }

        private void CloseBtn_MouseLeave_1(object sender, MouseEventArgs e)
        {
            CloseBtn.Source = new BitmapImage(new Uri("pack://application:,,,/Resources/popup_close_n.png"));
        }

        private void CloseBtn_MouseDown_1(object sender, MouseButtonEventArgs e)
        {
            CloseBtn.Source = new BitmapImage(new Uri("pack://application:,,,/Resources/popup_close_d.png"));
        }

        private void CloseBtn_MouseLeftButtonUp_1(object sender, MouseButtonEventArgs e)
        {
            Application.Current.Shutdown();
        }

        private void AgreeGrid_MouseEnter_1(object sender, MouseEventArgs e)
        {
            AgreeImgL.Source = new BitmapImage(new Uri("pack://application:,,,/Resources/popup_btn_default_rollover_l.png"));
            AgreeImgM.Source = new BitmapImage(new Uri("pack://application:,,,/Resources/popup_btn_default_rollover_m.png"));
            AgreeImgR.Source = new BitmapImage(new Uri("pack://application:,,,/Resources/popup_btn_default_rollover_r.png"));
        }

        private void AgreeGrid_MouseLeave_1(object sender, MouseEventArgs e)
        {
            AgreeImgL.Source = new BitmapImage(new Uri("pack://application:,,,/Resources/popup_btn_default_normal_l.png"));
            AgreeImgM.Source = new BitmapImage(new Uri("pack://application:,,,/Resources/popup_btn_default_normal_m.png"));
            AgreeImgR.Source = new BitmapImage(new Uri("pack://application:,,,/Resources/popup_btn_default_normal_r.png"));
        }

        private void ChkBox_Checked(object sender, RoutedEventArgs e)
        {
            string keyName = @"Software\GALRALIO\ReaderMode";
            try
            {
                // OpenSubKey returns null if the key is absent. The exception that follows is
                // swallowed, so nothing is written and the key is never created here.
                RegistryKey key = Registry.CurrentUser.OpenSubKey(keyName, true);
                // Checked stores 1 and Unchecked stores 0, both as a DWORD under the same value
                // name.
                key.SetValue("IsPopUpDisabled", 1, RegistryValueKind.DWord);
                key.Close();
            }
            catch (Exception)
            {
            }
        }

        private void ChkBox_Unchecked(object sender, RoutedEventArgs e)
        {
            string keyName = @"Software\GALRALIO\ReaderMode";
            try
            {
                RegistryKey key = Registry.CurrentUser.OpenSubKey(keyName, true);
                key.SetValue("IsPopUpDisabled", 0, RegistryValueKind.DWord);
                key.Close();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// CharSet.Auto binds to the Unicode FindWindowW on current Windows.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr FindWindow(string strClassName, string strWindowName);

        private void Window_Loaded_1(object sender, RoutedEventArgs e)
        {
            // A null class name matches any top-level window whose title equals this string
            // exactly. Zero means no such window was found.
            int hWnd = (int)FindWindow(null, "BravaVo");
            if (hWnd != 0)
            {
                // The shift is 26 device-independent units on each axis, from the position set by
                // the XAML.
                Top += 26;
                Left += 26;
            }
        }
    }
}
