using Microsoft.Kinect;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Media.Media3D;

namespace WpfAppTest.Kinect_Managers
{
    /// <summary>
    /// Keeps the joint positions of the first tracked skeleton, in the sensor's metres, and raises
    /// PropertyChanged("scldskeleton") on each skeleton frame that has one.
    /// </summary>
    class Kinect_Skeleton_Manager
    {
        private KinectSensor ksensor;
        private Skeleton[] skeletons;

        /// <summary>
        /// Filled in joint order (0 HipCenter, 1 Spine, 2 ShoulderCenter, 3 Head, ... 11 HandRight),
        /// and later frames only overwrite the values, so Gesture_Recognition can read by position.
        /// </summary>
        private Dictionary<JointType, Vector3D> scldskeleton = new Dictionary<JointType, Vector3D>();

        public event PropertyChangedEventHandler PropertyChanged;

        public Kinect_Skeleton_Manager(KinectSensor kinect)
        {
            ksensor = kinect;
            Start();
        }

        public void Start()
        {
            ksensor.SkeletonStream.Enable();
            ksensor.SkeletonFrameReady += new EventHandler<SkeletonFrameReadyEventArgs>(skeletonFrameReady);
        }

        public void Stop()
        {
            ksensor.SkeletonStream.Disable();
        }

        public void skeletonFrameReady(object sender, SkeletonFrameReadyEventArgs e)
        {
            using (SkeletonFrame myframe = e.OpenSkeletonFrame())
            {
                if (myframe == null)
                    return;
                if (skeletons == null)
                {
                    skeletons = new Skeleton[myframe.SkeletonArrayLength];
                }
                myframe.CopySkeletonDataTo(skeletons);

                Skeleton tracked = skeletons.FirstOrDefault(s => s != null && s.TrackingState == SkeletonTrackingState.Tracked);
                if (tracked == null)
                    return;
                foreach (Joint joint in tracked.Joints)
                {
                    scldskeleton[joint.JointType] = new Vector3D(joint.Position.X, joint.Position.Y, joint.Position.Z);
                }
                NotifyPropertyChanged("scldskeleton");
            }
        }

        private void NotifyPropertyChanged(String propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public Dictionary<JointType, Vector3D> getScldSkeleton()
        {
            return scldskeleton;
        }
    }
}
