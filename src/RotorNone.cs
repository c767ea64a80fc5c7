/*
 * Stands for having no rotor: isRotorActive always returns false and every other call falls
 * through to the base class.
 */
using System;

namespace SkyScanner
{
    internal class RotorNone : rotorInterface
	{
		private const bool debug = false;

		private System.Threading.Thread threadHandler;
		private System.Threading.ThreadStart tsHandler;
		private DateTime timeStamplastMessage;
		private double lastAz, lastEl;

		public override bool isRotorActive()
		{
			return false;
		}
		public RotorNone() {}

	}
}
