/*
 * Drives a rotor controller over a serial port with short ASCII commands. initCommunication opens
 * the port, hooks MyPort_DataReceived and starts thPoll, which alternately sends an azimuth query
 * and an elevation query and waits briefly for the handler to mark a reply. The handler decodes
 * the reply as tenths of a degree for whichever axis flag is set, then clears the shared response
 * text and sets replyOK. After each query the poll thread compares position with the last target
 * to set the stopped flags, while sendPosition clamps a target and sends three commands with short
 * pauses.
 */
using System;
using System.IO;
using System.IO.Ports;
using System.Globalization;
using System.Threading;
using System.Text;

namespace SkyScanner
{
	class RotorOE5JFL : rotorInterface
	{
		/// <summary>
		/// Guards strResponse, which the serial event thread appends to and sendData clears from
		/// the poll or caller thread.
		/// </summary>
		private readonly object mutTX = new object();
		SerialPort serialport = new SerialPort();
		private const bool debug = false;

		private System.Threading.Thread threadHandler;
		private System.Threading.ThreadStart tsHandler;
		private DateTime timeStamplastMessage;
		private double lastAz, lastEl;
		private string strResponse = "";
		/// <summary>
		/// Set by the data handler once a reply is consumed; thPoll clears it before each query and
		/// then waits for it.
		/// </summary>
		private bool replyOK;
		/// <summary>
		/// Tell the data handler which axis the pending reply belongs to; at most one is set per
		/// poll step.
		/// </summary>
		private bool azRequest, elRequest;
		public override bool isConnectionOpen()
		{
			return serialport.IsOpen;
		}
		public override bool isRotorActive()
		{
			// True only if a reply was handled within the last three seconds; before any reply the
			// timestamp is DateTime.MinValue, so this returns false.
			return (timeStamplastMessage > (DateTime.Now - TimeSpan.FromSeconds(3)));
		}

		//***************************** init OE5JFL COM port *********************************
		public override bool initCommunication(string comPort, int baudrate)
		{
			Console.WriteLine("OE5JFL init port, comport=" + comPort + ", baudrate=" + baudrate);
			try
			{
				if (isConnectionOpen())
				{
					Console.WriteLine("OE5JFL, already open");
					return false;
				}
				serialport.PortName = comPort;
				serialport.BaudRate = baudrate;
				serialport.DtrEnable = true;
				serialport.Handshake = Handshake.None;
				serialport.WriteTimeout = 100;
				serialport.ReadBufferSize = 8192;

				serialport.Open();
				// The handler is added once the port is open, so a failed open followed by a retry
				// does not add it twice; once the port is open, a second call returns earlier.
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
				Console.WriteLine("OE5JFL, could not open port! Exception=" + exc.Message);
			}
			return false;
		}
		private void MyPort_DataReceived(object sender, SerialDataReceivedEventArgs e)
		{
			SerialPort sp = (SerialPort)sender;
			byte[] buf = new byte[sp.BytesToRead];
			sp.Read(buf, 0, buf.Length);
			string inStr = Encoding.UTF8.GetString(buf);
			lock (mutTX) strResponse += inStr;
			Console.WriteLine("Data from rotor=[" + inStr + "], collected string=[" + strResponse + "]");
			// Shorter fragments stay in strResponse and are joined with the bytes of the next
			// event.
			if (strResponse.Length < 4)
				return;
			try
			{
				if (azRequest == true)
				{
					Console.WriteLine("Reply waiting for Az=[" + strResponse + "]");
					// A reply containing 0000 is not trimmed, so trimming cannot leave an empty
					// string; for example 0450 becomes 450 and decodes to 45.0 degrees.
					if (strResponse.Contains("0000") == false && strResponse.Length > 1)
						strResponse = strResponse.TrimStart('0');
					double dTemp = double.Parse(strResponse, new CultureInfo("en-US").NumberFormat) / 10.0;
					if(dTemp >= 0 && dTemp <= 360)
						currentAz = dTemp;
					azRequest = false;
				}
				if (elRequest == true)
				{
					Console.WriteLine("Reply waiting for El=[" + strResponse + "]");
					if (strResponse.Contains("0000") == false && strResponse.Length > 1)
						strResponse = strResponse.TrimStart('0');
					// Elevation replies carry an offset of 900 tenths: 1350 gives (1350 - 900) /
					// 10 = 45.0 degrees; results outside 0 to 90 are dropped but still count as a
					// reply.
					double dTemp = (double.Parse(strResponse, new CultureInfo("en-US").NumberFormat) - 900) / 10.0;
					if (dTemp >= 0 && dTemp <= 90)
						currentEl = dTemp;
					elRequest = false;
				}
			}
			catch (Exception exc)
			{
				if (azRequest == true)
					Console.WriteLine("Error when decoding Azimuth reply" + exc.Message);
				if (elRequest == true)
					Console.WriteLine("Error when decoding Elevation reply" + exc.Message);
			}

			// Reached even after a parse error, so the buffer is reset, the rotor counts as active
			// and the waiting poll step moves on.
			strResponse = "";
			timeStamplastMessage = DateTime.Now;
			replyOK = true;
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
			Console.WriteLine("OE5JFL Closing port");
			serialport.Close();
			serialport.Dispose();
		}

