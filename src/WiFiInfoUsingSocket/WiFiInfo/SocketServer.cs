/*
 * Runs a TCP server on a background thread that answers a fixed request with details of the
 * currently connected Wi-Fi network. StartSocketServer starts the accept loop, which listens on
 * port 5208 on all interfaces and hands each accepted client to its own background thread.
 * ProcessTCPConnection reads one request and, if it begins with the expected token, replies with
 * one line built by getConnectedNetworkInfo, then closes the connection. StopSocketServer clears
 * the shared keepListening flag and stops the listener so the accept loop can end.
 */
using System;
using System.Linq;
using System.Text;
using System.Net.Sockets;
using System.Net;
using Newtonsoft.Json;
using System.Threading;
using WiFiInfoUsingSocket.WiFiInfo;

namespace WiFiInfoUsingSocket.WiFiInfo
{
    class SocketServer
    {
        /// <summary>
        /// Shared between the thread calling StopSocketServer and the listener thread, which checks
        /// it on each pass of the accept loop.
        /// </summary>
        private Boolean keepListening = true;
        private Thread serverThread;
        private TcpListener serverSocket;

        public void StopSocketServer()
        {
            // Clearing the flag before stopping the listener means that when Stop makes the
            // pending accept fail, the loop sees false and exits instead of accepting again.
            this.keepListening = false;
            if (serverThread != null)
            {
                if (serverSocket != null)
                {
                    serverSocket.Stop();
                }
                try
                {
                    // Any exception from Abort is swallowed, so stopping still completes on
                    // runtimes where aborting a thread is not supported.
                    serverThread.Abort();
                }
                catch(Exception) { }
                

            }
        }
        public void StartSocketServer()
        {
            // Each call creates a new listener thread and overwrites this field, so
            // StopSocketServer only acts on the most recent one.
            serverThread = new Thread(new ThreadStart(this.StartTCPListening));
            serverThread.Start();

        }


        private void StartTCPListening()
        {
             string portNumber = "5208";
           string ip_address = "0.0.0.0";  // Set default to allow all locally by default
            try
            {
               
                Int32 port = Int32.Parse(portNumber);
                IPAddress ip = IPAddress.Parse(ip_address);
                serverSocket = new TcpListener(ip, port);
                serverSocket.Start();
                keepListening = true;
                while (keepListening ==true)
                {
                    // set socket to null
                    TcpClient client = null;
                    try
                    {
                        // Blocks until a client connects, or throws once the listener is stopped.
                        client = serverSocket.AcceptTcpClient();
                        Console.WriteLine("Received new connection...");
                        // Each client gets its own thread, so a slow client does not hold up the
                        // next accept; it runs in the background, so an idle client does not keep
                        // the program from exiting.
                        Thread thread = new Thread(() => {
                            this.ProcessTCPConnection(client);
                        });
                        thread.IsBackground = true;
                        thread.Start();
                        Console.WriteLine("Waiting for new connection...");
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine("Unable to accept connection..."+ex.Message);
                        if (client != null) client.Close();

                    }
                }
            }
            catch (Exception ex)
            {
                // Reached if the address or port cannot be parsed or bound; the thread then ends
                // and nothing retries.
                Console.WriteLine("Unable to start socket connection..." + ex.Message);
               
            }
        }

        private void ProcessTCPConnection(TcpClient connection)
        {

            try
            {

                Console.WriteLine("Processing new connection...");
                // The buffer is the 12-character token plus one byte, 13 in all, so a single read
                // takes at most the token and one trailing byte such as a newline. Unfilled bytes
                // stay zero and decode as NUL characters.
                Byte[] bytes = new Byte["EP_WiFi_Info".Length + 1];
                NetworkStream tcpStream = connection.GetStream();
                
                int i;
                // The result is the number of bytes actually read; zero means the client closed
                // without sending anything. A single Read may also return only part of what was
                // sent.
                i = tcpStream.Read(bytes, 0, "EP_WiFi_Info".Length + 1);
                if (i != 0)
                {
                    // read the data from stream
                    string data = System.Text.Encoding.ASCII.GetString(bytes);
                    
                    Console.WriteLine("Received Data From Client is: " + data);

                    if (!string.IsNullOrEmpty(data))
                    {


                        Console.WriteLine("Processing data...");
                        // StartsWith accepts the extra trailing byte, so "EP_WiFi_Info\n" matches
                        // as well as the bare token.
                        if (data.StartsWith("EP_WiFi_Info"))
                        {
                            string connectedNetworkInfo = getConnectedNetworkInfo();


                            // With no network information, the client still gets a bare line
                            // ending rather than no reply.
                            string returnValue = "\r\n";

                            if (connectedNetworkInfo != null)
                            {
                                returnValue = connectedNetworkInfo +"\r\n";
                            }
                            Console.WriteLine("Connected Network Info is: " + returnValue);
                            Byte[] returnStream = Encoding.UTF8.GetBytes(returnValue);
                            
                            tcpStream.Write(returnStream, 0, returnStream.Length);
                            tcpStream.Flush();

                            Console.WriteLine("done writing to client....");

                            connection.Close();
                            
                        }
                        else
                        {
                            Console.WriteLine("Data is not matching...");

                        }

                    }
                    else
                    {
                        Console.WriteLine("received data is not valid...");
                    }

                }
                else
                {

                    Console.WriteLine("Received data length is 0 so socket will be terminated..");
                }
            
        }
        catch (Exception ex)
            {

                Console.WriteLine("Unable to read or write to scoket stream..." + ex.Message);
            }
            finally
            {
                // close the socket and streams in all cases
                connection.Close();
            }
        }

        /// <summary>
        /// Returns null on any failure, including a missing result or a non-numeric channel, which
        /// the caller turns into an empty reply line.
        /// </summary>
        public  static String getConnectedNetworkInfo()
        {
            try
            {


                Console.WriteLine("Fetching network information..");
                NetworkInformation netinfo = new NetworkInformation();
                NetworkInfoUtil networkInfo = netinfo.getNetworkInformation();
                if (networkInfo == null)
                {
                    Console.WriteLine("Network information can't be fetched....");
                    return null;
                }
                
                // Channels above 14 count as 5 GHz: channel 36 gives "5", channel 6 gives "2.4".
                if (Int32.Parse(networkInfo.Channel) > 14)
                {
                    networkInfo.chnnelBand = "5";
                }
                else
                {
                    networkInfo.chnnelBand = "2.4";
                }

                string stringConnectedNetworkInfo="";
                // The reply has the form "SSID#<ssid>$#$BSSID#<bssid>", for example SSID "Home"
                // gives "SSID#Home$#$BSSID#" followed by the access point's BSSID.
                if(networkInfo!=null)
                stringConnectedNetworkInfo = "SSID#"+networkInfo.Ssid + "$#$"+"BSSID#"+networkInfo.Bssid;
                
                return stringConnectedNetworkInfo;
            }
            catch(Exception ex)
            {
                Console.WriteLine("Utils: Error in connected network info->netinfo" + ex.Message);
            }
            return null;
        }
    }
}
