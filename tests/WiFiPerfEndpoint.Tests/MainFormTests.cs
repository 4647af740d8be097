/*
 * Checks the running MainForm, shared through the Program collection fixture, by reading its
 * labels on the UI thread and calling its methods directly. The tests cover the state after
 * start-up, resource lookup for another culture, stopping and restarting the bundled server, the
 * network-availability handler, and how plain-text server output is traced. All tests share one
 * form and its servers, so a test that stops a server has to leave it serving again before it
 * ends.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Resources;
using System.Threading;
using Xunit;

namespace WiFiPerfEndpoint.Tests
{
    /// <summary>
    /// The collection gives every class in it the same ProgramFixture, and xUnit runs the classes
    /// of one collection one after another, not in parallel.
    /// </summary>
    [Collection("Program")]
    public class MainFormTests
    {
        private readonly ProgramFixture program;

        public MainFormTests(ProgramFixture program)
        {
            this.program = program;
        }

        [Fact]
        public void StartShowsNetworkIpPortAndReady()
        {
            Assert.Equal(ProgramFixture.Ssid, program.Label("txtSSID"));
            Assert.NotEmpty(program.Label("txtIPAddress"));
            Assert.Equal("5201", program.Label("txtPort"));
            Assert.Equal("YES", program.Label("txtYesNo"));
        }

        [Fact]
        public void ResourcesOfAnotherCultureFallBackToTheProgramsOwn()
        {
            // No satellite assembly is embedded, so MainForm's assembly resolver must let the lookup
            // fall back to the neutral resources.
            ResourceManager resources = new ResourceManager("WiFiPerfEndpoint.Properties.Resources", typeof(MainForm).Assembly);
            Assert.NotNull(resources.GetObject("background", new CultureInfo("de-DE")));
        }

        [Fact]
        public void BundledServerIsWrittenServesAndStopsWithNoneLeft()
        {
            // Once the program has started, the bundled server file must exist in a
            // WiFiPerfEndpoint folder under the common application data folder.
            Assert.True(File.Exists(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "/WiFiPerfEndpoint/wifiperf_endpoint.exe"));
            ProgramFixture.WaitForPort(5201);

            program.Form.stopiPerfServer();
            // Stopping is checked by process name, so no process named wifiperf_endpoint may
            // remain.
            ProgramFixture.WaitUntil(() => Process.GetProcessesByName("wifiperf_endpoint").Length == 0);

            // The restart that MainForm runs on a listener error serves both ports again.
            new Thread(program.Form.reStartIPerfServer).Start();
            ProgramFixture.WaitForPort(5201);
            ProgramFixture.WaitForPort(5208);
        }

        [Fact]
        public void NetworkLossClearsLabelsAndItsReturnFillsThem()
        {
            networkAvailabilityChanged(false);
            Assert.Equal("", program.Label("txtIPAddress"));
            Assert.Equal("", program.Label("txtSSID"));
            Assert.Equal("NO", program.Label("txtYesNo"));

            // When the network comes back, the labels are filled again from the current Wi-Fi
            // settings, so the SSID matches the fixture's value.
            networkAvailabilityChanged(true);
            Assert.NotEmpty(program.Label("txtIPAddress"));
            Assert.Equal(ProgramFixture.Ssid, program.Label("txtSSID"));
            Assert.Equal("YES", program.Label("txtYesNo"));
        }

        [Fact]
        public void PlainTextOutputIsTracedOnTheConsole()
        {
            // Console output is captured here and restored in finally, so later tests write to the
            // real console even if parsing throws.
            TextWriter console = Console.Out;
            StringWriter trace = new StringWriter();
            Console.SetOut(trace);
            try
            {
                program.Form.parseOutput("[ ID] Interval\tTransfer\tBandwidth");
                program.Form.parseOutput("[  5]   0.00-1.00   sec\t1.10 GBytes\t9.43 Gbits/sec");
            }
            finally
            {
                Console.SetOut(console);
            }
            // Only fragments of the trace are matched: the header's traced text contains "hed
            // Transfer", and the interval and bandwidth fields of the result line each follow
            // "result ".
            Assert.Contains("hed Transfer", trace.ToString());
            Assert.Contains("result 0.00-1.00   sec", trace.ToString());
            Assert.Contains("result 9.43 Gbits/sec", trace.ToString());
        }

        /// <summary>Calls the form's own handler: Mono raises the event here with wrong values.</summary>
        private void networkAvailabilityChanged(bool isAvailable)
        {
            // NetworkAvailabilityEventArgs has no public constructor, so reflection builds it from
            // the availability flag.
            object args = Activator.CreateInstance(typeof(NetworkAvailabilityEventArgs), BindingFlags.NonPublic | BindingFlags.Instance, null, new object[] { isAvailable }, null);
            // The handler is private, so it is found by name and called with a null sender.
            typeof(MainForm).GetMethod("NetworkAvailabilityChanged", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(program.Form, new object[] { null, args });
        }
    }
}
