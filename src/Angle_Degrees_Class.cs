/*
 * Reads and sets the tilt of the shared Kinect sensor, Kinect_Device.ksensor, in whole degrees,
 * and reports bad input in a message box instead of throwing.
 */
using System;
using System.Windows;

using WpfAppTest.Kinect_Managers;

namespace WpfAppTest
{
    class Angle_Degrees_Class
    {
        /* Constructor */
        public Angle_Degrees_Class() { }

        #region methods
        public void Set_button(String str)
        {
            try
            {
                // Convert.ToInt32 turns "12" into 12. Text like "abc" throws FormatException, and
                // digits beyond the int range throw OverflowException.
                int deg = Convert.ToInt32(str);

                // If the sensor rejects this value as out of range, the
                // ArgumentOutOfRangeException is handled by the catch below.
                Kinect_Device.ksensor.ElevationAngle = deg;

            }
            catch (Exception ex) when (ex is ArgumentOutOfRangeException || ex is FormatException || ex is OverflowException)
            {
                // An angle out of range, or text that is not a whole number.
                MessageBox.Show("-27 <= Angle <= 27");
            }
        }

        /// <summary>
        /// Reads the sensor on every access; nothing is cached.
        /// </summary>
        public int Get_current_angle
        {
            get { return Kinect_Device.ksensor.ElevationAngle; }
        }
        #endregion
    }
}
