/*
 * Copies an embedded server executable and its runtime DLLs into the common application data
 * folder and runs it as a child process on port 5201 on a separate thread, next to a SocketServer.
 * Each line the process writes to standard output is routed by its prefix: connection lines add a
 * new ServerLogDetail at index 0 of logDetils, and interval and final-result lines attach to or
 * overwrite that newest entry. LogForm is refreshed from the same list. The constructor's order
 * matters: it kills old server instances, then registers the assembly resolver, then rewrites the
 * files, and only then starts the server thread. Network availability events keep the SSID, IP and
 * ready labels current.
 */
using Microsoft.Win32;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using WiFiInfoUsingSocket.WiFiInfo;

namespace WiFiPerfEndpoint
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Holds the server process most recently started by runPerfServer. A restart replaces it,
        /// and FormClosed closes whichever one is held at that time.
        /// </summary>
        private Process process;

        /// <summary>
        /// Captured from the thread that runs the constructor, which is the thread that created the
        /// form.
        /// </summary>
        private SynchronizationContext _syncContext = null;
        public StringBuilder outputBuilder;
        /// <summary>
        /// Created in the constructor and replaced on every Log click. Updates from other threads
        /// reach only the form held here, and only while it is Visible.
        /// </summary>
        private LogForm logForm = null;
        /// <summary>
        /// Created only when null in runPerfServer. stopiPerfServer stops it and sets it back to
        /// null, so the next runPerfServer builds a new one.
        /// </summary>
        private SocketServer socketServer = null;
        /// <summary>
        /// Newest session first: addServerLog inserts at index 0, and all interval and final-result
        /// updates target index 0.
        /// </summary>
        public List<ServerLogDetail> logDetils = new List<ServerLogDetail>();

        public MainForm()
        {
            InitializeComponent();

            // Kills any wifiperf_endpoint processes still running before writeIPerfFilesOnLOcalDir
            // deletes and rewrites the executable. On Windows a running executable cannot be
            // deleted, and that file's silent catch would then leave the old copy in place.
            stopiPerfServer();
            // The resolver must be registered before later code needs an assembly that exists only
            // as an embedded resource.
            loadDLL();


            _syncContext = SynchronizationContext.Current;
            outputBuilder = new StringBuilder();

            logForm = new LogForm(this);

            txtIPAddress.Text = GetLocalIPAddress();
            txtSSID.Text = getConnectedSSID();
            txtYesNo.Text = "YES";
            // Matches the -p5201 argument passed to the server in runPerfServer. "YES" is set here
            // without checking the network.
            txtPort.Text = "5201";

            // The handler can run on a thread other than the UI thread, so
            // NetworkAvailabilityChanged marshals its label changes with Invoke.
            NetworkChange.NetworkAvailabilityChanged += NetworkAvailabilityChanged;
            // The files must exist on disk before runPerfServer launches the executable from that
            // folder.
            writeIPerfFilesOnLOcalDir();

            // runPerfServer blocks in WaitForExit, so it gets its own thread. The thread is a
            // foreground thread and lives as long as the server process runs.
            Thread t = new Thread(new ThreadStart(runPerfServer));
            t.Start();

            System.Console.WriteLine("End Main Form Initlization...");


        }

        /// <summary>
        /// Writes four embedded resources into the WiFiPerfEndpoint folder under common application
        /// data, replacing any existing copies on every start.
        /// </summary>
        public void writeIPerfFilesOnLOcalDir()
        {
            if (!Directory.Exists(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\WiFiPerfEndpoint"))
            {
                Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\WiFiPerfEndpoint");
            }

            string path = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\WiFiPerfEndpoint\wifiperf_endpoint.exe";

            // Each file has its own try block, so a failure on one file still lets the others be
            // written. If Delete throws, the old file stays. If Delete succeeds but the write
            // fails, the file is missing. In both cases nothing is reported.
            try
            {
                if (File.Exists(path))
                    File.Delete(path);
                File.WriteAllBytes(path, Properties.Resources.wifiperf_endpoint);
            }
            catch
            {

            }

            try
            {
                path = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\WiFiPerfEndpoint\cygwin1.dll";

                if (File.Exists(path))
                    File.Delete(path);
                File.WriteAllBytes(path, Properties.Resources.cygwin1);
            }
            catch
            {

            }

            try
            {
                path = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\WiFiPerfEndpoint\cyggcc_s-1.dll";

                if (File.Exists(path))
                    File.Delete(path);

                File.WriteAllBytes(path, Properties.Resources.cyggcc_s_1);
            }
            catch
            {

            }

            try
            {
                path = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\WiFiPerfEndpoint\cygstdc++-6.dll";

                if (File.Exists(path))
                    File.Delete(path);
                File.WriteAllBytes(path, Properties.Resources.cygstdc___6);
            }
            catch
            {

            }

        }

        /// <summary>
        /// Runs no loading itself. It only subscribes a handler to AppDomain.AssemblyResolve, which
        /// the runtime raises when normal probing fails to find an assembly.
        /// </summary>
        public void loadDLL()
        {
            AppDomain.CurrentDomain.AssemblyResolve += (object sender, ResolveEventArgs args) =>
            {
                // args.Name is a full display name. AssemblyName.Name keeps only the simple name
                // before the first comma, so "Newtonsoft.Json, Culture=neutral, ..." becomes
                // "Newtonsoft.Json.dll".
                string dllName = new AssemblyName(args.Name).Name + ".dll";

                // Only assemblies embedded as resources whose name ends with the requested file
                // name, e.g. "Newtonsoft.Json.dll", can be resolved here; for any other, such as a
                // satellite resource assembly, null lets the runtime go on without it.
                var resourceName = Array.Find(this.GetType().Assembly.GetManifestResourceNames(), element => element.EndsWith(dllName));
                if (resourceName == null)
                    return null;
                // Nothing is cached here, so each resolve event that reaches this point reads and
                // loads the resource bytes again.
                using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName))
                {

                    // Read the whole dll to memory
                    byte[] ba = new Byte[stream.Length];
                    stream.Read(ba, 0, ba.Length);

                    // Load the dll from memory
                    return Assembly.Load(ba);
                }
            };
        }


        /// <summary>
        /// Cache of loaded assemblies keyed by simple name. Only CurrentDomain_AssemblyResolve
        /// reads or writes it.
        /// </summary>
        private IDictionary<string, Assembly> _libs = new Dictionary<string, Assembly>();

        /// <summary>
        /// Returns the cached assembly for the requested simple name if present. Otherwise it loads
        /// the resource matched by "Newtonsoft_Json.dll" and stores it under the requested name,
        /// whatever that name is.
        /// </summary>
        private Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            string name = new AssemblyName(args.Name).Name;

            if (_libs.ContainsKey(name))
            {
                return _libs[name];
            }

            using (var stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(GetDllResourceName("Newtonsoft_Json.dll")))
            {
                var assembly = Assembly.Load(new BinaryReader(stream).ReadBytes((int)stream.Length));
                _libs[name] = assembly;
                return assembly;
            }
        }

        /// <summary>
        /// Scans the manifest resource names in order and returns the first one ending with
        /// dllName, or string.Empty if none matches.
        /// </summary>
        private string GetDllResourceName(string dllName)
        {

            var assembly = Assembly.GetExecutingAssembly();

            string resourcename = string.Empty;
            foreach (string resource in assembly.GetManifestResourceNames())
            {
                if (resource.EndsWith(dllName))
                {
                    resourcename = resource;
                    break;
                }

            }
            return resourcename;
        }

        private void startBonjour()
        {
        }


        /// <summary>
        /// Kills every wifiperf_endpoint process and the socket server, then calls runPerfServer on
        /// the calling thread. When called from the output handler, that thread starts the new
        /// process and waits in WaitForExit until the new server exits.
        /// </summary>
        public void reStartIPerfServer()
        {
            stopiPerfServer();
            runPerfServer();
        }

        /// <summary>
        /// The two try blocks are independent, so a SocketServer failure is only logged and the
        /// executable is still launched.
        /// </summary>
        private void runPerfServer()
        {
            try
            {
                // Only one SocketServer exists at a time. A second call while one is running
                // leaves it as is and starts only another process.
                if (socketServer == null)
                {
                    socketServer = new SocketServer();
                    socketServer.StartSocketServer();
                }
            }
            catch (Exception ex)
            {
                System.Console.WriteLine("Unable to start custom socket server...." + ex.Message);
            }

            try
            {
                StringBuilder output = new StringBuilder();



                ProcessStartInfo info = new ProcessStartInfo();
                info.CreateNoWindow = true;
                info.RedirectStandardOutput = true;
                info.RedirectStandardInput = true;
                // UseShellExecute must be false for standard output redirection to work, and
                // redirection is what makes OutputDataReceived fire.
                info.UseShellExecute = false;
                string path = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\WiFiPerfEndpoint\iperf.csv";

                // Starts the executable in server mode (-s) listening on port 5201, the value
                // shown in txtPort.
                info.Arguments = " -s -p5201 ";
                info.FileName = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\WiFiPerfEndpoint\wifiperf_endpoint.exe";
                process = new Process();
                process.StartInfo = info;
                process.EnableRaisingEvents = true;

                StringBuilder sb = new StringBuilder();

                // Called once per output line, without the line terminator, on a thread other than
                // the UI thread. A null Data marks the end of the stream.
                process.OutputDataReceived += (object sender, DataReceivedEventArgs e) =>
                {
                    if (e.Data != null)
                    {
                        string line = e.Data;
                        // Order of checks matters: the listener-failure text also contains
                        // "iperf3: error", so it must be tested before the generic branch.
                        // Otherwise that case would only be logged and never trigger a restart.
                        if (line.Contains("iperf3: error - unable to start listener for connections:"))
                        {
                            System.Console.WriteLine(line);
                            reStartIPerfServer();
                        }
                        else if (line.Contains("beginning of crash"))
                        {
                            System.Console.WriteLine(line);
                            reStartIPerfServer();
                        }
                        else if (line.Contains("iperf3: error"))
                        {
                            System.Console.WriteLine(line);
                        }
                        else if (line.StartsWith("error:"))
                        {
                            System.Console.WriteLine(line);
                        }
                        else
                        {
                            // Lines matching no error pattern go to the prefix parser, which
                            // prints any line it does not recognize.
                            processRawServerLogResponse(line);
                        }
                    }
                };

                process.Start();
                // BeginOutputReadLine may only be called after Start. WaitForExit then holds this
                // thread until the server process ends or is killed.
                process.BeginOutputReadLine();
                process.WaitForExit();
            }
            catch (Exception ex)
            {
                System.Console.WriteLine("Getting Execption at time start perf server " + ex.Message);
            }
        }


        /// <summary>
        /// Fields after the tag are comma-separated KEY#value pairs. Connection info is found
        /// anywhere in the line (Contains), while result tags must lead the line (StartsWith). A
        /// final result first adds a last interval entry with isReload false, then overwrites the
        /// session summary, whose update reloads LogForm later.
        /// </summary>
        private void processRawServerLogResponse(string data)
        {
            if (data.Contains("IPERF_CONNECTION_INFO:"))
            {
                data = data.Replace("IPERF_CONNECTION_INFO:", "");
                parseAndSaveConnectionInfo(data);
            }
            else if (data.StartsWith("IPERF_INTERVAL_RESULT_TCP:"))
            {
                data = data.Replace("IPERF_INTERVAL_RESULT_TCP:", "");
                parseAndSaveTCPIntervalResult(data, true);
            }
            else if (data.StartsWith("IPERF_INTERVAL_RESULT_UDP:"))
            {
                data = data.Replace("IPERF_INTERVAL_RESULT_UDP:", "");
                parseAndSaveUDPIntervalResult(data, true);
            }
            else if (data.StartsWith("IPERF_FINAL_RESULT_TCP:"))
            {
                data = data.Replace("IPERF_FINAL_RESULT_TCP:", "");
                parseAndSaveTCPIntervalResult(data, false);
                parseAndSaveTCPFinalResult(data);
            }
            else if (data.StartsWith("IPERF_FINAL_RESULT_UDP:"))
            {
                data = data.Replace("IPERF_FINAL_RESULT_UDP:", "");
                parseAndSaveUDPIntervalResult(data, false);
                parseAndSaveUDPFinalResult(data);
            }
            else
            {
                Console.WriteLine(data);
            }
        }

        private void parseAndSaveConnectionInfo(string data)
        {
            ServerLogDetail detail = new ServerLogDetail();
            foreach (var resultItem in data.Split(','))
            {
                var item = resultItem.Split('#');
                if (item.Length == 2)
                {
                    switch (item[0].Trim())
                    {
                        case "LS":
                            break;
                        case "LP":
                            break;
                        case "CP":
                            break;
                        case "CS":
                            detail.clientIP = item[1];
                            break;

                        case "DR":
                            detail.testDirection = item[1];
                            break;
                        case "TT":
                            detail.testType = item[1];
                            break;
                    }

                }
            }
            detail.createdDate = WiFiPerfUtil.getCurrentDateTime();
            addServerLog(detail);
        }


        /// <summary>
        /// Parses INT, TR and BW into a summary and copies them onto the newest session. DR is
        /// matched but ignored.
        /// </summary>
        private void parseAndSaveTCPFinalResult(string data)
        {
            ServerLogDetail detail = new ServerLogDetail();
            detail.testType = "TCP";
            foreach (var resultItem in data.Split(','))
            {
                var item = resultItem.Split('#');
                if (item.Length == 2)
                {
                    switch (item[0].Trim())
                    {
                        case "DR":
                            break;
                        case "INT":
                            detail.interval = item[1] + " sec";
                            break;
                        case "TR":
                            detail.transfer = item[1];
                            break;
                        case "BW":
                            detail.bandWidth = item[1];
                            break;
                    }
                }
            }
            // A result with transfer exactly "0" or a bandwidth starting "0.00" leaves the newest
            // session unchanged. For example, TR#0 is dropped, while TR#12.5 with BW#10.1 is
            // applied.
            if (!detail.transfer.Trim().Equals("0") && !detail.bandWidth.StartsWith("0.00"))
            {
                detail.createdDate = WiFiPerfUtil.getCurrentDateTime();
                updateServerLog(detail);
            }

        }


        /// <summary>
        /// Builds one interval row from INT, TR, BW and DR. For example, INT#0.00-1.00 becomes
        /// "0.00-1.00 sec". The row is discarded by addServerLogInterval if no session exists yet.
        /// </summary>
        private void parseAndSaveTCPIntervalResult(string data, bool isReload)
        {
            ServerLogInterval detail = new ServerLogInterval();
            detail.testType = "TCP";
            foreach (var resultItem in data.Split(','))
            {
                var item = resultItem.Split('#');
                if (item.Length == 2)
                {
                    switch (item[0].Trim())
                    {
                        case "INT":
                            detail.interval = item[1] + " sec";
                            break;
                        case "TR":
                            detail.transfer = item[1];
                            break;
                        case "BW":
                            detail.bandWidth = item[1];
                            break;
                        case "DR":
                            detail.testDirection = item[1];
                            break;
                    }
                }
            }
            detail.createdDate = WiFiPerfUtil.getCurrentDateTime();
            addServerLogInterval(detail, isReload);
        }



        /// <summary>
        /// Like the TCP interval parser, plus jitter (with " ms" appended), lost and total packets,
        /// and a loss percentage in packetInfo.
        /// </summary>
        private void parseAndSaveUDPIntervalResult(string data, bool isReload)
        {
            ServerLogInterval detail = new ServerLogInterval();
            detail.testType = "UDP";
            foreach (var resultItem in data.Split(','))
            {
                var item = resultItem.Split('#');
                if (item.Length == 2)
                {
                    switch (item[0].Trim())
                    {
                        case "INT":
                            detail.interval = item[1] + " sec";
                            break;
                        case "TR":
                            detail.transfer = item[1];
                            break;
                        case "BW":
                            detail.bandWidth = item[1];
                            break;
                        case "DR":
                            detail.testDirection = item[1];
                            break;
                        case "JI":
                            detail.jitter = item[1] + " ms";
                            break;
                        case "LP":
                            detail.lostPacket = item[1];
                            break;
                        case "TP":
                            detail.totalPacket = item[1];
                            break;
                    }
                }
            }

            var per = 0.0;
            try
            {
                // Worked example: lost 1, total 3 gives 100/3 = 33.33, rounded to 33.3, and
                // packetInfo "1/3(33.3%)". A missing or non-numeric count makes Parse throw, and
                // the percentage falls back to 0.
                per = Double.Parse(detail.lostPacket) * 100 / Double.Parse(detail.totalPacket);
            }
            catch (Exception ex)
            {
                per = 0.0;
            }
            per = Math.Round(per, 1);
            // Lost 0 of total 0 divides to NaN, which survives Math.Round, so it is mapped to 0
            // here and packetInfo reads "0/0(0%)".
            if (Double.IsNaN(per))
            {
                per = 0.0;
            }
            detail.packetInfo = detail.lostPacket + "/" + detail.totalPacket + "(" + per + "%)";
            detail.createdDate = WiFiPerfUtil.getCurrentDateTime();
            addServerLogInterval(detail, isReload);
        }


        /// <summary>
        /// Same parsing and loss calculation as the UDP interval parser, but the result overwrites
        /// the newest session's summary. Unlike the TCP final result, no zero-transfer check is
        /// made.
        /// </summary>
        private void parseAndSaveUDPFinalResult(string data)
        {
            ServerLogDetail detail = new ServerLogDetail();
            detail.testType = "UDP";
            foreach (var resultItem in data.Split(','))
            {
                var item = resultItem.Split('#');
                if (item.Length == 2)
                {
                    switch (item[0].Trim())
                    {
                        case "INT":
                            detail.interval = item[1] + " sec";
                            break;
                        case "TR":
                            detail.transfer = item[1];
                            break;
                        case "BW":
                            detail.bandWidth = item[1];
                            break;
                        case "DR":
                            detail.testDirection = item[1];
                            break;
                        case "JI":
                            detail.jitter = item[1] + " ms";
                            break;
                        case "LP":
                            detail.lostPacket = item[1];
                            break;
                        case "TP":
                            detail.totalPacket = item[1];
                            break;
                    }
                }
            }


            var per = 0.0;
            try
            {
                per = Double.Parse(detail.lostPacket) * 100 / Double.Parse(detail.totalPacket);
            }
            catch (Exception ex)
            {
                per = 0.0;
            }
            per = Math.Round(per, 1);
            if (Double.IsNaN(per))
            {
                per = 0.0;
            }
            detail.packetInfo = detail.lostPacket + "/" + detail.totalPacket + "(" + per + "%)";
            detail.createdDate = WiFiPerfUtil.getCurrentDateTime();
            updateServerLog(detail);
        }


        /// <summary>
        /// The summary HTML is built before the insert. Inserting at index 0 makes this session the
        /// target of every following interval and final-result update.
        /// </summary>
        public void addServerLog(ServerLogDetail serverLogDetail)
        {
            serverLogDetail.createrResultSummeryHtml();
            if (logDetils == null)
            {
                logDetils = new List<ServerLogDetail>();
            }

            logDetils.Insert(0, serverLogDetail);
            System.Console.WriteLine("Added new Server Log " + logDetils.Count);
        }

        /// <summary>
        /// Copies fields onto the existing object at index 0 instead of replacing it, so its
        /// intervals list, clientIP and testDirection from the connection line are kept. If the
        /// list is empty, the update is dropped.
        /// </summary>
        public void updateServerLog(ServerLogDetail serverLogDetail)
        {
            System.Console.WriteLine("Update  Server Log " + logDetils.Count);
            if (logDetils != null && logDetils.Count > 0)
            {
                logDetils[0].interval = serverLogDetail.interval;
                logDetils[0].bandWidth = serverLogDetail.bandWidth;
                logDetils[0].transfer = serverLogDetail.transfer;
                logDetils[0].jitter = serverLogDetail.jitter;
                logDetils[0].totalPacket = serverLogDetail.totalPacket;
                logDetils[0].lostPacket = serverLogDetail.lostPacket;
                logDetils[0].packetInfo = serverLogDetail.packetInfo;
                logDetils[0].createdDate = serverLogDetail.createdDate;
                logDetils[0].testType = serverLogDetail.testType;
                logDetils[0].createrResultSummeryHtml();
                try
                {
                    System.Threading.Timer timer = null;
                    // This one-shot timer fires once after 1000 ms (the period is Infinite) on a
                    // thread-pool thread and disposes itself; timer is already assigned by the time
                    // the callback runs.
                    timer = new System.Threading.Timer((obj) =>
                    {
                        // The reload is skipped while the log window is hidden. buttonLog_Click
                        // loads the current list itself when the window is opened.
                        if (logForm != null && logForm.Visible)
                        {
                            logForm.loadServerLog(logDetils);
                        }
                        timer.Dispose();
                    }, null, 1000, Timeout.Infinite);

                }
                catch
                {

                }
            }
        }


        /// <summary>
        /// Interval rows also go newest first within the current session. addIntervalToHtml runs
        /// after the insert, so it sees the new row.
        /// </summary>
        public void addServerLogInterval(ServerLogInterval serverLogInterval, bool isReload)
        {
            System.Console.WriteLine("Added  Server Log interval " + logDetils.Count);
            if (logDetils != null && logDetils.Count > 0)
            {
                logDetils[0].intervals.Insert(0, serverLogInterval);
                logDetils[0].addIntervalToHtml();
                try
                {
                    // Final results pass false here because updateServerLog schedules its own
                    // delayed reload. Exceptions from a reload are swallowed so output parsing
                    // keeps going.
                    if (isReload)
                    {
                        if (logForm != null && logForm.Visible)
                        {
                            logForm.loadServerLog(logDetils);
                        }
                    }
                }
                catch
                {
                }
                System.Console.WriteLine("Added  Server Log interval count " + logDetils[0].intervals.Count);
            }
        }



        /// <summary>
        /// Deserializes to a dynamic object and reads start.test_start.protocol and
        /// intervals.Count. A missing member or bad JSON throws, is logged, and adds no record. A
        /// parsed record is appended at the end with Add, not inserted at index 0, so later
        /// interval and final-result updates do not target it. LogForm is reloaded in either case.
        /// </summary>
        public void parseJSONOutput(String jsonOutput)
        {
            System.Console.WriteLine("Here to parseJSONOutput... \n"+ jsonOutput);
            try
            {
                dynamic jsonObj = JsonConvert.DeserializeObject(jsonOutput);
                string protocal = jsonObj.start.test_start.protocol;
             

                int count = jsonObj.intervals.Count;
                System.Console.WriteLine("protocal " + protocal+ " interval count " + count);
                ServerLogDetail serverLogDetail = new ServerLogDetail();
                serverLogDetail.parseJson(jsonObj);
                serverLogDetail.createrResultSummeryHtml();
                serverLogDetail.addIntervalToHtml();
                logDetils.Add(serverLogDetail);
                System.Console.WriteLine("interval count "+ serverLogDetail.intervals.Count);
               
            }
            catch (Exception ex)
            {
                System.Console.WriteLine("Getting Exception in parseJSONOutput..."+ex);
            }
            try
            {
                logForm.loadServerLog(logDetils);
            }
            catch { }


        }

        /// <summary>
        /// Only writes to the console and stores nothing. A line starting "[ ID]" is treated as a
        /// tab-separated header. Any other line starting with "[" loses its bracketed ID first.
        /// </summary>
        public void parseOutput(string data)
        {
            string delimiter = "\t";
            if (data.StartsWith("[ ID]"))
            {
                System.Console.WriteLine("Header  " + data);
                string[] headerElement = data.Split(delimiter.ToCharArray());
                System.Console.WriteLine("No of Element in header is " + headerElement.Count());
                foreach (string ob in headerElement)
                {
                    System.Console.WriteLine("hed " + ob);
                }
            }
            else if (data.StartsWith("["))
            {
                System.Console.WriteLine("Before Result  " + data);
                // Skips the closing bracket and the character after it. For "[  5]  0.00-1.00
                // sec", ']' is at index 4, so the substring starts at 6, and TrimStart leaves
                // "0.00-1.00 sec".
                data = data.Substring(data.IndexOf("]") + 2);
                data = data.TrimStart();
                System.Console.WriteLine("Result  " + data);
                string[] resultElement = data.Split(delimiter.ToCharArray());
                System.Console.WriteLine("No of Element in result is " + resultElement.Count());
                foreach (string ob in resultElement)
                {
                    System.Console.WriteLine("result " + ob);
                }
            }
        }

        private void MainForm_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Process.Close releases the handle but does not end the process, which FormClosing has
        /// already killed. If no process was ever started, the null reference is caught and logged.
        /// </summary>
        private void MainForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            System.Console.WriteLine("Closed Window Form..");
            try
            {
                process.Close();
            }
            catch (Exception ex)
            {
                System.Console.WriteLine("Exception " + ex.Message);
            }
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            System.Console.WriteLine("Closing Window Form..");
            // Killing the server here also releases the server thread from WaitForExit, so that
            // foreground thread can finish and the application can exit.
            stopiPerfServer();
        }


        /// <summary>
        /// Kills every process named wifiperf_endpoint on the machine, not only the one this form
        /// started. Kill and socket shutdown share one try block, so if a Kill throws, the
        /// remaining processes and the socket server are left as they are and the exception is only
        /// logged.
        /// </summary>
        public void stopiPerfServer()
        {
            try
            {
                Process[] processes = Process.GetProcessesByName("wifiperf_endpoint");
                foreach (Process pro in processes)
                {
                    pro.Kill();
                }
                if (socketServer != null)
                {
                    socketServer.StopSocketServer();
                    socketServer = null;
                }
            }
            catch (Exception ex)
            {
                System.Console.WriteLine("Exception " + ex.Message);
            }
        }

        /// <summary>
        /// Label changes are sent to the UI thread with Invoke, which waits until the UI thread has
        /// run them. Losing the network clears the SSID and IP labels and shows "NO".
        /// </summary>
        private void NetworkAvailabilityChanged(object sender, NetworkAvailabilityEventArgs e)
        {
            if (e.IsAvailable)
            {
                System.Console.WriteLine("Network Available");
                this.Invoke((MethodInvoker)(() =>
                {
                    txtIPAddress.Text = GetLocalIPAddress();
                    txtSSID.Text = getConnectedSSID();
                    txtYesNo.Text = "YES";

                }));
            }
            else
            {
                System.Console.WriteLine("Network Unavailable");
                this.Invoke((MethodInvoker)(() =>
                {
                    txtIPAddress.Text = "";
                    txtSSID.Text = "";
                    txtYesNo.Text = "NO";
                }));
            }

        }




        /// <summary>
        /// Returns "" on any exception. That includes the case where no interface passes the
        /// filter, because wlanInt is still null when its properties are read.
        /// </summary>
        public static string GetLocalIPAddress()
        {
            var localIP = "";
            try
            {
                NetworkInterface wlanInt = null;

                foreach (var networkInterface in NetworkInterface.GetAllNetworkInterfaces())
                {
                    if (networkInterface.NetworkInterfaceType != NetworkInterfaceType.Loopback
                     && networkInterface.NetworkInterfaceType != NetworkInterfaceType.Tunnel
                     && networkInterface.OperationalStatus == OperationalStatus.Up
                     && !networkInterface.Name.StartsWith("vEthernet")
                     && !networkInterface.Description.Contains("Hyper-v"))
                    {
                        // From the up, non-loopback, non-tunnel, non-Hyper-V interfaces, the one
                        // with the lowest IPv4 index is chosen. A candidate without IPv4
                        // properties never replaces the current one, and a current one without
                        // them is replaced by the next that has them. The "Hyper-v" match is
                        // case-sensitive.
                        if (wlanInt == null)
                            wlanInt = networkInterface;
                        else
                        {
                            if (networkInterface.GetIPProperties().GetIPv4Properties() != null && (wlanInt.GetIPProperties().GetIPv4Properties() == null || networkInterface.GetIPProperties().GetIPv4Properties().Index < wlanInt.GetIPProperties().GetIPv4Properties().Index))
                                wlanInt = networkInterface;
                        }
                    }
                }

                // If the chosen interface has several IPv4 unicast addresses, the last one listed
                // is returned.
                foreach (UnicastIPAddressInformation ip in wlanInt.GetIPProperties().UnicastAddresses)
                {
                    if (ip.Address.AddressFamily == AddressFamily.InterNetwork)
                    {
                        localIP = ip.Address.ToString();
                    }
                }
            }
            catch (Exception ex)
            {

            }
          
            return localIP;
        }

        /// <summary>
        /// Runs netsh synchronously and reads all of its output before Close. It returns the first
        /// line containing "SSID" but not "BSSID", or string.Empty if no such line exists.
        /// </summary>
        public string getConnectedSSID()
        {
            Process p = new Process
            {
                StartInfo =
                {
                    FileName = "netsh.exe",
                    Arguments = "wlan show interfaces",
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                    CreateNoWindow = true
                }
            };
            p.Start();
            string output = p.StandardOutput.ReadToEnd();
            p.Close();
            var ssidString = output.Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries)
                  .FirstOrDefault(l => l.Contains("SSID") && !l.Contains("BSSID"));
            if (ssidString == null)
            {
                return string.Empty;
            }
            // Splitting "    SSID   : HomeNet" on ':' gives ["    SSID   ", " HomeNet"], and
            // TrimStart yields "HomeNet". Only the text between the first and second colon is
            // kept.
            string ssid = ssidString.Split(new string[] { ":" }, StringSplitOptions.RemoveEmptyEntries)[1].TrimStart();
            System.Console.WriteLine("ssid "+ssid);
            return ssid;
        }

        private void buttonLog_Click(object sender, EventArgs e)
        {
            // A fresh LogForm is created on every click and replaces the field, so background
            // updates reach only the newest window. It opens at the main form's position, already
            // filled with the current list.
            logForm = new LogForm(this);
            logForm.Location = this.Location;
            logForm.loadServerLog(logDetils);
            logForm.Show();
        }
    }
}
