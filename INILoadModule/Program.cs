/*
 * Reads display-tuning numbers (gamma, brightness and contrast per color channel, plus a system
 * brightness and an interface value) from an INI file beside the executable, and copies them as
 * DWORD values into per-user registry keys. The INI section is the first token of the machine's
 * model string, which comes from WMI. Any key missing from that section falls back to a built-in
 * default. Main runs readINIFile and then setRegistry, and the order matters because setRegistry
 * only writes the static arrays and flags that readINIFile fills. Two extra value sets are read
 * and written only when the model token contains particular substrings.
 */
using System;
using System.Management;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using Microsoft.Win32;
using System.Diagnostics;

namespace INILoadModule
{
    /// <summary>
    /// All state is static and shared between readINIFile and setRegistry; the shown code never
    /// creates an instance.
    /// </summary>
    class Program
    {


        /// <summary>
        /// Indexes into the ten-slot arrays values, Movievalues and Brightvalues; each index means
        /// the same slot in all three, and SYSTEM_BRIGHTNESS (9) is the last, which is why the
        /// arrays have length 10.
        /// </summary>
        const int IGFX_REDGAMMA = 0;
        const int IGFX_GREENGAMMA = 1;
        const int IGFX_BLUEGAMMA = 2;
        const int IGFX_REDBRIGHTNESS = 3;
        const int IGFX_GREENBRIGHTNESS = 4;
        const int IGFX_BLUEBRIGHTNESS = 5;
        const int IGFX_REDCONTRAST = 6;
        const int IGFX_GREENCONTRAST = 7;
        const int IGFX_BLUECONTRAST = 8;
        const int SYSTEM_BRIGHTNESS = 9;

        /// <summary>
        /// Fallbacks used when a key is absent from the INI section or reads as -100; the same
        /// defaults serve the base, movie and bright sets. A negative value such as -40 is stored
        /// in the registry as the DWORD bit pattern of the signed int.
        /// </summary>
        const int IGFX_REDGAMMA_READERMODE_DEFAULT = 10;
        const int IGFX_GREENGAMMA_READERMODE_DEFAULT = 10;
        const int IGFX_BLUEGAMMA_READERMODE_DEFAULT = 10;
        const int IGFX_REDBRIGHTNESS_READERMODE_DEFAULT = 0;
        const int IGFX_GREENBRIGHTNESS_READERMODE_DEFAULT = 0;
        const int IGFX_BLUEBRIGHTNESS_READERMODE_DEFAULT = -40;
        const int IGFX_REDCONTRAST_READERMODE_DEFAULT = 50;
        const int IGFX_GREENCONTRAST_READERMODE_DEFAULT = 50;
        const int IGFX_BLUECONTRAST_READERMODE_DEFAULT = 50;
        const int SYSTEM_BRIGHTNESS_READERMODE_DEFAULT = 50;
        const int MTV_INTERFACE_DEFAULT = 0;

        /// <summary>
        /// Set by readINIFile from the model token and read by setRegistry to decide whether the
        /// MovieDefault and BrightDefault keys are written; both start false and are only ever set
        /// to true.
        /// </summary>
        private static bool bIsMovieModeSupport = false;
        private static bool bIsBrightModeSupport = false;

        /// <summary>
        /// Base, movie and bright value sets, indexed by the IGFX_* and SYSTEM_BRIGHTNESS
        /// constants. Movievalues and Brightvalues stay all zero unless their flag is set, and in
        /// that case setRegistry does not write them either.
        /// </summary>
        private static int[] values = new int[10];
        private static int[] Movievalues = new int[10];
        private static int[] Brightvalues = new int[10];

        /// <summary>
        /// A single interface value that setRegistry writes into all three registry keys; the movie
        /// and bright sets have no separate copy of it.
        /// </summary>
        private static int MTV_InterfaceValue = 0;

        /// <summary>
        /// Sentinel that IniReadValue returns for a missing key. Every caller parses this string
        /// back into the int form, so an INI entry whose value is literally -100 cannot be told
        /// apart from a missing one and gets the default.
        /// </summary>
        private const string RESULT_FAIL = "-100";
        private const int RESULT_FAIL_VALUE = -100;

