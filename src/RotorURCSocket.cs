/*
 * Talks to a rotor controller over TCP using JSON-style text. initCommunication creates the
 * client, wires its events, marks the link open and starts thPoll; the connection itself is made
 * by thPoll, which retries Connect whenever the client is not connected and, while isOpen is set,
 * sends a POLL request every 500 ms. Replies arrive on the client's event thread, where
 * clientURC_DataReceived pulls AZ and EL values into the current position. thPoll also sets the
 * stopped flags from position and last target, and the Connected and Disconnected events keep
 * isOpen in step with the link.
 */
using System;
using System.IO;
using System.Globalization;
using System.Threading;
using System.Net.NetworkInformation;
using SuperSimpleTcp;
using System.Text;

namespace SkyScanner
{
	class RotorURCSocket : rotorInterface
	{
		SimpleTcpClient clientURC;
		bool isOpen;

		private Thread threadHandler;
		private ThreadStart tsHandler;
		private DateTime timeStamplastMessage;
		private double lastAz, lastEl;

		//***************** isRotorActive **********************************************
		public override bool isRotorActive()
		{
			// True only if an AZ or EL value was parsed within the last three seconds.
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
				// Each message is terminated with a carriage return; any exception from the client
				// gives false.
				clientURC.Send(data+"\r");
			}
			catch (Exception exc)
			{
				return false;
			}
			return true;
		}
		public override bool sendPosition(double azimuth, double elevation, string satName)
		{
			// guard the rotor limits
			azimuth = Math.Max(Properties.Settings.Default.MinRotorAzimuth, Math.Min(Properties.Settings.Default.MaxRotorAzimuth, azimuth));
			elevation = Math.Max(Properties.Settings.Default.MinRotorElevation, Math.Min(Properties.Settings.Default.MaxRotorElevation, elevation));
			// The clamped values become the recorded target: with a maximum azimuth of 360, a
			// request for 370 is stored and sent as 360.
			base.sendPosition(azimuth, elevation, satName);
			// tell where to go
			string strCommand = "{\"GOTO\":[" + azimuth.ToString("F2", new CultureInfo("en-US")) + "," + elevation.ToString("F2",new CultureInfo("en-US")) + "]}";
			// en-US formatting keeps the decimal point as a dot, which the comma-separated list
			// needs; 360 and 10.5 give {"GOTO":[360.00,10.50]}.
			return sendData(strCommand);
		}

		private void Logger(string msg)
		{
			Console.WriteLine(msg);
		}
		
		private void clientURC_Connected(object sender, ConnectionEventArgs e)
		{
			isOpen = true;
			Logger("Connected to URC Socket");
		}
		private void clientURC_Disconnected(object sender, ConnectionEventArgs e)
		{
			isOpen = false;
			Logger("Disconnected from URC socket");
		}
		private void clientURC_DataReceived(object sender, DataReceivedEventArgs e)
		{
			if (e.Data.Count == 0)
				return;
			// Braces and line breaks are stripped and the text split on commas:
			// {"AZ":123.45,"EL":10.00} yields "AZ":123.45 and "EL":10.00, each parsed after its
			// colon.
			string[] splitMessage = Encoding.UTF8.GetString(e.Data.Array, 0, e.Data.Count)
											.Replace("\r", "")
											.Replace("\n", "")
											.Replace("{", "")
											.Replace("}", "")
											.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
			foreach (string str in splitMessage)
			{
				try
				{
					// Items that are neither AZ nor EL, or fail to parse, are skipped without
					// touching the timestamp.
					if (str.Contains("\"AZ\":"))
					{
						currentAz = double.Parse(str.Substring(str.IndexOf(":") + 1), new CultureInfo("en-US").NumberFormat);
						timeStamplastMessage = DateTime.Now;
					}
					else if (str.Contains("\"EL\":"))
					{
						currentEl = double.Parse(str.Substring(str.IndexOf(":") + 1), new CultureInfo("en-US").NumberFormat);
						timeStamplastMessage = DateTime.Now;
					}
				}
				catch { }
			}
			Logger("Current Az=" + currentAz.ToString("F2") + ", El=" + currentEl.ToString("F2"));
		}
		private void clientURC_DataSent(object sender, DataSentEventArgs e)
		{
		}
		//***************** initCommunication ********************************************
		public override bool initCommunication(string ip, int sendPort, int dummy)
		{
			try
			{
				// Returns false, not true, when a link is already marked open.
				if (isConnectionOpen())
				{
					Console.WriteLine("Allready open");
					return false;
				}
				clientURC = new SimpleTcpClient(ip, sendPort);
				clientURC.Events.Connected += clientURC_Connected;
				clientURC.Events.Disconnected += clientURC_Disconnected;
				clientURC.Events.DataReceived += clientURC_DataReceived;
				clientURC.Events.DataSent += clientURC_DataSent;

				clientURC.Keepalive.EnableTcpKeepAlives = true;
				clientURC.Settings.MutuallyAuthenticate = false;
				clientURC.Settings.AcceptInvalidCertificates = false;
				clientURC.Settings.ConnectTimeoutMs = 500;

				Console.WriteLine("URC socket port open");
				// isOpen is set before any connection exists; the Connected event sets it again
				// once thPoll connects.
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
			catch (IOException exc)
			{
				Console.WriteLine("Could not open port! Exception=" + exc.Message);
			}
			return false;
		}

		private void thPoll()
		{
			Console.WriteLine("Starting thPoll() thread");
			while (true)
			{
				try
				{
					// When clientURC is null the comparison is false, so no connect is tried; a
					// failed connect is retried on the next 500 ms cycle.
					if (clientURC?.IsConnected == false)
						clientURC?.Connect();
				}
				catch (Exception exc)
				{ }
				try
				{
					if (isOpen)
					{
						sendData("{\"POLL\"}");
					}
					// Same rule as the serial rotor: within HysteresisTracking of the last target
					// means stopped.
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
				catch (Exception exc)
				{
				}
				System.Threading.Thread.Sleep(500);
			}
		}
		public override void Close()
		{
			// stop handler thread
			if (threadHandler != null && threadHandler.IsAlive)
			{
				threadHandler.Abort();
				Console.WriteLine("Stopping thPoll() thread");
			}
			// Disconnect runs before Dispose, and clearing isOpen makes sendData refuse further
			// messages.
			if (clientURC != null)
			{
				clientURC.Disconnect();
				isOpen = false;
				// Close socket 
				clientURC.Dispose();
				Console.WriteLine("Closing port");
			}
		}

	}
}
