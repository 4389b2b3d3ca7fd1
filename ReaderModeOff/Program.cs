/*
 * Restarts a vendor reader-mode agent and tells its settings dialog to switch off. Any running
 * instance is killed first, then the agent is relaunched hidden from the 32-bit Program Files
 * folder. After a two-second wait, a custom message is posted to the dialog, which is found by one
 * of several localized captions. For certain model names read through WMI, a registry flag is set
 * before launch and deleted afterwards, so it exists only while the agent starts. Failures inside
 * the main try block are swallowed silently.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using System.Diagnostics;
using System.Threading;
using System.Management;

namespace ReaderModeOff
{
    class Program
    {

        //dll 함수 import

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr FindWindow(string strClassName, string strWindowName);

        [DllImport("user32.dll")]
        public static extern int SendMessage(int hWnd, uint Msg, int wParam, int lParam);

        [DllImport("user32.dll")]
        static extern bool PostMessage(int hWnd, uint Msg, int wParam, int lParam);


        //message code

        public const int WM_SYSCOMMAND = 0x112;
        public const int SC_CLOSE = 0xF060; //close 명령
        public const int WM_READERMODE_OFF = 0x0469;


        static void Main(string[] args)
        {
            //ReaderMode Agent를 강제 종료시킴
            Process[] ps = Process.GetProcessesByName("ReaderMode");
            // Only the first matching process is killed; any others with the same name keep
            // running.
            if (ps.Length > 0)
            {
                ps[0].Kill();
            }

            try
            {
                //10T550의 경우 IsLGNoticeDisabled를 1로 설정하여 
                //실행 시 메세지가 뜨지 않도록 함
                string modelName = GetModelName() ?? string.Empty;
                // Matches model names containing 10T550 except the -G and -M variants; when no
                // model is found, the empty string matches nothing.
                if (modelName.Contains("10T550") && !modelName.Contains("10T550-G") && !modelName.Contains("10T550-M"))
                {
                    //Read Mode가 적용되는 경로를 가져옴.
                    string UNIFORM_KEY = @"Software\LGE\ReaderMode";
                    try
                    {
                        // OpenSubKey returns null when the key is missing, so SetValue then throws
                        // and the empty catch skips setting the flag.
                        RegistryKey RK = Registry.CurrentUser.OpenSubKey(UNIFORM_KEY, true);
                        RK.SetValue("IsLGNoticeDisabled", 1, RegistryValueKind.DWord);
                        RK.Close();
                    }
                    catch (Exception)
                    {
                    }
                }
                //ReaderMode process를 실행함
                ProcessStartInfo startInfo = new ProcessStartInfo();
                // Resolves to the x86 folder for a 64-bit process or a 32-bit process on 64-bit
                // Windows, and to plain Program Files otherwise.
                string path = ProgramFilesx86();
                path = path + "\\SELSALIO Software\\SELSALIO Reader Mode";
                startInfo.FileName = path + "\\ReaderMode.exe";
                startInfo.WindowStyle = ProcessWindowStyle.Hidden;
                startInfo.CreateNoWindow = true;
                startInfo.WorkingDirectory = path;

                Process.Start(startInfo);

                // Gives the agent time to create its dialog; if it starts more slowly, no handle
                // is found and nothing is posted.
                Thread.Sleep(2000);

                string[] caption = { "高级设置", "Configurações avançadas", "Advanced Settings", "고급설정", "詳細設定" };
                int windowsHandle = 0;

                for (int i = 0; i < caption.Length; i++)
                {
                    // #32770 is the standard dialog window class; captions are tried in order and
                    // the first nonzero handle wins.
                    windowsHandle = (int)FindWindow("#32770", caption[i]);
                    if (windowsHandle > 0)
                    {
                        // PostMessage queues the message and returns without waiting for the agent
                        // to handle it.
                        PostMessage(windowsHandle, WM_READERMODE_OFF, 0, 0);
                        break;
                    }
                }

                if (modelName.Contains("10T550") && !modelName.Contains("10T550-G") && !modelName.Contains("10T550-M"))
                {
                    //Read Mode가 적용되는 경로를 가져옴.
                    string UNIFORM_KEY = @"Software\LGE\ReaderMode";
                    try
                    {
                        RegistryKey RK = Registry.CurrentUser.OpenSubKey(UNIFORM_KEY, true);
                        // Removes the flag set before launch, whether or not a dialog was found.
                        RK.DeleteValue("IsLGNoticeDisabled");
                        RK.Close();
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            catch (Exception)
            {
            }
            Thread.Sleep(500);
        }

        private static String ProgramFilesx86()
        {
            // PROCESSOR_ARCHITEW6432 is set only for 32-bit processes under WOW64, which detects
            // 64-bit Windows when IntPtr is 4 bytes.
            if (8 == IntPtr.Size
                || (!String.IsNullOrEmpty(Environment.GetEnvironmentVariable("PROCESSOR_ARCHITEW6432"))))
            {
                return Environment.GetEnvironmentVariable("ProgramFiles(x86)");
            }

            return Environment.GetEnvironmentVariable("ProgramFiles");
        }

        public static string GetModelName()
        {
            string queryString = "SELECT * FROM Win32_ComputerSystem";
            ManagementObjectSearcher objMOS = new ManagementObjectSearcher(queryString);
            ManagementObjectCollection objMOC = objMOS.Get();

            try
            {
                foreach (ManagementObject mo in objMOC)
                {
                    PropertyDataCollection PDC = mo.Properties;
                    var PDATA = PDC.GetEnumerator();
                    while (PDATA.MoveNext())
                    {
                        PropertyData data = PDATA.Current;
                        // Only the locally defined Model property counts; the first
                        // computer-system object that has one decides the result.
                        if (data.IsLocal && data.Name == "Model")
                        {
                            string mn = mo[data.Name].ToString();
                            objMOS.Dispose();
                            objMOC.Dispose();
                            return mn;
                        }
                    }
                }

                objMOS.Dispose();
                objMOC.Dispose();
                // Null when no object has a Model; Main turns null into an empty string before
                // matching.
                return null;
            }
            catch
            {
                objMOS.Dispose();
                objMOC.Dispose();
                return null;
            }

        }



    }
}
