using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace WiFiInfoUsingSocket.WiFiInfo
{
    class NetworkInformation
    {
        /// <summary>
        /// Reads the connected network from "netsh wlan show interfaces". Returns null when no SSID
        /// is reported, as with no wireless interface.
        /// </summary>
        public NetworkInfoUtil getNetworkInformation()
        {
            Process netsh = Process.Start(new ProcessStartInfo("netsh.exe", "wlan show interfaces") { UseShellExecute = false, RedirectStandardOutput = true, CreateNoWindow = true });
            string output = netsh.StandardOutput.ReadToEnd();

            // Report lines read "    Name    : value"; only the first ':' ends the name, since a BSSID
            // holds colons too. The first line of each name is kept.
            Dictionary<string, string> report = new Dictionary<string, string>();
            foreach (string line in output.Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries))
            {
                int colon = line.IndexOf(':');
                if (colon > 0 && !report.ContainsKey(line.Substring(0, colon).Trim()))
                {
                    report.Add(line.Substring(0, colon).Trim(), line.Substring(colon + 1).Trim());
                }
            }
            if (!report.ContainsKey("SSID"))
            {
                return null;
            }
            return new NetworkInfoUtil { Ssid = report["SSID"], Bssid = report["BSSID"], Channel = report["Channel"] };
        }
    }
}
