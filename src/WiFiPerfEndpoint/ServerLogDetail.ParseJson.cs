/*
 * Copies one test result from a dynamic JSON object into this log entry's fields. Protocol, client
 * address, timestamp and duration come from the start section. Bandwidth and transfer come from
 * the end section, chosen by the reverse flag and the protocol. UDP runs also record jitter and
 * packet loss. Interval results are parsed last.
 */
using System;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;

namespace WiFiPerfEndpoint
{
  public partial class ServerLogDetail
  {
    public void parseJson(dynamic jsonOutPut)
    {
      testType = jsonOutPut.start.test_start.protocol;
      clientIP = jsonOutPut.start.connected[0].remote_host;
      createdDate = jsonOutPut.start.timestamp.time;
      // A duration of 10 gives "0.00-10.00".
      interval = "0.00-" + jsonOutPut.start.test_start.duration + ".00";

      // Reverse equal to 1 marks this side as receiver; any other value is treated as sender.
      if (jsonOutPut.start.test_start.reverse == 1)
      {
        // This is receiver side
        testDirection = "Receiver";

        if (testType.Equals("TCP"))
        {
          // On this side TCP totals come from sum_sent, while the sender side reads sum_received;
          // UDP reads sum on both sides.
          bandWidth = jsonOutPut.end.sum_sent.bits_per_second;
          transfer = jsonOutPut.end.sum_sent.bytes;
        }
        else
        {
          // Working on UDP
          bandWidth = jsonOutPut.end.sum.bits_per_second;
          transfer = jsonOutPut.end.sum.bytes;
          jitter = jsonOutPut.end.sum.jitter_ms;
          lostPacket = jsonOutPut.end.sum.lost_packets;
          totalPacket = jsonOutPut.end.sum.packets;
          string lostPercent = jsonOutPut.end.sum.lost_percent;
          // A missing or empty loss percentage is shown as "0.0" so the packet text keeps its
          // form.
          if (String.IsNullOrEmpty(lostPercent))
          {
            lostPercent = "0.0";
          }
          // For example, 3 lost of 1000 with "0.3" gives "3/1000(0.3%)".
          packetInfo = lostPacket + "/" + totalPacket + "(" + lostPercent + "%)";
        }
      }
      else
      {
        // This is sender side
        testDirection = "Sender";
        if (testType.Equals("TCP"))
        {
          // Sender side for TCP
          bandWidth = jsonOutPut.end.sum_received.bits_per_second;
          transfer = jsonOutPut.end.sum_received.bytes;
        }
        else
        {
          // Sender side for UDP
          bandWidth = jsonOutPut.end.sum.bits_per_second;
          transfer = jsonOutPut.end.sum.bytes;
          jitter = jsonOutPut.end.sum.jitter_ms;
          lostPacket = jsonOutPut.end.sum.lost_packets;
          totalPacket = jsonOutPut.end.sum.packets;

          string lostPercent = jsonOutPut.end.sum.lost_percent;
          if (String.IsNullOrEmpty(lostPercent))
          {
            lostPercent = "0.0";
          }
          packetInfo = lostPacket + "/" + totalPacket + "(" + lostPercent + "%)";
        }
      }
      parserIntervalResults(jsonOutPut);
    }
  }
}
