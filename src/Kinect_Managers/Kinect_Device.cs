/*
 * Picks a connected Kinect sensor when constructed, then Start and Stop run it with its depth,
 * RGB, skeleton and audio managers. The sensor and three managers are static, so the most recently
 * created instance sets them for all code.
 */
using System.Linq;
using Microsoft.Kinect;
using System.Windows;

namespace WpfAppTest.Kinect_Managers
{
    class Kinect_Device
    {
        //declaration of objs
        public static KinectSensor ksensor;
            
        public  Kinect_Audio_Manager audioMan;
       
        public static Kinect_Depth_Manager depthMan;
        
        public static Kinect_RGB_Manager rgbMan;
        
        public static Kinect_Skeleton_Manager skelMan;
          
        //constructor fetches a Kinect device on instantiatio of the class
        public Kinect_Device()
        {
            // FirstOrDefault gives null when no sensor reports Connected, for example one still
            // initializing or unplugged.
            ksensor = KinectSensor.KinectSensors
                .Where(sensorToCheck => sensorToCheck.Status == KinectStatus.Connected)
                .FirstOrDefault();
            
            if (ksensor == null)
            {
                MessageBox.Show("No sensor attached","User Info", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        //method to start the device and instantiate further objs
        public void Start()
        {
            // ksensor is null when the constructor found no sensor, so callers check it first, as
            // MainWindow does.
            ksensor.Start();
            ksensor.AudioSource.EchoCancellationMode = EchoCancellationMode.CancellationAndSuppression;
           
            depthMan = new Kinect_Depth_Manager(ksensor);

            rgbMan = new Kinect_RGB_Manager(ksensor);

            skelMan = new Kinect_Skeleton_Manager(ksensor);

            audioMan = new Kinect_Audio_Manager(ksensor);
        }

        //method for stopping the Kinect devide and corrsponding managers
        public void Stop()
        {
            if ( ksensor != null)
            {
                // Managers stop before the sensor, and each exists only once Start has run.
                audioMan.Stop();
                depthMan.Stop();
                rgbMan.Stop();
                skelMan.Stop();
                ksensor.Stop();
            }
        }
    }
}