        /// <summary>
        /// Win32 INI reader: copies the value of key in section from filePath into retVal, up to
        /// size characters, and returns how many characters were copied, using def when the key is
        /// absent.
        /// </summary>
        [DllImport("kernel32")]


        private static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);
        /// <summary>
        /// Full path of the INI file. readINIFile sets it before any IniReadValue call, because
        /// IniReadValue passes it straight to GetPrivateProfileString.
        /// </summary>
        public static string path;

        /// <summary>
        /// Entry point. An exception thrown while reading stops the run before setRegistry, so
        /// nothing is written. An exception inside setRegistry leaves the keys written up to that
        /// point in place. Either way the exception is only traced.
        /// </summary>
        static void Main(string[] args)
        {
            try
            {
                
                // Only args[0] is checked, and the comparison is case-sensitive. /MTV makes the
                // process exit without touching the file or the registry; any other first argument
                // is ignored.
                if (args.Length <= 0 || args[0] != "/MTV")
                {
                    readINIFile();
                    setRegistry();
                }
           }
            catch (Exception ex)
            {
                // The process still ends normally after this, so a failure shows only in trace
                // output.
                Trace.WriteLine("Exception : " + ex.ToString());
            }
        }
        /// <summary>
        /// Writes the base set to the Default subkey under the current user, then writes the movie
        /// and bright sets to their own subkeys when flagged. Each key gets the same eleven value
        /// names, MTV_INTERFACE plus the ten array slots. Returns 0 on every path that doesn't
        /// throw.
        /// </summary>
        public static int setRegistry()
        {
            // CreateSubKey opens the key if it already exists and creates it otherwise, so
            // repeated runs overwrite values in place.
            RegistryKey key = Registry.CurrentUser.CreateSubKey("Software\\GALRALIO\\ReaderMode\\Default", RegistryKeyPermissionCheck.ReadWriteSubTree);
            key.SetValue("MTV_INTERFACE", MTV_InterfaceValue, RegistryValueKind.DWord);
            key.SetValue("IGFX_REDGAMMA", values[IGFX_REDGAMMA], RegistryValueKind.DWord);
            key.SetValue("IGFX_GREENGAMMA", values[IGFX_GREENGAMMA], RegistryValueKind.DWord);
            key.SetValue("IGFX_BLUEGAMMA", values[IGFX_BLUEGAMMA], RegistryValueKind.DWord);
            key.SetValue("IGFX_REDBRIGHTNESS", values[IGFX_REDBRIGHTNESS], RegistryValueKind.DWord);
            key.SetValue("IGFX_GREENBRIGHTNESS", values[IGFX_GREENBRIGHTNESS], RegistryValueKind.DWord);
            key.SetValue("IGFX_BLUEBRIGHTNESS", values[IGFX_BLUEBRIGHTNESS], RegistryValueKind.DWord);
            key.SetValue("IGFX_REDCONTRAST", values[IGFX_REDCONTRAST], RegistryValueKind.DWord);
            // Blue contrast is written before green contrast here, unlike the index order; only
            // the value names decide where data lands, so the order has no effect.
            key.SetValue("IGFX_BLUECONTRAST", values[IGFX_BLUECONTRAST], RegistryValueKind.DWord);
            key.SetValue("IGFX_GREENCONTRAST", values[IGFX_GREENCONTRAST], RegistryValueKind.DWord);
            key.SetValue("SYSTEM_BRIGHTNESS", values[SYSTEM_BRIGHTNESS], RegistryValueKind.DWord);
            key.Close();

            // Movie values go to a separate key, and only when readINIFile found the movie
            // substring in the model token; otherwise any existing MovieDefault key is left as it
            // was.
            if(bIsMovieModeSupport)
            {
                RegistryKey key2 = Registry.CurrentUser.CreateSubKey("Software\\GALRALIO\\ReaderMode\\MovieDefault", RegistryKeyPermissionCheck.ReadWriteSubTree);
                key2.SetValue("MTV_INTERFACE", MTV_InterfaceValue, RegistryValueKind.DWord);
                key2.SetValue("IGFX_REDGAMMA", Movievalues[IGFX_REDGAMMA], RegistryValueKind.DWord);
                key2.SetValue("IGFX_GREENGAMMA", Movievalues[IGFX_GREENGAMMA], RegistryValueKind.DWord);
                key2.SetValue("IGFX_BLUEGAMMA", Movievalues[IGFX_BLUEGAMMA], RegistryValueKind.DWord);
                key2.SetValue("IGFX_REDBRIGHTNESS", Movievalues[IGFX_REDBRIGHTNESS], RegistryValueKind.DWord);
                key2.SetValue("IGFX_GREENBRIGHTNESS", Movievalues[IGFX_GREENBRIGHTNESS], RegistryValueKind.DWord);
                key2.SetValue("IGFX_BLUEBRIGHTNESS", Movievalues[IGFX_BLUEBRIGHTNESS], RegistryValueKind.DWord);
                key2.SetValue("IGFX_REDCONTRAST", Movievalues[IGFX_REDCONTRAST], RegistryValueKind.DWord);
                key2.SetValue("IGFX_BLUECONTRAST", Movievalues[IGFX_BLUECONTRAST], RegistryValueKind.DWord);
                key2.SetValue("IGFX_GREENCONTRAST", Movievalues[IGFX_GREENCONTRAST], RegistryValueKind.DWord);
                key2.SetValue("SYSTEM_BRIGHTNESS", Movievalues[SYSTEM_BRIGHTNESS], RegistryValueKind.DWord);
                key2.Close();
            }

            // Same pattern, gated on bIsBrightModeSupport. A model token can contain both
            // substrings, in which case all three keys are written.
            if(bIsBrightModeSupport)
            {
                RegistryKey key3 = Registry.CurrentUser.CreateSubKey("Software\\GALRALIO\\ReaderMode\\BrightDefault", RegistryKeyPermissionCheck.ReadWriteSubTree);
                key3.SetValue("MTV_INTERFACE", MTV_InterfaceValue, RegistryValueKind.DWord);
                key3.SetValue("IGFX_REDGAMMA", Brightvalues[IGFX_REDGAMMA], RegistryValueKind.DWord);
                key3.SetValue("IGFX_GREENGAMMA", Brightvalues[IGFX_GREENGAMMA], RegistryValueKind.DWord);
                key3.SetValue("IGFX_BLUEGAMMA", Brightvalues[IGFX_BLUEGAMMA], RegistryValueKind.DWord);
                key3.SetValue("IGFX_REDBRIGHTNESS", Brightvalues[IGFX_REDBRIGHTNESS], RegistryValueKind.DWord);
                key3.SetValue("IGFX_GREENBRIGHTNESS", Brightvalues[IGFX_GREENBRIGHTNESS], RegistryValueKind.DWord);
                key3.SetValue("IGFX_BLUEBRIGHTNESS", Brightvalues[IGFX_BLUEBRIGHTNESS], RegistryValueKind.DWord);
                key3.SetValue("IGFX_REDCONTRAST", Brightvalues[IGFX_REDCONTRAST], RegistryValueKind.DWord);
                key3.SetValue("IGFX_BLUECONTRAST", Brightvalues[IGFX_BLUECONTRAST], RegistryValueKind.DWord);
                key3.SetValue("IGFX_GREENCONTRAST", Brightvalues[IGFX_GREENCONTRAST], RegistryValueKind.DWord);
                key3.SetValue("SYSTEM_BRIGHTNESS", Brightvalues[SYSTEM_BRIGHTNESS], RegistryValueKind.DWord);
                key3.Close();
            }

            return 0;
        }

