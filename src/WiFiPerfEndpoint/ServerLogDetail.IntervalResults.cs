/*
 * Converts the per-interval results of a parsed JSON test report into ServerLogInterval rows and
 * adds them to the shared intervals list. Each row gets a start-end time range rounded to two
 * decimals, plus the byte and bit-rate sums. When testType is anything other than "TCP", each row
 * also gets jitter and packet-loss figures, with zeros filled in for missing values.
 */
using System;
using System.Net.Sockets;
using System.Windows.Forms;
using Newtonsoft.Json;

namespace WiFiPerfEndpoint
{ 
    public partial class ServerLogDetail
    {
        /// <summary>
        /// Reads each element's sum object from jsonOutPut.intervals. Rows are appended without
        /// clearing intervals, so a second call adds duplicate rows.
        /// </summary>
        public void parserIntervalResults(dynamic jsonOutPut)
        {
            for (int index = 0; index < jsonOutPut.intervals.Count; index++)
            {
                ServerLogInterval interval = new ServerLogInterval();
                // testType must be set before this runs; if it is null, Equals throws here.
                if (testType.Equals("TCP"))
                {
                    // Example: start 1.000042 and end 2.000109 give "1.00-2.00".
                    interval.interval = Math.Round(Convert.ToDecimal(jsonOutPut.intervals[index].sum.start), 2) + "-" + Math.Round(Convert.ToDecimal(jsonOutPut.intervals[index].sum.end), 2);
                    interval.transfer = jsonOutPut.intervals[index].sum.bytes;
                    interval.bandWidth = jsonOutPut.intervals[index].sum.bits_per_second;
                }
                else
                {
                    interval.interval = Math.Round(Convert.ToDecimal(jsonOutPut.intervals[index].sum.start), 2) + "-" + Math.Round(Convert.ToDecimal(jsonOutPut.intervals[index].sum.end), 2);
                    interval.transfer = jsonOutPut.intervals[index].sum.bytes;
                    interval.bandWidth = jsonOutPut.intervals[index].sum.bits_per_second;
                    interval.jitter = jsonOutPut.intervals[index].sum.jitter_ms;
                    interval.lostPacket = jsonOutPut.intervals[index].sum.lost_packets;
                    interval.totalPacket = jsonOutPut.intervals[index].sum.packets;
                    // Missing or empty values become zero, so the packet text below never has
                    // blank parts.
                    if (String.IsNullOrEmpty(interval.jitter))
                    {
                        interval.jitter = "0.00";
                    }
                    if (String.IsNullOrEmpty(interval.lostPacket))
                    {
                        interval.lostPacket = "0";
                    }
                    if (String.IsNullOrEmpty(interval.totalPacket))
                    {
                        interval.totalPacket = "0";
                    }
                    string lostPercent = jsonOutPut.intervals[index].sum.lost_percent;
                    if (String.IsNullOrEmpty(lostPercent))
                    {
                        lostPercent = "0.0";
                    }
                    // Example: lost 3, total 200 and percent 1.5 give "3/200(1.5%)".
                    interval.packetInfo = interval.lostPacket + "/" + interval.totalPacket + "(" + lostPercent + "%)";
                }
                intervals.Add(interval);
            }
        }
    }
}
