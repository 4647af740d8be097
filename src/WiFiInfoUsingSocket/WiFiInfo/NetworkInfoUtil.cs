namespace WiFiInfoUsingSocket.WiFiInfo
{
    /// <summary>
    /// The connected network as netsh reports it; SocketServer sets chnnelBand from Channel.
    /// </summary>
    class NetworkInfoUtil
    {
        public string Ssid { get; set; }
        public string Bssid { get; set; }
        public string Channel { get; set; }
        public string chnnelBand { get; set; }
    }
}
