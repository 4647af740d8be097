// Stand-in for wifiperf_endpoint.exe, the bundled server (a modified iperf3 that prints IPERF_* result
// lines), which can't be had here. It hands the real work to Debian's iperf3: a copy of it saved beside
// this program as wifiperf_endpoint (the name MainForm stops the server by) runs as "-s -J" on the port
// given with -p, and each finished test's JSON is printed as the lines that MainForm parses.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Web.Script.Serialization;

namespace WiFiPerfEndpointServer
{
    static class Program
    {
        static int Main(string[] args)
        {
            string port = args.First(a => a.StartsWith("-p")).Substring(2);
            string iperf3 = Environment.GetEnvironmentVariable("PATH").Split(':').Select(d => Path.Combine(d, "iperf3")).First(File.Exists);
            // MainForm starts this program by a path with backslashes, which MONO_IOMAP maps to '/'.
            string copy = Path.Combine(Path.GetDirectoryName(typeof(Program).Assembly.Location.Replace('\\', '/')), "wifiperf_endpoint");
            // A running copy can't be overwritten, so the old one is deleted first.
            if (File.Exists(copy))
                File.Delete(copy);
            File.Copy(iperf3, copy);

            // setpriv ends the copy when this program is killed, so no server is left holding the port.
            ProcessStartInfo info = new ProcessStartInfo("setpriv", "--pdeathsig KILL \"" + copy + "\" -s -J -p " + port);
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            using (Process server = Process.Start(info))
            {
                StringBuilder test = new StringBuilder();
                string line;
                while ((line = server.StandardOutput.ReadLine()) != null)
                {
                    // iperf3 -J begins each test's object with a line holding "{" alone and ends it with
                    // "}"; a warning line may stand before it.
                    if (line == "{")
                        test.Clear();
                    test.AppendLine(line);
                    if (line == "}")
                    {
                        report((Dictionary<string, object>)new JavaScriptSerializer().DeserializeObject(test.ToString()));
                        test.Clear();
                    }
                }
                server.WaitForExit();
                return server.ExitCode;
            }
        }

        private static void report(Dictionary<string, object> test)
        {
            // The error text already starts as iperf3 prints it, for example "error - unable to start listener ...".
            if (test.ContainsKey("error"))
            {
                Console.WriteLine("iperf3: " + test["error"]);
                return;
            }
            Dictionary<string, object> start = (Dictionary<string, object>)test["start"];
            Dictionary<string, object> connected = (Dictionary<string, object>)((IList)start["connected"])[0];
            Dictionary<string, object> testStart = (Dictionary<string, object>)start["test_start"];
            string protocol = (string)testStart["protocol"];
            // Without -R the client sends and this server receives.
            bool reverse = Convert.ToInt32(testStart["reverse"]) == 1;
            string direction = reverse ? "Sender" : "Receiver";

            Console.WriteLine("IPERF_CONNECTION_INFO: LS#" + connected["local_host"] + ",LP#" + connected["local_port"]
                + ",CS#" + connected["remote_host"] + ",CP#" + connected["remote_port"] + ",DR#" + direction + ",TT#" + protocol);
            foreach (Dictionary<string, object> interval in (IEnumerable)test["intervals"])
            {
                Console.WriteLine("IPERF_INTERVAL_RESULT_" + protocol + ": " + result((Dictionary<string, object>)interval["sum"], direction, protocol));
            }
            Dictionary<string, object> end = (Dictionary<string, object>)test["end"];
            Console.WriteLine("IPERF_FINAL_RESULT_" + protocol + ": " + result((Dictionary<string, object>)end[reverse ? "sum_sent" : "sum_received"], direction, protocol));
        }

        private static string result(Dictionary<string, object> sum, string direction, string protocol)
        {
            string line = "INT#" + number(sum["start"], "F2") + "-" + number(sum["end"], "F2") + ",TR#" + sum["bytes"]
                + ",BW#" + number(sum["bits_per_second"], "F2") + ",DR#" + direction;
            if (protocol == "UDP")
            {
                line = line + ",JI#" + number(sum["jitter_ms"], "F3") + ",LP#" + sum["lost_packets"] + ",TP#" + sum["packets"];
            }
            return line;
        }

        private static string number(object value, string format)
        {
            return Convert.ToDouble(value, CultureInfo.InvariantCulture).ToString(format, CultureInfo.InvariantCulture);
        }
    }
}
