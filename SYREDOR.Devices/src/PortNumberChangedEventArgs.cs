/*
 * Carries an old and a new port number as event data, set by the constructor and changeable
 * afterwards through public setters.
 */
using System;

namespace SYREDOR.Devices
{
    public class PortNumberChangedEventArgs : EventArgs
    {
        private int _oldNumber;
        private int _newNumber;

        public int OldNumber
        {
            get { return _oldNumber; }
            set { _oldNumber = value; }
        }

        public int NewNumber
        {
            get { return _newNumber; }
            set { _newNumber = value; }
        }
        /// <summary>
        /// Stores both values as given without any range check, so zero, negative or equal numbers
        /// are accepted.
        /// </summary>
        public PortNumberChangedEventArgs(int oldValue, int newValue)
        {
            _oldNumber = oldValue;
            _newNumber = newValue;
        }
    }
}
