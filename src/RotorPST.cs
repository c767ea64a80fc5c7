/*
 * Drives an antenna rotor over UDP by sending text commands wrapped in <PST> tags and reading back
 * "AZ:value" and "EL:value" replies. initCommunication must be called before anything is sent; it
 * opens a SimpleUdp endpoint on the receive port and starts a background thread. That thread
 * queries azimuth and elevation every 500 ms and sets the inherited stopped flags. Replies arrive
 * asynchronously in ClientUDP_DatagramReceived, which updates currentAz, currentEl and the
 * activity timestamp. sendPosition clamps a target to the configured limits and sends it, and
 * Close stops the thread before disposing the endpoint.
 */
using System;
using System.Globalization;
using System.Threading;
using System.Text;
using SimpleUdp;

namespace SkyScanner
{
    class RotorPST : rotorInterface
    {
        /// <summary>
        /// Created in initCommunication; it receives the replies and also sends every command to
        /// ipAddress:ipSendPort.
        /// </summary>
        public UdpEndpoint clientUDP;
        int ipSendPort;
        string ipAddress;
        bool isOpen = false;
        Thread threadHandler;
        ThreadStart tsHandler;
        /// <summary>
        /// Starts at construction time, so isRotorActive reports true for the first 3 seconds even
        /// before any reply arrives.
        /// </summary>
        DateTime timeStamplastMessage = DateTime.Now;
        double lastAz = 0, lastEl=0;

        public override bool isRotorActive()
        {
            // Active means a two-field reply was handled without error in the last 3 s; with the
            // last reply at 10:00:00, this is true until 10:00:03.
            if (timeStamplastMessage > (DateTime.Now - TimeSpan.FromSeconds(3)))
                return true;
            else
                return false;
        }
        public override bool isConnectionOpen()
        {
            return isOpen;
        }

        public override bool sendData(string data)
        {
            // Before initCommunication succeeds, or after Close, nothing is sent and false is
            // returned.
            if (!isConnectionOpen())
            {
                return false;
            }
            try
            {
                clientUDP.Send(ipAddress, ipSendPort, data, 64);
            }
            catch (System.Exception)
            {
                return false;
            }

            return true;
        }

        public override bool sendPosition(double azimuth, double elevation, string satName)
        {
            double rotor_minimum_el = Properties.Settings.Default.MinRotorElevation;
            double rotor_maximum_el = Properties.Settings.Default.MaxRotorElevation;
            double rotor_minimum_az = Properties.Settings.Default.MinRotorAzimuth;
            double rotor_maximum_az = Properties.Settings.Default.MaxRotorAzimuth;
            // Each axis is clamped separately; with MaxRotorAzimuth set to 360, a request of 370
            // is sent as 360.
            if (azimuth < rotor_minimum_az)
                azimuth = rotor_minimum_az;
            if (azimuth > rotor_maximum_az) 
                azimuth = rotor_maximum_az;
            if (elevation < rotor_minimum_el) 
                elevation = rotor_minimum_el;
            if (elevation > rotor_maximum_el) 
                elevation = rotor_maximum_el;

            base.sendPosition(azimuth, elevation, satName);

            // Set moving active
            AzRotorStopped = false; 
            ElRotorStopped = false;

            // The en-US format with one decimal keeps a dot as the separator on any system locale;
            // 123.456 becomes "123.5".
            string cmd = "<PST><AZIMUTH>" + azimuth.ToString("F1", new CultureInfo("en-US").NumberFormat) + "</AZIMUTH></PST><PST><ELEVATION>" + elevation.ToString("F1", new CultureInfo("en-US").NumberFormat) + "</ELEVATION></PST> ";
            Console.WriteLine(cmd);
            return sendData(cmd);
        }

