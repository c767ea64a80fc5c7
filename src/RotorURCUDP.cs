/*
 * Talks to a rotor controller over UDP with plain text lines. initCommunication stores the target
 * address and port, starts an endpoint listening on the receive port and starts thPoll, which
 * sends POLL every 500 ms and updates the stopped flags from the current position and last target.
 * clientUDP_DatagramReceived decodes replies of the form AZ=..,EL=.. into the current position
 * and, while the targets still hold the base class value 4711, seeds them from it. sendPosition
 * clamps the target to the configured limits and sends one command line carrying the satellite
 * name and both angles.
 */
using System;
using System.IO;
using System.Globalization;
using System.Threading;
using SimpleUdp;
using System.Text;

namespace SkyScanner
{
	class RotorURCUDP : rotorInterface
	{
		public UdpEndpoint clientUDP;

		int ipSendPort;
		string ipAddress;
		bool isOpen;

		private Thread threadHandler;
		private ThreadStart tsHandler;
		private DateTime timeStamplastMessage;
		private double lastAz, lastEl;

		//***************** isRotorActive **********************************************
		public override bool isRotorActive()
		{
			// True only if a two-part reply parsed fully within the last three seconds.
			return (timeStamplastMessage > (DateTime.Now - TimeSpan.FromSeconds(3)));
		}
		public override bool isConnectionOpen()
		{
			return isOpen;
		}

		public override bool sendData(string data)
		{
			if (isConnectionOpen() == false)
				return false;
			try
			{
				// Sends to the address and port stored by initCommunication; an exception gives
				// false.
				clientUDP.Send(ipAddress, ipSendPort, data, 64);
			}
			catch (Exception exc)
			{
				return false;
			}
			return true;
		}
		public override bool sendPosition(double azimuth, double elevation, string satName)
		{
			// guard azimuth boundsaries
			double minEl = Properties.Settings.Default.MinRotorElevation;
			double maxEl = Properties.Settings.Default.MaxRotorElevation;
			double minAz = Properties.Settings.Default.MinRotorAzimuth;
			double maxAz = Properties.Settings.Default.MaxRotorAzimuth;

			if (azimuth < minAz) // min
			{
				azimuth = minAz;
			}
			if (azimuth > maxAz) // max
			{
				azimuth = maxAz;
			}
			if (elevation < minEl)  // min
			{
				elevation = minEl;
			}
			if (elevation > maxEl)  // max
			{
				elevation = maxEl;
			}
			base.sendPosition(azimuth, elevation, satName);
			// tell where to go
			string strCommand = "SN" + satName + " AZ" + azimuth.ToString("F1", new CultureInfo("en-US"))  + " EL" + elevation.ToString("F1", new CultureInfo("en-US")) + " UP" + 0 + " UM" + 0 + " DNUSB DMUSB MA4711 RR-0,123456" + "\r\n";
			// Angles use one decimal with en-US formatting: satellite ISS at azimuth 123.4,
			// elevation 10 gives SNISS AZ123.4 EL10.0 followed by the fixed fields and CRLF.
			return sendData(strCommand);
		}
		//***************** initCommunication ********************************************
		public override bool initCommunication(string ip, int sendPort, int receivePort)
		{
			try
			{
				if (isConnectionOpen())
				{
					Console.WriteLine("Allready open");
					return false;
				}
				ipSendPort = sendPort;
				ipAddress = ip;
				// Replies are received on receivePort, which may differ from the port commands go
				// to.
				clientUDP = new UdpEndpoint("", receivePort);
				
				clientUDP.EndpointDetected += clientUDP_EndpointDetected;
				clientUDP.DatagramReceived += clientUDP_DatagramReceived;
				
				clientUDP.Start();
				
				Console.WriteLine("port open");
				isOpen = true;

				if (threadHandler == null || threadHandler.IsAlive == false)
				{
					tsHandler = new ThreadStart(thPoll);
					threadHandler = new Thread(tsHandler);
					threadHandler.Priority = System.Threading.ThreadPriority.AboveNormal;
					threadHandler.IsBackground = true;
					threadHandler.Start();
				}
				
				return true;
			}
			catch (Exception exc)
			{
				Console.WriteLine("Could not open port! Exception=" + exc.Message);
			}
			return false;
		}
		//************************************* thPoll() **********************************
		private void thPoll() {
			Console.WriteLine("Starting thPoll() thread");
			while (true)
			{
				try
				{
					// POLL is sent whether or not replies arrive; isRotorActive is the only sign
					// that the rotor answers.
					if (isOpen)
					{
						sendData("POLL");
					}
					if (Math.Abs(currentAz - lastSetAzimuth) > Properties.Settings.Default.HysteresisTracking)
					{
						AzRotorStopped = false;
					}
					else
					{
						AzRotorStopped = true;
					}
					lastAz = currentAz;
					if (Math.Abs(currentEl - lastSetElevation) > Properties.Settings.Default.HysteresisTracking)
					{
						ElRotorStopped = false;
					}
					else
					{
						ElRotorStopped = true;
					}
					lastEl = currentEl;

				}
				catch (Exception exc) {
				}
				System.Threading.Thread.Sleep(500);
			}
		}
		public override void Close()
		{
			// stop handler thread
			if( threadHandler != null && threadHandler.IsAlive)
			{
				threadHandler.Abort();
				Console.WriteLine("Stopping thPoll() thread");
			}
			if(clientUDP != null)
			{
				clientUDP.Stop();
				// Cleared so later sendData calls return false.
				isOpen = false;
				// Close UDP endpoint 
				clientUDP.Dispose();
				Console.WriteLine("Closing port");
			}
		}
		private static void clientUDP_EndpointDetected(object sender, EndpointMetadata md)
		{
			Console.WriteLine("Endpoint detected: " + md.Ip + ":" + md.Port);
		}

		/// <summary>
		/// Reply from rotor contains "AZ=299.7,EL=24.5"
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="dg"></param>
		private void clientUDP_DatagramReceived(object sender, Datagram dg)
		{
			string[] splitMessage;
			splitMessage = Encoding.UTF8.GetString(dg.Data).Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
			// Exactly two comma-separated parts are required: AZ=299.7,EL=24.5 gives 299.7 and
			// 24.5; anything else is only logged.
			if(splitMessage.Length == 2)
			{
				try
				{
					currentAz = double.Parse(splitMessage[0].Substring(splitMessage[0].IndexOf("=") + 1), new CultureInfo("en-US").NumberFormat);
					// If the elevation part fails, the new azimuth has already been stored and the
					// timestamp is not refreshed.
					currentEl = double.Parse(splitMessage[1].Substring(splitMessage[1].IndexOf("=") + 1), new CultureInfo("en-US").NumberFormat);
					// Reached only after both values parse. 4711 is the base class's unset target,
					// so a reply copies the current position into it and the stopped flags read
					// true until sendPosition sets a real target; the same happens after
					// forceGoto.
					timeStamplastMessage = DateTime.Now;
					// Set initial value
					if (lastSetAzimuth == 4711)
						lastSetAzimuth = currentAz;
					if (lastSetElevation == 4711)
						lastSetElevation = currentEl;
				}
				catch
				{
					Console.WriteLine("[" + dg.Ip + ":" + dg.Port + "]: Could not decode " + Encoding.UTF8.GetString(dg.Data));
				}
			}
			else
				Console.WriteLine("[" + dg.Ip + ":" + dg.Port + "]: " + Encoding.UTF8.GetString(dg.Data));
		}
	}
}
