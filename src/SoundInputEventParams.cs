using System;

namespace SkyScanner
{
    /// <summary>
    /// Tells whether sound data comes from the input, and the input's name
    /// </summary>
    public class SoundInputEventParams : EventArgs
    {
        public string name;
        public bool activeData;
    }
}
