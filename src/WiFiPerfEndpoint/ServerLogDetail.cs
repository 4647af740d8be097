/*
 * Builds an HTML report for one network test result: a header block with a table head, then one
 * table row per interval, then closing tags. createrResultSummeryHtml and addIntervalToHtml each
 * fill their own string field, and getFinalHtml joins them. Both builders should therefore run, in
 * either order, after testType and intervals are set and before getFinalHtml. Text values are
 * HTML-encoded through htmlText, while transfer and bandwidth are formatted by
 * WiFiPerfUtil.convertBpsToMbps. UDP tests get two extra columns, jitter and lost/total datagrams.
 */
using System;
using System.Collections.Generic;
using System.Net;
using Newtonsoft.Json;

namespace WiFiPerfEndpoint
{
    public partial class ServerLogDetail
    {
        public long id;
        public string bandWidth;
        public string transfer;
        public string testType;
        public string testDirection;
        public string interval;
        public string clientIP;
        public string createdDate;
        public string jitter;
        public string totalPacket;
        public  string lostPacket;
        public string packetInfo;
        /// <summary>
        /// Starts empty, so with no intervals addIntervalToHtml produces an empty string and the
        /// table shows only its header row.
        /// </summary>
        public List<ServerLogInterval> intervals = new List<ServerLogInterval>();
        public string resultSummeryHtml;
        public string intervalSummeryHtml;

        /// <summary>
        /// Convert.ToString turns null into an empty string, so a null field renders as a blank
        /// cell instead of throwing.
        /// </summary>
        private static string htmlText(object value)
        {
            return WebUtility.HtmlEncode(Convert.ToString(value));
        }

        public void createrResultSummeryHtml()
        {
            string   html = "<div style=\"width: 100%; float:left; min-height:200px; margin-bottom:2 %; background:#E5E4E2; border-bottom:2px solid #808080; \">";
            html = html + "<div style=\"float:left; width: 100 %; \">";
            html = html + "<h4 style=\"float:left; width: 55 %; text-align:right; padding-right:2 %; margin: 5px 0px; font-size:14px; \">From This Device to " + htmlText(this.clientIP) + "</h4>";
            html = html + "<h4 style=\"float:left; margin: 5px 0px; font-size:14px; \">" + htmlText(this.createdDate) + "</h4>";
            html = html + "</div>";
            html = html + "<div style=\"float:left; width: 100 %; \">";
            html = html + "<h4 style=\"float:left; width: 55 %; text-align:right; padding-right:2 %; margin: 5px 0px; font-size:14px; \">Server is " + htmlText(this.testDirection) + "</h4>";
            html = html + "<h4 style=\"float:left; margin: 5px 0px; font-size:14px; \">Test Mode is " + htmlText(this.testType) + "</h4>";
            html = html + "</div>";
            html = html + "<table style=\"table-layout:fixed; width: 460px; text-align: center; margin: 0 auto; line-height:2; \">";
            html = html + "<thead> <tr>";
            // testType must be non-null here or Equals throws; the match is case-sensitive, so
            // "udp" gets the three-column layout.
            if (testType.Equals("UDP"))
            {
                html = html + "<th style=\"color:#827b7b; font-size:12px;\">Interval </th> <th style=\"color:#827b7b; font-size:12px;\">Transfer </th> <th style=\"color:#827b7b; font-size:12px;\">Bandwidth </th> <th style=\"color:#827b7b; font-size:12px;\">Jitter </th> <th style=\"color:#827b7b; font-size:12px;\">Lost/Total Datagrams </th>";
                html = html + " </tr> </thead>";
                html = html + "  <tbody>";
            }else
            {
                html = html + "<th style=\"color:#827b7b; font-size:12px;\">Interval </th> <th style=\"color:#827b7b; font-size:12px;\">Transfer </th> <th style=\"color:#827b7b; font-size:12px;\">Bandwidth </th>";
                html = html + " </tr> </thead>";
                html = html + "  <tbody>";
            }
            // The stored fragment deliberately leaves the div, table and tbody open; getFinalHtml
            // appends the closing tags after the rows.
            this.resultSummeryHtml = html;
        }

        public void addIntervalToHtml()
        {
            // Cleared first so that calling this again rebuilds the rows rather than appending
            // duplicates.
            this.intervalSummeryHtml = "";
            foreach (ServerLogInterval inv in this.intervals)
            {
                string html = "";
                // Uses the same case-sensitive test as the header so that each row's cell count
                // matches it: five cells for UDP, three otherwise.
                if (testType.Equals("UDP"))
                {
                    html = html + "<tr> <td style=\"font-size:11px;\">" + htmlText(inv.interval) + " </td>";
                    html = html + " <td style=\"font-size:11px;\" >" + WiFiPerfUtil.convertBpsToMbps(inv.transfer) + " MB </td>";
                    html = html + "<td style=\"font-size:11px;\">" + WiFiPerfUtil.convertBpsToMbps(inv.bandWidth) + " Mbps </td>";
                    html = html + "<td style=\"font-size:11px;\">" + htmlText(inv.jitter) + " </td>";
                    html = html + "<td style=\"font-size:11px;\">" + htmlText(inv.packetInfo) + " </td> </tr>";

                }else
                {
                    html = html + "<tr> <td style=\"font-size:11px;\">" + htmlText(inv.interval) + " </td>";
                    html = html + " <td style=\"font-size:11px;\" >" + WiFiPerfUtil.convertBpsToMbps(inv.transfer) + " MB </td>";
                    html = html + "<td style=\"font-size:11px;\">" + WiFiPerfUtil.convertBpsToMbps(inv.bandWidth) + " Mbps </td></tr>";
                }
                this.intervalSummeryHtml = this.intervalSummeryHtml + html;
            }
        }

        public string getFinalHtml()
        {
            // A builder that was never called leaves its field null, which concatenates as empty,
            // so the output lacks that part instead of failing.
            return this.resultSummeryHtml + this.intervalSummeryHtml + " </tbody> </table></div>";
        }
    }
}