        /// <summary>
        /// Locates the INI file, derives the section name from the model, then fills the base set.
        /// The model token then decides which optional sets are read, using keys prefixed with
        /// MOVIE_ and BRIGHT_ from the same section. Each key follows one rule: any value other
        /// than -100 is used, and a missing value falls back to its default. A non-integer string
        /// makes Convert.ToInt32 throw out of this method.
        /// </summary>
        public static int readINIFile()
        {
            // The INI path is built from the running executable's own location, so the file is
            // expected in the same folder.
            string strpath = Assembly.GetExecutingAssembly().Location;
            // The INI file is found only when the executable is named exactly INILoadModule.exe.
            // Replace is case-sensitive, and under any other name it leaves the path unchanged.
            strpath = strpath.Replace("INILoadModule.exe", "ReaderMode.ini");
            path = strpath;

            string strTemp;
            string[] mArray;
            // A null model, returned when WMI yields no Model property or throws, becomes an empty
            // string, so the Split below always has a string to work on.
            strTemp = GetModelName() ?? string.Empty;
            char[] delimiterChars = { ' ', ',', '.', ':', '\t', '-' };
            // Split keeps empty entries, so mArray always has at least one element and mArray[0]
            // exists. For example, a model of "ABC-123 X" becomes ["ABC", "123", "X"], and the
            // section name is "ABC". A model that starts with a delimiter gives an empty first
            // token.
            mArray = strTemp.Split(delimiterChars);
            // The first token serves both as the INI section name for every lookup and as the text
            // tested for the optional substrings below.
            strTemp = mArray[0];

            // Holds each parsed value inside the conditions below, so one variable is reused for
            // every key.
            int nTemp = 0;         


            // The assignment sits inside the condition. IniReadValue returns either the stored
            // text or "-100", Convert.ToInt32 parses it, and nTemp keeps the result for the
            // branch. For example, MTV_INTERFACE=3 gives 3, while a missing key gives -100 and so
            // the default 0.
            if (RESULT_FAIL_VALUE != (nTemp = Convert.ToInt32(IniReadValue(strTemp, "MTV_INTERFACE"))))
            {
                MTV_InterfaceValue = nTemp;
            }
            else
            {
                MTV_InterfaceValue = MTV_INTERFACE_DEFAULT;
            }
            if (RESULT_FAIL_VALUE != (nTemp = Convert.ToInt32(IniReadValue(strTemp, "IGFX_REDGAMMA"))))
            {
                values[IGFX_REDGAMMA] = nTemp;
            }
            else
            {
                values[IGFX_REDGAMMA] = IGFX_REDGAMMA_READERMODE_DEFAULT;
            }

            if (RESULT_FAIL_VALUE != (nTemp = Convert.ToInt32(IniReadValue(strTemp, "IGFX_GREENGAMMA"))))
            {
                values[IGFX_GREENGAMMA] = nTemp;
            }
            else
            {
                values[IGFX_GREENGAMMA] = IGFX_GREENGAMMA_READERMODE_DEFAULT;
            }
            if (RESULT_FAIL_VALUE != (nTemp = Convert.ToInt32(IniReadValue(strTemp, "IGFX_BLUEGAMMA"))))
            {
                values[IGFX_BLUEGAMMA] = nTemp;
            }
            else
            {
                values[IGFX_BLUEGAMMA] = IGFX_BLUEGAMMA_READERMODE_DEFAULT;
            }
            if (RESULT_FAIL_VALUE != (nTemp = Convert.ToInt32(IniReadValue(strTemp, "IGFX_REDBRIGHTNESS"))))
            {
                values[IGFX_REDBRIGHTNESS] = nTemp;
            }
            else
            {
                values[IGFX_REDBRIGHTNESS] = IGFX_REDBRIGHTNESS_READERMODE_DEFAULT;
            }
            if (RESULT_FAIL_VALUE != (nTemp = Convert.ToInt32(IniReadValue(strTemp, "IGFX_GREENBRIGHTNESS"))))
            {
                values[IGFX_GREENBRIGHTNESS] = nTemp;
            }
            else
            {
                values[IGFX_GREENBRIGHTNESS] = IGFX_GREENBRIGHTNESS_READERMODE_DEFAULT;
            }
            if (RESULT_FAIL_VALUE != (nTemp = Convert.ToInt32(IniReadValue(strTemp, "IGFX_BLUEBRIGHTNESS"))))
            {
                values[IGFX_BLUEBRIGHTNESS] = nTemp;
            }
            else
            {
                values[IGFX_BLUEBRIGHTNESS] = IGFX_BLUEBRIGHTNESS_READERMODE_DEFAULT;
            }
            if (RESULT_FAIL_VALUE != (nTemp = Convert.ToInt32(IniReadValue(strTemp, "IGFX_REDCONTRAST"))))
            {
                values[IGFX_REDCONTRAST] = nTemp;
            }
            else
            {
                values[IGFX_REDCONTRAST] = IGFX_REDCONTRAST_READERMODE_DEFAULT;
            }

            if (RESULT_FAIL_VALUE != (nTemp = Convert.ToInt32(IniReadValue(strTemp, "IGFX_BLUECONTRAST"))))
            {
                values[IGFX_BLUECONTRAST] = nTemp;
            }
            else
            {
                values[IGFX_BLUECONTRAST] = IGFX_BLUECONTRAST_READERMODE_DEFAULT;
            }
            if (RESULT_FAIL_VALUE != (nTemp = Convert.ToInt32(IniReadValue(strTemp, "IGFX_GREENCONTRAST"))))
            {
                values[IGFX_GREENCONTRAST] = nTemp;
            }
            else
            {
                values[IGFX_GREENCONTRAST] = IGFX_GREENCONTRAST_READERMODE_DEFAULT;
            }
            if (RESULT_FAIL_VALUE != (nTemp = Convert.ToInt32(IniReadValue(strTemp, "SYSTEM_BRIGHTNESS"))))
            {
                values[SYSTEM_BRIGHTNESS] = nTemp;
            }
            else
            {
                values[SYSTEM_BRIGHTNESS] = SYSTEM_BRIGHTNESS_READERMODE_DEFAULT;
            }

           // The substring tests are case-sensitive and run on the token, so any token that merely
           // contains the text also matches. The flags are decided only after the base set has
           // been read.
           if ( strTemp.Contains("15Z960"))
           {
                bIsMovieModeSupport = true;
            }
         
            if ( strTemp.Contains("15U560"))
            {
                bIsBrightModeSupport = true;
            }


            // Movie keys are the base key names with a MOVIE_ prefix. A missing movie key falls
            // back to the built-in default, not to the base value read above.
            if (bIsMovieModeSupport)
            {
                if (RESULT_FAIL_VALUE != (nTemp = Convert.ToInt32(IniReadValue(strTemp, "MOVIE_IGFX_REDGAMMA"))))
                {
                    Movievalues[IGFX_REDGAMMA] = nTemp;
                }
                else
                {
                    Movievalues[IGFX_REDGAMMA] = IGFX_REDGAMMA_READERMODE_DEFAULT;
                }

                if (RESULT_FAIL_VALUE != (nTemp = Convert.ToInt32(IniReadValue(strTemp, "MOVIE_IGFX_GREENGAMMA"))))
                {
                    Movievalues[IGFX_GREENGAMMA] = nTemp;
                }
                else
                {
                    Movievalues[IGFX_GREENGAMMA] = IGFX_GREENGAMMA_READERMODE_DEFAULT;
                }
                if (RESULT_FAIL_VALUE != (nTemp = Convert.ToInt32(IniReadValue(strTemp, "MOVIE_IGFX_BLUEGAMMA"))))
                {
                    Movievalues[IGFX_BLUEGAMMA] = nTemp;
                }
                else
                {
                    Movievalues[IGFX_BLUEGAMMA] = IGFX_BLUEGAMMA_READERMODE_DEFAULT;
                }
                if (RESULT_FAIL_VALUE != (nTemp = Convert.ToInt32(IniReadValue(strTemp, "MOVIE_IGFX_REDBRIGHTNESS"))))
                {
                    Movievalues[IGFX_REDBRIGHTNESS] = nTemp;
                }
                else
                {
                    Movievalues[IGFX_REDBRIGHTNESS] = IGFX_REDBRIGHTNESS_READERMODE_DEFAULT;
                }
                if (RESULT_FAIL_VALUE != (nTemp = Convert.ToInt32(IniReadValue(strTemp, "MOVIE_IGFX_GREENBRIGHTNESS"))))
                {
                    Movievalues[IGFX_GREENBRIGHTNESS] = nTemp;
                }
                else
                {
                    Movievalues[IGFX_GREENBRIGHTNESS] = IGFX_GREENBRIGHTNESS_READERMODE_DEFAULT;
                }
                if (RESULT_FAIL_VALUE != (nTemp = Convert.ToInt32(IniReadValue(strTemp, "MOVIE_IGFX_BLUEBRIGHTNESS"))))
                {
                    Movievalues[IGFX_BLUEBRIGHTNESS] = nTemp;
                }
                else
                {
                    Movievalues[IGFX_BLUEBRIGHTNESS] = IGFX_BLUEBRIGHTNESS_READERMODE_DEFAULT;
                }
                if (RESULT_FAIL_VALUE != (nTemp = Convert.ToInt32(IniReadValue(strTemp, "MOVIE_IGFX_REDCONTRAST"))))
                {
                    Movievalues[IGFX_REDCONTRAST] = nTemp;
                }
                else
                {
                    Movievalues[IGFX_REDCONTRAST] = IGFX_REDCONTRAST_READERMODE_DEFAULT;
                }

                if (RESULT_FAIL_VALUE != (nTemp = Convert.ToInt32(IniReadValue(strTemp, "MOVIE_IGFX_BLUECONTRAST"))))
                {
                    Movievalues[IGFX_BLUECONTRAST] = nTemp;
                }
                else
                {
                    Movievalues[IGFX_BLUECONTRAST] = IGFX_BLUECONTRAST_READERMODE_DEFAULT;
                }
                if (RESULT_FAIL_VALUE != (nTemp = Convert.ToInt32(IniReadValue(strTemp, "MOVIE_IGFX_GREENCONTRAST"))))
                {
                    Movievalues[IGFX_GREENCONTRAST] = nTemp;
                }
                else
                {
                    Movievalues[IGFX_GREENCONTRAST] = IGFX_GREENCONTRAST_READERMODE_DEFAULT;
                }
                if (RESULT_FAIL_VALUE != (nTemp = Convert.ToInt32(IniReadValue(strTemp, "MOVIE_SYSTEM_BRIGHTNESS"))))
                {
                    Movievalues[SYSTEM_BRIGHTNESS] = nTemp;
                }
                else
                {
                    Movievalues[SYSTEM_BRIGHTNESS] = SYSTEM_BRIGHTNESS_READERMODE_DEFAULT;
                }

            }

            // Bright keys use the BRIGHT_ prefix and follow the same fallback rule as the movie
            // keys.
            if (bIsBrightModeSupport)
            {
                if (RESULT_FAIL_VALUE != (nTemp = Convert.ToInt32(IniReadValue(strTemp, "BRIGHT_IGFX_REDGAMMA"))))
                {
                    Brightvalues[IGFX_REDGAMMA] = nTemp;
                }
                else
                {
                    Brightvalues[IGFX_REDGAMMA] = IGFX_REDGAMMA_READERMODE_DEFAULT;
                }

                if (RESULT_FAIL_VALUE != (nTemp = Convert.ToInt32(IniReadValue(strTemp, "BRIGHT_IGFX_GREENGAMMA"))))
                {
                    Brightvalues[IGFX_GREENGAMMA] = nTemp;
                }
                else
                {
                    Brightvalues[IGFX_GREENGAMMA] = IGFX_GREENGAMMA_READERMODE_DEFAULT;
                }
                if (RESULT_FAIL_VALUE != (nTemp = Convert.ToInt32(IniReadValue(strTemp, "BRIGHT_IGFX_BLUEGAMMA"))))
                {
                    Brightvalues[IGFX_BLUEGAMMA] = nTemp;
                }
                else
                {
                    Brightvalues[IGFX_BLUEGAMMA] = IGFX_BLUEGAMMA_READERMODE_DEFAULT;
                }
                if (RESULT_FAIL_VALUE != (nTemp = Convert.ToInt32(IniReadValue(strTemp, "BRIGHT_IGFX_REDBRIGHTNESS"))))
                {
                    Brightvalues[IGFX_REDBRIGHTNESS] = nTemp;
                }
                else
                {
                    Brightvalues[IGFX_REDBRIGHTNESS] = IGFX_REDBRIGHTNESS_READERMODE_DEFAULT;
                }
                if (RESULT_FAIL_VALUE != (nTemp = Convert.ToInt32(IniReadValue(strTemp, "BRIGHT_IGFX_GREENBRIGHTNESS"))))
                {
                    Brightvalues[IGFX_GREENBRIGHTNESS] = nTemp;
                }
                else
                {
                    Brightvalues[IGFX_GREENBRIGHTNESS] = IGFX_GREENBRIGHTNESS_READERMODE_DEFAULT;
                }
                if (RESULT_FAIL_VALUE != (nTemp = Convert.ToInt32(IniReadValue(strTemp, "BRIGHT_IGFX_BLUEBRIGHTNESS"))))
                {
                    Brightvalues[IGFX_BLUEBRIGHTNESS] = nTemp;
                }
                else
                {
                    Brightvalues[IGFX_BLUEBRIGHTNESS] = IGFX_BLUEBRIGHTNESS_READERMODE_DEFAULT;
                }
                if (RESULT_FAIL_VALUE != (nTemp = Convert.ToInt32(IniReadValue(strTemp, "BRIGHT_IGFX_REDCONTRAST"))))
                {
                    Brightvalues[IGFX_REDCONTRAST] = nTemp;
                }
                else
                {
                    Brightvalues[IGFX_REDCONTRAST] = IGFX_REDCONTRAST_READERMODE_DEFAULT;
                }

                if (RESULT_FAIL_VALUE != (nTemp = Convert.ToInt32(IniReadValue(strTemp, "BRIGHT_IGFX_BLUECONTRAST"))))
                {
                    Brightvalues[IGFX_BLUECONTRAST] = nTemp;
                }
                else
                {
                    Brightvalues[IGFX_BLUECONTRAST] = IGFX_BLUECONTRAST_READERMODE_DEFAULT;
                }
                if (RESULT_FAIL_VALUE != (nTemp = Convert.ToInt32(IniReadValue(strTemp, "BRIGHT_IGFX_GREENCONTRAST"))))
                {
                    Brightvalues[IGFX_GREENCONTRAST] = nTemp;
                }
                else
                {
                    Brightvalues[IGFX_GREENCONTRAST] = IGFX_GREENCONTRAST_READERMODE_DEFAULT;
                }
                if (RESULT_FAIL_VALUE != (nTemp = Convert.ToInt32(IniReadValue(strTemp, "BRIGHT_SYSTEM_BRIGHTNESS"))))
                {
                    Brightvalues[SYSTEM_BRIGHTNESS] = nTemp;
                }
                else
                {
                    Brightvalues[SYSTEM_BRIGHTNESS] = SYSTEM_BRIGHTNESS_READERMODE_DEFAULT;
                }

            }


            // Always 0; errors surface only as exceptions.
            return 0;
        }

