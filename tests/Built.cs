using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using Xunit;

// The programs share Mono's registry and the running agents, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ReaderMode.Tests
{
    /// <summary>
    /// Starts the built programs under Mono as the README does.
    /// </summary>
    internal static class Built
    {
        public static string PathOf(string program)
        {
            return typeof(Built).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>().First(attribute => attribute.Key == program).Value;
        }

        /// <summary>
        /// A start of the program under Mono on a laptop whose DMI product name is model.
        /// </summary>
        public static ProcessStartInfo StartInfo(string program, string model, string arguments = "")
        {
            string dmiFolder = Path.Combine(Path.GetTempPath(), "ReaderMode.Tests.dmi");
            Directory.CreateDirectory(dmiFolder);
            File.WriteAllText(Path.Combine(dmiFolder, "product_name"), model + "\n");
            ProcessStartInfo startInfo = new ProcessStartInfo("mono", "\"" + PathOf(program) + "\" " + arguments);
            startInfo.UseShellExecute = false;
            startInfo.EnvironmentVariables["DMI_ID_DIR"] = dmiFolder;
            return startInfo;
        }

        public static void Run(ProcessStartInfo startInfo)
        {
            using (Process process = Process.Start(startInfo))
            {
                Assert.True(process.WaitForExit(60000), startInfo.Arguments + " did not end");
            }
        }
    }
}