		//************************************* Poll task **********************************
		private void thPoll()
		{
			// Step of a three-step cycle: 0 queries azimuth, 1 queries elevation, 2 resets to 0.
			int pollTimer = 0;
			Console.WriteLine("thPoll() started");
			try
			{
				while (true)
				{
					if (isConnectionOpen() == true)
					{
						try
						{
							// These are cleared before each request so the wait below only sees the
							// reply to this request, decoded for the axis that was asked for.
							replyOK = false;
							azRequest = elRequest = false;
							switch (pollTimer)
							{
								case 0:
									azRequest = true;
									sendData("?o");
									pollTimer++;
									break;
								case 1:
									elRequest = true;
									sendData("?p");
									pollTimer++;
									break;
								case 2:
									// The continue skips the reply wait and the 100 ms sleep, so
									// the next azimuth query follows at once.
									pollTimer = 0;
									continue;
							}

							// wait for reply before going to next polling cycle...
							// timeout 200mS
							int toutTimer = 10;
							// Ten checks 20 ms apart; on timeout the previous readings are kept
							// and the stopped flags below are still updated from them.
							while (toutTimer > 0)
							{
								toutTimer--;
								if (replyOK == true)
								{	// got response ok
									if(azRequest == true)
										Console.WriteLine("thPoll::Got reply on Azimuth request");
									if (elRequest == true)
										Console.WriteLine("thPoll::Got reply on Elevation request");
									break;
								}
								else
									Thread.Sleep(20);
							}
							if (toutTimer == 0)
								Console.WriteLine("thPoll::Timeout waiting for reply");

							// Within HysteresisTracking of the target counts as stopped: with a
							// hysteresis of 1, target 180 and current 179.5, AzRotorStopped is
							// true. After forceGoto the 4711 target makes the difference large, so
							// the flags go false.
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
							Console.WriteLine("thPoll::" + exc.Message);
						}
					}
					Thread.Sleep(100);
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
		/// <param name="data"></param>
		public override bool sendData(string data)
		{
			if (isConnectionOpen() == false)
				return false;
			Console.WriteLine("OE5JFL send data=" + data);
			lock (mutTX)
			{
				// Clearing before the write drops leftover partial text so it cannot prefix the
				// reply to this command.
				strResponse = "";
				try
				{
					serialport.Write(data);
				}
				catch (Exception exc)
				{
					Console.WriteLine("OE5JFL Senddata:" + exc.ToString());
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// send rotor azimuth/elevation - control strings
		/// format of data to send: !d0010, !eaaaa, !feeee
		/// aaaa = azimut, 4 digits ascii, tenth of degree
		/// eeee = elevation, 4 digits ascii, tenth of degree
		/// </summary>
		public override bool sendPosition(double azimuth, double elevation, string satName)
		{
			double dTemp;
			// guard azimuth boundsaries
			double minEl = Properties.Settings.Default.MinRotorElevation;
			double maxEl = Properties.Settings.Default.MaxRotorElevation;
			double minAz = Properties.Settings.Default.MinRotorAzimuth;
			double maxAz = Properties.Settings.Default.MaxRotorAzimuth;

			// Clamping happens before base.sendPosition records the target, so the recorded target
			// and the sent commands use the same values.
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

			string strCommand = "";
			// 1. Special command
			strCommand = "!d0010";
			sendData(strCommand);
			System.Threading.Thread.Sleep(50);

			// 2. Azimut 
			dTemp = azimuth* 10;
			// Tenths of a degree padded to four digits: azimuth 123.4 gives 1234 and the command
			// !e1234.
			strCommand = "!e" + dTemp.ToString("0000");
			sendData(strCommand);
			System.Threading.Thread.Sleep(30);

			// 3. elevation
			dTemp =elevation * 10;
			// Elevation 5.0 gives 50 and the command !f0050.
			strCommand = "!f" + dTemp.ToString("0000");
			return sendData(strCommand);
		}
	}
}
