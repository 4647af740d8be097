/*
 * Sends a keyword to the program's Wi-Fi info port 5208 over TCP and reads everything sent back
 * until the server closes the connection. The tests check the reply for the known keyword, an
 * empty reply for any other keyword, and a bare line when the network settings can't be read.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Text;
using Xunit;

namespace WiFiPerfEndpoint.Tests
{
    [Collection("Program")]
    public class WiFiInfoTests
    {
        [Fact]
        public void KeywordGetsSsidAndBssid()
        {
            // The SSID and BSSID fields are joined by "$#$" and followed by CRLF.
            Assert.Equal("SSID#" + ProgramFixture.Ssid + "$#$BSSID#" + ProgramFixture.Bssid + "\r\n", ask("EP_WiFi_Info"));
        }

        [Fact]
        public void OtherKeywordGetsNoAnswer()
        {
            Assert.Equal("", ask("EP_WiFi_Data"));
        }

        [Fact]
        public void UnreadableNetworkGetsBareLine()
        {
            try
            {
                // A channel that is not a number, and then a missing SSID, each give only the line
                // end.
                Environment.SetEnvironmentVariable("WIFI_CHANNEL", "auto");
                Assert.Equal("\r\n", ask("EP_WiFi_Info"));
                Environment.SetEnvironmentVariable("WIFI_SSID", null);
                Assert.Equal("\r\n", ask("EP_WiFi_Info"));
            }
            finally
            {
                Environment.SetEnvironmentVariable("WIFI_SSID", ProgramFixture.Ssid);
                Environment.SetEnvironmentVariable("WIFI_CHANNEL", "36");
            }
        }

        private static string ask(string keyword)
        {
            using (TcpClient client = new TcpClient("127.0.0.1", 5208))
            {
                byte[] request = Encoding.ASCII.GetBytes(keyword);
                client.GetStream().Write(request, 0, request.Length);
                return new StreamReader(client.GetStream(), Encoding.ASCII).ReadToEnd();
            }
        }
    }
}
