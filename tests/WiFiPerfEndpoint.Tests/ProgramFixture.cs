using System;
using System.Diagnostics;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace WiFiPerfEndpoint.Tests
{
    /// <summary>
    /// Starts the program once through Program.Main, on a UI thread of its own, with the netsh
    /// stand-in's Wi-Fi settings: MainForm takes the fixed ports 5201 and 5208. Closing the window at
    /// the end stops its servers, so the test run can exit.
    /// </summary>
    public class ProgramFixture : IDisposable
    {
        public const string Ssid = "TestNet";
        public const string Bssid = "02:11:22:33:44:55";
        public readonly MainForm Form;
        private readonly Thread uiThread;

        public ProgramFixture()
        {
            Environment.SetEnvironmentVariable("WIFI_SSID", Ssid);
            Environment.SetEnvironmentVariable("WIFI_BSSID", Bssid);
            Environment.SetEnvironmentVariable("WIFI_CHANNEL", "36");
            uiThread = new Thread(() => typeof(MainForm).Assembly.EntryPoint.Invoke(null, null));
            uiThread.SetApartmentState(ApartmentState.STA);
            uiThread.Start();
            WaitUntil(() => Application.OpenForms.OfType<MainForm>().Any(form => form.Visible));
            Form = Application.OpenForms.OfType<MainForm>().First();
            WaitForPort(5201);
            WaitForPort(5208);
        }

        public void Dispose()
        {
            Form.Invoke((MethodInvoker)Form.Close);
            uiThread.Join(TimeSpan.FromSeconds(20));
        }

        public static void WaitUntil(Func<bool> condition)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition())
            {
                Assert.True(watch.Elapsed < TimeSpan.FromSeconds(20), "timed out waiting");
                Thread.Sleep(100);
            }
        }

        public static void WaitForPort(int port)
        {
            WaitUntil(() =>
            {
                try
                {
                    new TcpClient("127.0.0.1", port).Close();
                    return true;
                }
                catch (SocketException)
                {
                    return false;
                }
            });
        }

        public T OnUiThread<T>(Func<T> read)
        {
            return (T)Form.Invoke(read);
        }

        public string Label(string name)
        {
            return OnUiThread(() => Form.Controls.Find(name, true)[0].Text);
        }

        /// <summary>Hands server output lines to MainForm as its server's output thread does.</summary>
        public void ServerSays(params string[] lines)
        {
            MethodInfo process = typeof(MainForm).GetMethod("processRawServerLogResponse", BindingFlags.NonPublic | BindingFlags.Instance);
            foreach (string line in lines)
            {
                process.Invoke(Form, new object[] { line });
            }
        }

        /// <summary>Runs an iperf3 client test against the bundled server on port 5201.</summary>
        public static void RunIperfClient(string arguments)
        {
            using (Process client = Process.Start(new ProcessStartInfo("iperf3", "-c 127.0.0.1 -p 5201 " + arguments) { UseShellExecute = false, RedirectStandardOutput = true }))
            {
                client.StandardOutput.ReadToEnd();
                client.WaitForExit();
                Assert.Equal(0, client.ExitCode);
            }
        }
    }

    [CollectionDefinition("Program")]
    public class ProgramCollection : ICollectionFixture<ProgramFixture>
    {
    }
}
