/*
 * Drives MainForm's result logging in three ways: real iperf3 client runs against the bundled
 * server, iperf3 JSON handed to parseJSONOutput, and single server output lines fed through the
 * fixture. Each test checks the entry's fields and the HTML table it renders. Entries built from
 * server output are read at index 0, and JSON entries with Last().
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Xunit;

namespace WiFiPerfEndpoint.Tests
{
    [Collection("Program")]
    public class ServerLogTests
    {
        /// <summary>
        /// A TCP result in iperf3 -J form with two intervals; the sent sum is zero and the received
        /// sum carries the data.
        /// </summary>
        private const string TcpJson = @"{""start"": {""connected"": [{""remote_host"": ""127.0.0.1""}], ""timestamp"": {""time"": ""Sun, 13 Dec 2026 20:19:30 GMT""},
            ""test_start"": {""protocol"": ""TCP"", ""duration"": 2, ""reverse"": 0}},
            ""intervals"": [{""sum"": {""start"": 0, ""end"": 1.000033, ""bytes"": 6370623488, ""bits_per_second"": 50963305046.0696}},
                          {""sum"": {""start"": 1.000033, ""end"": 2.000149, ""bytes"": 6403653632, ""bits_per_second"": 51223302028.99}}],
            ""end"": {""sum_sent"": {""bytes"": 0, ""bits_per_second"": 0}, ""sum_received"": {""bytes"": 12774277120, ""bits_per_second"": 51093302028.99}}}";

        /// <summary>
        /// A UDP result with one interval that carries jitter, lost and total packets; its end
        /// holds a single sum.
        /// </summary>
        private const string UdpJson = @"{""start"": {""connected"": [{""remote_host"": ""127.0.0.1""}], ""timestamp"": {""time"": ""Sun, 13 Dec 2026 20:19:32 GMT""},
            ""test_start"": {""protocol"": ""UDP"", ""duration"": 1, ""reverse"": 0}},
            ""intervals"": [{""sum"": {""start"": 0, ""end"": 1.000178, ""bytes"": 131072, ""bits_per_second"": 1048389.41,
                             ""jitter_ms"": 0.0074, ""lost_packets"": 3, ""packets"": 200, ""lost_percent"": 1.5}}],
            ""end"": {""sum"": {""bytes"": 131072, ""bits_per_second"": 1048389.39, ""jitter_ms"": 0.0074, ""lost_packets"": 3, ""packets"": 200, ""lost_percent"": 1.5}}}";

        /// <summary>
        /// The connection line without its test type; each test appends TCP or UDP.
        /// </summary>
        private const string Connection = "IPERF_CONNECTION_INFO: LS#127.0.0.1,LP#5201,CS#127.0.0.1,CP#40000,DR#Receiver,TT#";

        private readonly ProgramFixture program;

        public ServerLogTests(ProgramFixture program)
        {
            this.program = program;
        }

        [Fact]
        public void TcpTestIsLoggedAndShownInTheLogWindow()
        {
            ServerLogDetail entry = runIperfClient("-t 2");
            Assert.Equal("TCP", entry.testType);
            Assert.Equal("127.0.0.1", entry.clientIP);
            Assert.Equal("Receiver", entry.testDirection);
            Assert.True(entry.intervals.Count >= 2);
            // The final row's bandwidth has to be a number with two decimals followed by " Mbps".
            Assert.Matches(@"<td style=""font-size:11px;"">\d+\.\d\d Mbps </td></tr>", entry.getFinalHtml());

            // Under Mono the WebBrowser has no engine and keeps no document: the window opens and is
            // reloaded from another thread, as the server's output thread does.
            program.OnUiThread(() => { ((Button)program.Form.Controls.Find("buttonLog", true)[0]).PerformClick(); return 0; });
            LogForm log = program.OnUiThread(() => Application.OpenForms.OfType<LogForm>().Last());
            Assert.True(program.OnUiThread(() => log.Visible));
            // Called from the test thread, so loadServerLog goes through its Invoke path.
            log.loadServerLog(program.Form.logDetils);
        }

        [Fact]
        public void UdpTestIsLoggedWithJitterAndDatagrams()
        {
            // Sends UDP at one megabit per second for two seconds.
            ServerLogDetail entry = runIperfClient("-u -b 1M -t 2");
            Assert.Equal("UDP", entry.testType);
            Assert.EndsWith(" ms", entry.jitter);
            // Lost/total datagrams, then the loss percent in parentheses with at most one decimal.
            Assert.Matches(@"^\d+/\d+\(\d+(\.\d)?%\)$", entry.packetInfo);
            Assert.Contains("Lost/Total Datagrams", entry.getFinalHtml());
            Assert.Contains(entry.intervals[0].packetInfo + " </td> </tr>", entry.getFinalHtml());
        }

        [Fact]
        public void JsonResultsBecomeEntriesWithTheirRows()
        {
            program.Form.parseJSONOutput(TcpJson);
            ServerLogDetail tcp = program.Form.logDetils.Last();
            Assert.Equal("TCP", tcp.testType);
            Assert.Equal("127.0.0.1", tcp.clientIP);
            // The transfer is the raw received byte count, 12774277120, and is not converted.
            Assert.Equal("0.00-2.00", tcp.interval);
            Assert.Equal("12774277120", tcp.transfer);
            Assert.Equal(2, tcp.intervals.Count);
            // Per-interval figures are divided by one million with two decimals: 6403653632 bytes
            // gives 6403.65 MB, and 51223302028.99 bps gives 51223.30 Mbps.
            Assert.Contains("1.00-2.00 </td> <td style=\"font-size:11px;\" >6403.65 MB </td><td style=\"font-size:11px;\">51223.30 Mbps </td></tr>", tcp.getFinalHtml());
            Assert.Equal(3, Regex.Matches(tcp.getFinalHtml(), "<th ").Count);

            program.Form.parseJSONOutput(UdpJson);
            ServerLogDetail udp = program.Form.logDetils.Last();
            Assert.Equal("UDP", udp.testType);
            Assert.Equal("3/200(1.5%)", udp.packetInfo);
            Assert.Contains("<td style=\"font-size:11px;\">0.0074 </td><td style=\"font-size:11px;\">3/200(1.5%) </td> </tr>", udp.getFinalHtml());
            // A UDP table has two more header cells than a TCP one, 5 against 3, for jitter and
            // datagrams.
            Assert.Equal(5, Regex.Matches(udp.getFinalHtml(), "<th ").Count);
        }

        [Fact]
        public void UdpLossIsAPercentageOfTheDatagrams()
        {
            program.ServerSays(Connection + "UDP", "IPERF_INTERVAL_RESULT_UDP: INT#0.00-1.00,TR#131072,BW#1048432.39,DR#Receiver,JI#0.031,LP#3,TP#200");
            // LP#3 of TP#200 gives 3/200 = 1.5%, shown as "3/200(1.5%)".
            Assert.Equal("3/200(1.5%)", program.Form.logDetils[0].intervals[0].packetInfo);

            program.ServerSays("IPERF_FINAL_RESULT_UDP: INT#0.00-1.00,TR#0,BW#0.00,DR#Receiver,JI#0.000,LP#0,TP#0");
            // With zero datagrams the percent is shown as 0, not as a division by zero.
            Assert.Equal("0/0(0%)", program.Form.logDetils[0].packetInfo);
        }

        [Fact]
        public void ResultsWithoutDataOrEntryChangeNothing()
        {
            program.ServerSays(Connection + "TCP", "IPERF_FINAL_RESULT_TCP: INT#0.00-1.00,TR#0,BW#0.00,DR#Receiver");
            // A final result with no bytes leaves the entry's transfer unset.
            Assert.Null(program.Form.logDetils[0].transfer);

            // With the list emptied, an interval line that has no entry to join is dropped and
            // does not create one.
            program.Form.logDetils = new List<ServerLogDetail>();
            program.ServerSays("IPERF_INTERVAL_RESULT_TCP: INT#0.00-1.00,TR#131072,BW#1048432.39,DR#Receiver");
            Assert.Empty(program.Form.logDetils);
        }

        [Fact]
        public void ConvertBpsToMbpsGivesMillionsOrTheTextAsItWas()
        {
            // 12500000 / 1000000 = 12.5, formatted as "12.50".
            Assert.Equal("12.50", WiFiPerfUtil.convertBpsToMbps("12500000"));
            Assert.Equal("n/a", WiFiPerfUtil.convertBpsToMbps("n/a"));
        }

        /// <summary>Runs an iperf3 client test against the bundled server and returns its entry.</summary>
        private ServerLogDetail runIperfClient(string arguments)
        {
            int before = program.Form.logDetils.Count;
            ProgramFixture.RunIperfClient(arguments);
            // A rise in the count alone can come from the connection line, so the wait also needs
            // a transfer on the entry at index 0, which only a final result with data sets.
            ProgramFixture.WaitUntil(() => program.Form.logDetils.Count > before && program.Form.logDetils[0].transfer != null);
            return program.Form.logDetils[0];
        }
    }
}
