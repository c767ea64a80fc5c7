/*
 * Drives a rotor controller over a serial port. initCommunication opens the port, hooks the
 * receive handler and starts a background poll thread. Every 500 ms that thread sends C2 and sets
 * the stopped flags by comparing the last reported position with the last set one. The receive
 * handler splits incoming text into lines, parses two numbers per line into currentAz and
 * currentEl, and stamps the time that isRotorActive checks. sendPosition clamps the target to the
 * configured limits, passes it to the base class and writes a W command through sendData, whose
 * lock is shared with the poll thread.
 */
using System;
using System.IO;
using System.IO.Ports;
using System.Globalization;
using System.Threading;
using System.Text;
using System.Text.RegularExpressions;

namespace SkyScanner
{
	/// <summary>
	/// Yaesu GS-232A and GS-232B rotor controllers on a serial port
	/// </summary>
	class RotorGS232 : rotorInterface
	{
		/// <summary>
		/// Held around each serial write so that the poll thread's C2 and a position command from
		/// another thread cannot interleave on the wire.
		/// </summary>
		private readonly object mutTX = new object();
		SerialPort serialport = new SerialPort();

		private System.Threading.Thread threadHandler;
		private System.Threading.ThreadStart tsHandler;
		private DateTime timeStamplastMessage;
		/// <summary>
		/// Holds received text that has no CR or LF yet, carried over between DataReceived events.
		/// </summary>
		private string strResponse = "";

		public override bool isConnectionOpen()
		{
			return serialport.IsOpen;
		}
		public override bool isRotorActive()
		{
			// Before the first decoded reply the stamp is DateTime's default, so this is false;
			// afterwards about six missed 500 ms polls in a row mark the rotor inactive.
			return (timeStamplastMessage > (DateTime.Now - TimeSpan.FromSeconds(3)));
		}

		//***************************** init GS-232 COM port *********************************
		public override bool initCommunication(string comPort, int baudrate)
		{
			Console.WriteLine("GS-232 init port, comport=" + comPort + ", baudrate=" + baudrate);
			try
			{
				if (isConnectionOpen())
				{
					Console.WriteLine("GS-232, already open");
					// A second call on an open port neither reconfigures it nor starts another
					// poll thread.
					return false;
				}
				serialport.PortName = comPort;
				serialport.BaudRate = baudrate;
				serialport.DtrEnable = true;
				serialport.Handshake = Handshake.None;
				serialport.WriteTimeout = 100;
				serialport.ReadBufferSize = 8192;

				serialport.Open();
				// Added once the port is open, so a retry after a failed open does not add it twice
				serialport.DataReceived += new SerialDataReceivedEventHandler(MyPort_DataReceived);
				Console.WriteLine("Opening serial port");

				if (threadHandler == null || threadHandler.IsAlive == false)
				{
					tsHandler = new ThreadStart(thPoll);
					threadHandler = new Thread(tsHandler);
					threadHandler.Priority = System.Threading.ThreadPriority.AboveNormal;
					threadHandler.IsBackground = true;
					threadHandler.Start();
				}
				return serialport.IsOpen;
			}
			catch (Exception exc)
			{
				Console.WriteLine("GS-232, could not open port! Exception=" + exc.Message);
			}
			return false;
		}

