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
                int deg = Convert.ToInt32(str);

                // Kinect_Device.ksensor must already be set. Its setter rejects angles outside the
                // range shown below.
                Kinect_Device.ksensor.ElevationAngle = deg;

            }
            catch (System.ArgumentOutOfRangeException)
            {
                // Only ArgumentOutOfRangeException is handled here.
                MessageBox.Show("-27 <= Angle <= 27");
            }
        }

        public int Get_current_angle
        {
            get { return Kinect_Device.ksensor.ElevationAngle; }
        }
        #endregion
    }
}