        /// <summary>
        /// Reads one key from the given section of the file at path. GetPrivateProfileString
        /// returns 0 when the key is absent, when its value is empty, or when the file cannot be
        /// read, and all three cases yield the "-100" sentinel.
        /// </summary>
        public static string IniReadValue(string Section, string Key)
        {
            // Capacity 255 matches the size passed below; the API copies at most size minus one
            // characters plus a terminator, so longer values come back truncated.
            StringBuilder temp = new StringBuilder(255);
            int i = GetPrivateProfileString(Section, Key, "", temp, 255, path);
            if (i == 0)
            {
                return RESULT_FAIL;
            }
            // The text comes back unparsed; callers convert it with Convert.ToInt32.
            return temp.ToString();
        }

        /// <summary>
        /// Queries WMI's Win32_ComputerSystem class and returns the Model property of the first
        /// instance that has one. Returns null when no instance has it or when enumeration throws.
        /// The searcher and collection are disposed on each return path.
        /// </summary>
        public static string GetModelName()
        {
            string query = "SELECT * FROM Win32_ComputerSystem";
            
            ManagementObjectSearcher searcher = new ManagementObjectSearcher(query);
            ManagementObjectCollection queryCollection = searcher.Get();

            try
            {
                // The first object carrying a local Model property ends the search; later objects
                // are not examined.
                foreach (ManagementObject m in queryCollection)
                {
                    PropertyDataCollection propCollection = m.Properties;
                    foreach (PropertyData prop in propCollection)
                    {
                        // IsLocal is true for properties declared on the class itself rather than
                        // inherited, and the Model name check applies only to those.
                        if (prop.IsLocal)
                        {
                            if (prop.Name == "Model")
                            {
                                // Indexing m by name fetches the property value. If that value is
                                // null, ToString throws and the catch below returns null.
                                string model = m[prop.Name].ToString();
                                searcher.Dispose();
                                queryCollection.Dispose();
                                return model;
                            }


                        }
                    }
                }
                // Reached when no object had a local Model property; readINIFile turns the null
                // into an empty model string.
                searcher.Dispose();
                queryCollection.Dispose();
                return null;
            }
            catch
            {
                // Any exception while enumerating or reading properties is swallowed here and
                // reported as null, so readINIFile goes on with an empty section name.
                searcher.Dispose();
                queryCollection.Dispose();
                return null;
            }
        }
    }
}