        public override bool initCommunication(string ip, int sendPort, int receivePort)
        {
            try
            {
                // A second call while open returns false and leaves the existing endpoint and
                // target in place.
                if (isConnectionOpen())
                {
                    Console.WriteLine("Allready open");
                    return false;
                }

                ipSendPort = sendPort;
                ipAddress = ip;
                clientUDP = new UdpEndpoint("", receivePort);
                clientUDP.EndpointDetected += clientUDP_EndpointDetected;
                clientUDP.DatagramReceived += ClientUDP_DatagramReceived;
                clientUDP.Start();
                Console.WriteLine("port open");
                isOpen = true;
                
                // A new poll thread is created only when none is alive, so reopening never starts
                // two loops.
                if ((threadHandler == null) || (!threadHandler.IsAlive))
                {
                    tsHandler = new ThreadStart(thPoll);
                    threadHandler = new Thread(tsHandler);
                    threadHandler.Priority = ThreadPriority.AboveNormal;
                    threadHandler.IsBackground = true;
                    threadHandler.Start();
                }
                return true;
            }
            catch (Exception error)
            {
                Console.WriteLine("Could not open port! Exception=" + error.Message);
                System.Windows.Forms.MessageBox.Show("Was not able to open communications (UDP) with PstRotator. Do you have other applications running that uses UDP interface of PstRotator?", "Error connecting", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
            }
            return false;
        }
        /// <summary>
        /// Loops forever on a background thread; exceptions are swallowed so one bad cycle doesn't
        /// end polling.
        /// </summary>
        private void thPoll()
        {
            Console.WriteLine("Starting thPoll() thread");
            while (true)
            {
                try
                {
                    if (isOpen == true)
                    {
                        // Replies to these queries are handled in ClientUDP_DatagramReceived, so
                        // the values compared below may come from an earlier cycle.
                        string cmd = "<PST>AZ?</PST><PST>EL?</PST>";
                        sendData(cmd);
                    }

                    // With HysteresisTracking 2, target 180 and current 178.5, the difference 1.5
                    // is not above 2, so the azimuth counts as stopped.
                    if (Math.Abs(currentAz - lastSetAzimuth) > Properties.Settings.Default.HysteresisTracking)   // Check in we are withing hysteresis band
                    {
                        AzRotorStopped = false; // Set moving active
                    }
                    else
                    {
                        AzRotorStopped = true;  // Set moving inactive
                    }
                    lastAz = currentAz;


                    if (Math.Abs(currentEl - lastSetElevation) > Properties.Settings.Default.HysteresisTracking)   // Check in we are withing hysteresis band
                    {
                        ElRotorStopped = false; // Set moving active
                    }
                    else
                    {
                        ElRotorStopped = true;  // Set moving inactive
                    }
                    lastEl = currentEl;

                }
                catch (Exception)
                {
                    
                }
                Thread.Sleep(500);
            }

        }
        public override void Close()
        {
            // The thread is stopped before the endpoint is disposed so the loop no longer sends
            // through it.
            if ((threadHandler != null) && (threadHandler.IsAlive))
            {
                threadHandler.Abort();
                Console.WriteLine("Stopping thPoll() thread");
            }
            if (clientUDP != null)
            {
                clientUDP.Stop();
                // isOpen is reset only when an endpoint exists.
                isOpen = false;
                clientUDP.Dispose();
                Console.WriteLine("Closing port");
            }
        }

        private static void clientUDP_EndpointDetected(object sender, EndpointMetadata md)
        {
            Console.WriteLine("Endpoint detected: " + md.Ip + ":" + md.Port.ToString());
        }

        /// <summary>
        /// Line breaks are stripped, then the text is split on colons with empty parts dropped, so
        /// "AZ:123.4\r\n" gives "AZ" and "123.4".
        /// </summary>
        private void ClientUDP_DatagramReceived(object sender, Datagram dg)
        {

            string s = Encoding.UTF8.GetString(dg.Data);

            // Remove cr/cf
            s = s.Replace("\n", "");
            s = s.Replace("\r", "");

            string[] result = s.Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries);

            // Any other shape, such as "AZ:1:2" or a reply without a colon, is only logged.
            if (result.Length == 2)
            {
                try
                {
                    result[1] = result[1].Replace("\n", "");
                    if (result[0] == "AZ")
                    {
                        currentAz = double.Parse(result[1], new CultureInfo("en-US").NumberFormat);
                        // While lastSetAzimuth still equals 4711, the first reported azimuth
                        // replaces it, so the thPoll hysteresis check compares against the actual
                        // position.
                        if (lastSetAzimuth == 4711)
                        {
                            lastSetAzimuth = currentAz;
                        }
                    }
                    else if (result[0] == "EL")
                    {
                        currentEl = double.Parse(result[1], new CultureInfo("en-US").NumberFormat);
                        if (lastSetElevation == 4711)
                        {
                            lastSetElevation = currentEl;
                        }
                    }
                    // This also runs for a two-field reply with an unknown key, so such replies
                    // keep the rotor counted as active.
                    timeStamplastMessage = DateTime.Now;
                }
                catch (Exception e)
                {
                    // A value that fails to parse is logged with the sender, and the timestamp is
                    // not updated.
                    Console.WriteLine("[" + dg.Ip + ":" + dg.Port.ToString() + "]: Could not decode [" + s +"]: " + e.Message);
                }

            }
            else
            {
                Console.WriteLine("[" + dg.Ip + ":" + dg.Port.ToString() + "]: " + Encoding.UTF8.GetString(dg.Data));
            }
        }
    }
}
