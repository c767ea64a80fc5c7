using System;
using System.Threading;

namespace SkyScanner
{
	/// <summary>
	/// Every subclass inherits this constructor, so each rotor object always starts its own
	/// background thread, even when the subclass runs a separate poll thread of its own.
	/// </summary>
	class rotorInterface
	{
		private Thread threadRotorHandler = null;
		private ThreadStart tsRotorHandler;
		// actual values read by communication to remore host
		internal double currentAz = 0; // actual/current position
		internal double currentEl = 0;
		internal bool AzRotorStopped = false; 
		internal bool ElRotorStopped = false;

		// last set values for servo
		internal double lastSetAzimuth = 4711;
		/// <summary>
		/// 4711 lies outside any valid azimuth or elevation, so the distance to the current
		/// position always exceeds the hysteresis and the rotor is reported as not yet stopped.
		/// </summary>
		internal double lastSetElevation = 4711;

		/// <summary>
		/// Base class for all external rotor control, contains all the neccessary
		/// methods for polling rotor control host, and setting new values
		/// </summary>
		public rotorInterface()
		{
			if (threadRotorHandler == null || threadRotorHandler.IsAlive == false)
			{
				tsRotorHandler = new ThreadStart(thRotorHandler);
				// This is a background thread, so it never keeps the process alive after the main
				// form closes.
				threadRotorHandler = new Thread(tsRotorHandler);
				threadRotorHandler.Priority = System.Threading.ThreadPriority.AboveNormal;
				threadRotorHandler.IsBackground = true;
				threadRotorHandler.Start();
			}
		}

		/// <summary>
		/// Force goto of servo set position, overriding the hysteresis
		/// </summary>
		public void forceGoto()
		{
			// set a result that does not match the good range, this forces a new goto
			lastSetAzimuth = 4711;
			lastSetElevation = 4711;
		}

		public void getSetPosition(ref double azimuth, ref double elevation)
		{
			azimuth = lastSetAzimuth;
			elevation = lastSetElevation;
		}
		public void getCurrentPosition(ref double azimuth, ref double elevation)
		{
			azimuth = currentAz;
			elevation = currentEl;
		}
		public virtual bool initCommunication(string ipAddress, int ipSendPort, int ipReceivePort)
		{
			return false;
		}
		public virtual bool initCommunication(string comPort, int baudrate)
		{
			return false;
		}

		public virtual bool isRotorActive()
		{
			return false;
		}
		/// <summary>
		/// Subclasses call this after clamping so the stored set point matches what was actually
		/// sent, and the stopped flags compare against it.
		/// </summary>
		public virtual bool sendPosition(double azimuth, double elevation, string satName) 
		{ 
			lastSetAzimuth = azimuth;
			lastSetElevation = elevation;
			return false; 
		}
		public virtual bool isConnectionOpen()
		{
			return false;
		}
		public virtual void Close()
		{
			// stop handler thread
			try
			{
				if (threadRotorHandler != null && threadRotorHandler.IsAlive)
				{
					// Abort raises ThreadAbortException inside thRotorHandler, which catches it
					// and ends the loop.
					threadRotorHandler.Abort();
				}
				Console.WriteLine("Stopping thRotorHandler() thread");
			}
			catch (Exception exc)
			{
			}
		}
		public virtual bool sendData(string data) { return false; }
		/// <summary>
		/// General rotor handler thread
		/// </summary>
		private void thRotorHandler()
		{
			int pollTimer = 0;
 			Console.WriteLine("++++++++++++++++++++++++ thRotorHandler() started");
			try
			{
				while (true)
				{
					if (isConnectionOpen() == true)
					{
						// The count is only incremented here and does nothing else in this class.
						pollTimer++;
					}
					Thread.Sleep(1000);
				}
			}
			catch (ThreadAbortException exc)
			{
				Console.WriteLine("++++++++++++++++++++++++ stopping thRotorHandler() thread");

			}
		}
	}
}