		/// <summary>
		/// Reply to C2 in whole degrees: GS-232A "+0aaa+0eee", GS-232B "AZ=aaa  EL=eee"
		/// </summary>
		private void MyPort_DataReceived(object sender, SerialDataReceivedEventArgs e)
		{
			SerialPort sp = (SerialPort)sender;
			// Reads only the bytes available now; a reply can arrive split over several events,
			// which is why the text is accumulated in strResponse.
			byte[] buf = new byte[sp.BytesToRead];
			sp.Read(buf, 0, buf.Length);
			strResponse += Encoding.ASCII.GetString(buf);
			int end;
			// Each CR or LF ends one reply. For "AZ=123  EL=045\r\n" the first pass takes "AZ=123
			// EL=045" and leaves "\n"; the second pass yields an empty reply, which is dropped
			// silently because its length is zero.
			while ((end = strResponse.IndexOfAny(new char[] { '\r', '\n' })) >= 0)
			{
				string reply = strResponse.Substring(0, end);
				strResponse = strResponse.Substring(end + 1);
				// Takes the digits after each + or =, spaces allowed: "+0123+0045" and "AZ=123
				// EL=045" both give 123 and 45. Any other count of matches leaves the position and
				// the time stamp unchanged.
				MatchCollection values = Regex.Matches(reply, @"[+=]\s*(\d+)");
				if (values.Count == 2)
				{
					currentAz = double.Parse(values[0].Groups[1].Value, new CultureInfo("en-US").NumberFormat);
					currentEl = double.Parse(values[1].Groups[1].Value, new CultureInfo("en-US").NumberFormat);
					timeStamplastMessage = DateTime.Now;
				}
				else if (reply.Length > 0)
				{
					Console.WriteLine("GS-232, could not decode [" + reply + "]");
				}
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

			// Close serial port 
			Console.WriteLine("GS-232 Closing port");
			serialport.Close();
			serialport.Dispose();
		}

		//************************************* Poll task **********************************
		private void thPoll()
		{
			Console.WriteLine("thPoll() started");
			try
			{
				while (true)
				{
					if (isConnectionOpen() == true)
					{
						sendData("C2\r");
						// The comparison uses the position from the previous reply, since the
						// reply to this C2 arrives later. Example: hysteresis 2, set azimuth 120,
						// reported 118.5 gives 1.5, so AzRotorStopped is true.
						if (Math.Abs(currentAz - lastSetAzimuth) > Properties.Settings.Default.HysteresisTracking)
						{
							AzRotorStopped = false;
						}
						else
						{
							AzRotorStopped = true;
						}
						if (Math.Abs(currentEl - lastSetElevation) > Properties.Settings.Default.HysteresisTracking)
						{
							ElRotorStopped = false;
						}
						else
						{
							ElRotorStopped = true;
						}
					}
					Thread.Sleep(500);
				}
			}
			catch (ThreadAbortException exc)
			{
				Console.WriteLine("thPoll() stopped");
			}
		}

		/// <summary>
		/// send control commands to controller
		/// </summary>
		public override bool sendData(string data)
		{
			// Returns false without writing when the port is closed, so callers need no open check
			// of their own.
			if (isConnectionOpen() == false)
				return false;
			lock (mutTX)
			{
				try
				{
					serialport.Write(data);
				}
				catch (Exception exc)
				{
					Console.WriteLine("GS-232 Senddata:" + exc.ToString());
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// send rotor azimuth/elevation: Waaa eee, whole degrees
		/// </summary>
		public override bool sendPosition(double azimuth, double elevation, string satName)
		{
			double minEl = Properties.Settings.Default.MinRotorElevation;
			double maxEl = Properties.Settings.Default.MaxRotorElevation;
			double minAz = Properties.Settings.Default.MinRotorAzimuth;
			double maxAz = Properties.Settings.Default.MaxRotorAzimuth;

			// Clamps to the configured range, e.g. with a maximum elevation of 90 a request for 95
			// becomes 90.
			if (azimuth < minAz)
				azimuth = minAz;
			if (azimuth > maxAz)
				azimuth = maxAz;
			if (elevation < minEl)
				elevation = minEl;
			if (elevation > maxEl)
				elevation = maxEl;
			base.sendPosition(azimuth, elevation, satName);

			// The "000" format rounds to whole degrees and pads to three digits: azimuth 7.6 and
			// elevation 45.2 give "W008 045\r".
			return sendData("W" + azimuth.ToString("000", new CultureInfo("en-US")) + " " + elevation.ToString("000", new CultureInfo("en-US")) + "\r");
		}
	}
}
