/*
 * Runs ReaderModeOff against an agent program kept in a Program Files (x86) folder beside the
 * build, found through the ProgramFiles(x86) variable, and watches the agent's log, its processes
 * and a registry flag. WaitFor polls a condition and StopAgents kills every process named
 * ReaderMode, so each test starts and ends with none running. One test starts an agent, runs the
 * program and expects the old agent gone, exactly one new one running and the log ending in
 * "reader mode off"; the other checks for which model the notice flag survives.
 */
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Microsoft.Win32;
using Xunit;

namespace ReaderMode.Tests
{
    /// <summary>
    /// ReaderModeOff with the agent stand-in that its build puts under "Program Files (x86)", on
    /// the X display that DISPLAY names.
    /// </summary>
    public class ReaderModeOffTests
    {
        private const string UniformKey = @"Software\LGE\ReaderMode";
        private const string NoticeFlag = "IsLGNoticeDisabled";

        /// <summary>
        /// The agent sits in a folder beside the built ReaderModeOff, not in the system's own
        /// Program Files.
        /// </summary>
        private static readonly string ProgramFilesX86 = Path.Combine(Path.GetDirectoryName(Built.PathOf("ReaderModeOff")), "Program Files (x86)");
        private static readonly string AgentFolder = Path.Combine(ProgramFilesX86, "SELSALIO Software", "SELSALIO Reader Mode");
        private static readonly string AgentLog = Path.Combine(AgentFolder, "ReaderMode.log");

        private static void Run(string model)
        {
            ProcessStartInfo startInfo = Built.StartInfo("ReaderModeOff", model);
            // Points the program at that folder, so it starts and stops this agent.
            startInfo.EnvironmentVariables["ProgramFiles(x86)"] = ProgramFilesX86;
            Built.Run(startInfo);
        }

        private static string[] ReadLog()
        {
            // Empty when the agent has not written a log yet.
            return File.Exists(AgentLog) ? File.ReadAllLines(AgentLog) : new string[0];
        }

        private static void WaitFor(System.Func<bool> condition, string what)
        {
            // Polls at most 100 times, 100 ms apart, about ten seconds in all; the final check
            // after the loop decides the result.
            for (int i = 0; i < 100 && !condition(); i++)
            {
                Thread.Sleep(100);
            }
            Assert.True(condition(), what);
        }

        /// <summary>
        /// Kills every running agent by its process id and waits until Mono no longer lists it.
        /// </summary>
        private static void StopAgents()
        {
            foreach (Process agent in Process.GetProcessesByName("ReaderMode"))
            {
                try
                {
                    // Kill can throw when the process has already ended, which is ignored here.
                    agent.Kill();
                }
                catch (System.Exception)
                {
                }
            }
            WaitFor(() => Process.GetProcessesByName("ReaderMode").Length == 0, "an agent is still listed");
        }

        [Fact]
        public void RestartsTheAgentAndSwitchesReaderModeOff()
        {
            StopAgents();
            // Deleting the log first means every line read afterwards comes from this test's
            // agents.
            File.Delete(AgentLog);
            ProcessStartInfo startInfo = new ProcessStartInfo(Path.Combine(AgentFolder, "ReaderMode.exe"));
            startInfo.UseShellExecute = false;
            startInfo.WorkingDirectory = AgentFolder;
            try
            {
                using (Process agent = Process.Start(startInfo))
                {
                    WaitFor(() => ReadLog().Contains("reader mode on"), "the agent did not start");

                    Run("15Z960-G.AA7SK");

                    // The agent started here must end within five seconds of the program's run.
                    Assert.True(agent.WaitForExit(5000), "the running agent was not killed");
                    Process[] agents = Process.GetProcessesByName("ReaderMode");
                    Assert.Single(agents);
                    // A different process id shows that the remaining agent was started anew
                    // rather than left running.
                    Assert.NotEqual(agent.Id, agents[0].Id);
                    Assert.Equal("reader mode off", ReadLog().Last());
                }
            }
            finally
            {
                StopAgents();
            }
        }

        /// <summary>
        /// Sets the flag to a DWORD 0, runs the program, and returns the flag's value afterwards,
        /// or null when the program deleted it.
        /// </summary>
        private static object RunWithNoticeFlagAtZero(string model)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(UniformKey))
            {
                key.SetValue(NoticeFlag, 0, RegistryValueKind.DWord);
            }
            try
            {
                Run(model);
            }
            finally
            {
                // Stops any agent that the program started, even when the run fails.
                StopAgents();
            }
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(UniformKey))
            {
                return key.GetValue(NoticeFlag);
            }
        }

        [Fact]
        public void OnlyAPlain10T550LeavesTheNoticeFlagDeleted()
        {
            StopAgents();
            // Model 10T550-K.AH10K is expected to leave the flag deleted, while 10T550-G.AH10K
            // keeps it at 0.
            Assert.Null(RunWithNoticeFlagAtZero("10T550-K.AH10K"));
            Assert.Equal(0, RunWithNoticeFlagAtZero("10T550-G.AH10K"));
        }
    }
}
