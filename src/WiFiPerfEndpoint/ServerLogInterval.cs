/*
 * Holds one table row of a test's results as plain text fields; the class has no behavior, so
 * callers fill every value.
 */
namespace WiFiPerfEndpoint
{
    public class ServerLogInterval
    {
        public string interval;
        public string transfer;
        public string bandWidth;
        public string testType;
        public string testDirection;
        public string createdDate;
        public string jitter;
        public string lostPacket;
        public string totalPacket;
        public string packetInfo;
    }
}
