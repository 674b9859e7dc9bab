using Microsoft.Kinect;

namespace WpfAppTest.Kinect_Managers
{
    /// <summary>
    /// Enables the depth stream, which skeleton tracking works from.
    /// </summary>
    class Kinect_Depth_Manager
    {
        private KinectSensor ksensor;

        public Kinect_Depth_Manager(KinectSensor kinect)
        {
            ksensor = kinect;
            Start();
        }

        public void Start()
        {
            ksensor.DepthStream.Enable();
        }

        public void Stop()
        {
            ksensor.DepthStream.Disable();
        }
    }
}
