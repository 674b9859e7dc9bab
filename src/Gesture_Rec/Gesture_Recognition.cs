/*
 * Turns the scaled skeleton stream from Kinect_Device.skelMan into named gesture and pose events.
 * The constructor subscribes Gest_PropertyChanged to the skeleton manager. On each "scldskeleton"
 * notification, joint 11 feeds getGesture, which compares it with a stored earlier position, and
 * eight other joints feed getPose. Each detector counts frames and only tests once its counter
 * passes 10. A match raises PropertyChanged with the gesture or pose name as the property name,
 * and gesture matches then block the calling thread for 200 ms. stop_Gesture_Recognition removes
 * the subscription.
 */
using Microsoft.Kinect;
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows.Media.Media3D;
using WpfAppTest.Kinect_Managers;

namespace WpfAppTest.Gesture_Rec
{
    class Gesture_Recognition
    {

        public Gesture_Recognition()
        {
            start_Gesture_Recognition();
        }

        // Event handling stuff
        public event PropertyChangedEventHandler PropertyChanged;

        //Gesture
        private static int accCounter = 0;
        //Pose
        private int accCounter1 = 0;

        /// <summary>
        /// Joint-11 position at the start of the current gesture window. getGesture measures the
        /// movement from here to the latest frame.
        /// </summary>
        private Vector3D prevRightHand;

        public void Gest_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The skeleton manager may raise other names; only this one drives detection.
            if (e.PropertyName == "scldskeleton")
            {
                if (accCounter == 0)
                {

                    prevRightHand = Kinect_Device.skelMan.getScldSkeleton().ElementAt(11).Value;
                }

                // The stored position is passed as curPointPos and the latest one as prevPointPos.
                // So inside getGesture, axisTracking is the latest position minus the stored one.
                getGesture(prevRightHand, Kinect_Device.skelMan.getScldSkeleton().ElementAt(11).Value);

                getPose(Kinect_Device.skelMan.getScldSkeleton().ElementAt(10).Value, Kinect_Device.skelMan.getScldSkeleton().ElementAt(8).Value, Kinect_Device.skelMan.getScldSkeleton().ElementAt(9).Value, Kinect_Device.skelMan.getScldSkeleton().ElementAt(6).Value, Kinect_Device.skelMan.getScldSkeleton().ElementAt(4).Value, Kinect_Device.skelMan.getScldSkeleton().ElementAt(5).Value, Kinect_Device.skelMan.getScldSkeleton().ElementAt(3).Value, Kinect_Device.skelMan.getScldSkeleton().ElementAt(1).Value);
            }
        }

        //Cooldown between gestures
        public void gestureCooldown() {
            // Sleeps on the thread that raised the skeleton event, so this handler returns 200 ms
            // later.
            Thread.Sleep(200);
        }

        //Cooldown beteen poses
        public void poseCooldown() {
            Thread.Sleep(500);
        }


        //Method for detecting specific body pose and gives out the name of the pose
        public void getPose(Vector3D wristR, Vector3D shoulderR, Vector3D elbowR, Vector3D wristL, Vector3D shoulderL, Vector3D elbowL, Vector3D headPos, Vector3D spinePos) {
            // Both angles come from GetBodySegmentAngle. The joints are passed
            // wrist-elbow-shoulder for the left arm but shoulder-elbow-wrist for the right, so the
            // two angles are measured from opposite ends.
            float lefthandAngle = (float)GetBodySegmentAngle(wristL, elbowL, shoulderL);
            float righthandAngle = (float)GetBodySegmentAngle(shoulderR, elbowR, wristR);

            float gestureSizeRight = Distance3D(wristR.X, wristR.Y, wristR.Z, headPos.X, headPos.Y, headPos.Z);
            float gestureSizeLeft = Distance3D(wristL.X, wristL.Y, wristL.Z, headPos.X, headPos.Y, headPos.Z);

            float abstandRechterArm = Distance3D(wristR.X, wristR.Y, wristR.Z, spinePos.X, spinePos.Y, spinePos.Z);
            float abstandLinkerArm = Distance3D(wristL.X, wristL.Y, wristL.Z, spinePos.X, spinePos.Y, spinePos.Z);

            float axisSpineHead = (float)Math.Abs(Kinect_Device.skelMan.getScldSkeleton().ElementAt(2).Value.X - spinePos.X);

            float abstandRechtSzentrumstor = (float)Math.Abs(Kinect_Device.skelMan.getScldSkeleton().ElementAt(2).Value.X - wristL.X);
            float abstandLinksSzentrumstor = (float)Math.Abs(Kinect_Device.skelMan.getScldSkeleton().ElementAt(2).Value.X - wristR.X);

            // The pose counter is reset only on a match. After 10 frames without a pose, every
            // frame is tested until one fires.
            if (accCounter1 > 10)
            {
                // Every pose requires both elbows' Z to exceed the head's Z minus 0.3.
                if (elbowL.Z > headPos.Z - 0.3 && elbowR.Z > headPos.Z - 0.3)
                {

                    //Calibrate_Gesture
                    if(wristL.Y > elbowL.Y && wristR.Y > elbowR.Y) {
                        // Calibrate: both wrists above their elbows, left angle strictly between
                        // 85 and 95, right angle strictly between 95 and 105.
                        if (lefthandAngle > 85 && lefthandAngle < 95 && righthandAngle > 95 && righthandAngle < 105)
                        {
                            Console.WriteLine("calibrate_pose");
                            NotifyPropertyChanged("calibrate_pose");
                            accCounter1 = 0;

                            return;
                        }

                        //Hands above level
                        if (elbowL.Y > Kinect_Device.skelMan.getScldSkeleton().ElementAt(2).Value.Y && elbowR.Y > Kinect_Device.skelMan.getScldSkeleton().ElementAt(2).Value.Y)
                            if (gestureSizeRight > 0.5 && gestureSizeLeft > 0.5)
                            {
                                // Hands up: wrists above elbows, both elbows above joint 2's Y,
                                // and each wrist more than 0.5 from the head.
                                Console.WriteLine("both hands ABOVE level position");
                                NotifyPropertyChanged("hands up");
                                accCounter1 = 0;

                                return;

                            }
                    }
                    //Hands below level
                    if (wristL.Y < elbowL.Y && wristR.Y < elbowR.Y)
                        if (abstandRechterArm > 0.43 && abstandRechterArm < 0.55 && abstandLinkerArm > 0.43 && abstandLinkerArm < 0.55)
                        {
                            // Hands down: wrists below elbows and each wrist between 0.43 and 0.55
                            // from joint 1.
                            Console.WriteLine("both hands BELOW level position");
                            NotifyPropertyChanged("hands down");
                            accCounter1 = 0;

                            return;
                        }

                    //Hands at level
                    if (abstandRechtSzentrumstor > 0.55 && abstandLinksSzentrumstor > 0.55)
                        if ((wristL.Y < Kinect_Device.skelMan.getScldSkeleton().ElementAt(2).Value.Y && wristL.Y > spinePos.Y + axisSpineHead / 2) && (wristR.Y < Kinect_Device.skelMan.getScldSkeleton().ElementAt(2).Value.Y && wristR.Y > spinePos.Y + axisSpineHead / 2))
                        {
                            // Flying: both wrists more than 0.55 from joint 2 along X. Each
                            // wrist's Y must lie below joint 2's Y and above spine Y plus half the
                            // X gap between joint 2 and the spine.
                            Console.WriteLine("both hands at LEVEL position");
                            NotifyPropertyChanged("flying");
                            accCounter1 = 0;

                            return;
                        }

                }
            }  
            accCounter1++;
        }

        //Method for detecting moves and gives out the name of the performed gesture
        public void getGesture(Vector3D curPointPos, Vector3D prevPointPos)
        {
            // A window is tested once. After a reset at 0, the first test comes about 11 frames
            // later. After a miss, the counter restarts at 1, so the next test comes after 10
            // frames.
            if (accCounter > 10)
            {
                // handSize is the straight-line distance moved over the window. A gesture needs
                // more than 0.3 along the axis with the largest absolute component.
                float handSize = Distance3D(curPointPos.X, curPointPos.Y, curPointPos.Z, prevPointPos.X, prevPointPos.Y, prevPointPos.Z);
                Vector3D axisTracking = prevPointPos - curPointPos; 

                //Gesture size
                if (handSize > 0.3 && (Math.Abs(axisTracking.X) > Math.Abs(axisTracking.Y) && Math.Abs(axisTracking.X) > Math.Abs(axisTracking.Z)))
                {
                    // Example: stored (0,0,0), latest (0.4,0.1,0). axisTracking is (0.4,0.1,0) and
                    // handSize is about 0.41, so X dominates, the value is positive, and "right"
                    // is raised.
                    if (axisTracking.X < 0)
                    {
                        Console.WriteLine("Moved on X-Axis {0} to the Left", handSize);
                        NotifyPropertyChanged("left");
                    }
                    else
                    {
                        Console.WriteLine("moved on X-Axis {0} to the Right", handSize);
                        NotifyPropertyChanged("right");
                    }
                    accCounter = 0;
                    prevRightHand = Kinect_Device.skelMan.getScldSkeleton().ElementAt(11).Value;
                    gestureCooldown();
                    return;

                }
                else if (handSize > 0.3 && (Math.Abs(axisTracking.Y) > Math.Abs(axisTracking.X) && Math.Abs(axisTracking.Y) > Math.Abs(axisTracking.Z)))
                {
                    //Direction
                    if (axisTracking.Y > 0)
                    {
                        Console.WriteLine("Moved on Y-Axis {0} Up", handSize);
                        NotifyPropertyChanged("up");
                    }
                    else
                    {
                        Console.WriteLine("Moved on Y-Axis {0} Down", handSize);
                        NotifyPropertyChanged("down");
                    }
                    accCounter = 0;
                    prevRightHand = Kinect_Device.skelMan.getScldSkeleton().ElementAt(11).Value;
                    gestureCooldown();
                    return;
                }
                else if (handSize > 0.3 && (Math.Abs(axisTracking.Z) > Math.Abs(axisTracking.X) && Math.Abs(axisTracking.Z) > Math.Abs(axisTracking.X)))
                {
                    //Direction
                   
                    if (axisTracking.Z > 0)
                    {
                        // Z direction: positive Z raises "out", negative raises "in".
                        Console.WriteLine("Moved on Z-Axis {0} Out", handSize);
                        NotifyPropertyChanged("out");
                    }
                    else
                    {
                        Console.WriteLine("Moved on Z-Axis {0} In", handSize);
                        NotifyPropertyChanged("in");
                    }
                    accCounter = 0;
                    prevRightHand = Kinect_Device.skelMan.getScldSkeleton().ElementAt(11).Value;
                    gestureCooldown();
                    return;
                }

                // No gesture in this window, so the latest position becomes the new baseline.
                accCounter = 0;
                prevRightHand = Kinect_Device.skelMan.getScldSkeleton().ElementAt(11).Value;  
            }
            accCounter++;
        }

        //Calculates 3D distance between two points
        public float Distance3D(double x1, double y1, double z1, double x2, double y2, double z2)
        {
            double x = Math.Pow((x2 - x1), 2.0);
            double y = Math.Pow((y2 - y1), 2.0);
            double z = Math.Pow((z2 - z1), 2.0);

            double three_D = x + y + z;

            // Plain Euclidean distance narrowed to float, for example (0,0,0) to (3,4,0) gives 5.
            return (float)Math.Sqrt(three_D);
        }

        //Calculate body angle between three joints
        public double GetBodySegmentAngle(Vector3D joint1, Vector3D joint2, Vector3D joint3)
        {
            // Create vectors from the joint positions
            Vector3D v1 = joint1 - joint2;
            Vector3D v2 = joint2 - joint3;

            // Normalize the vectors
            v1.Normalize();
            v2.Normalize();

            // Calculate the cross product of the two vectors
            Vector3D vCross = Vector3D.CrossProduct(v1, v2);

            // dotSign determines whether the cross product of the vectors is
            // pointing in a positive or negative direction
            double dotSign = vCross.Z;

            double dotProduct = Vector3D.DotProduct(v1, v2);
            // Atan2 of the cross product's Z and the dot product gives the signed angle between
            // the two normalized segments in the XY view, from -180 to 180 degrees.
            double radians = Math.Atan2(dotSign, dotProduct);
            double degrees = radians * (180 / Math.PI);

            degrees %= 360.0f;
            // Example: collinear joints give 0, which becomes 180. A quarter turn gives 90 or -90,
            // which becomes 90 or 270, so results fall in 0 to 360.
            degrees = CalculateReverseCoordinates(degrees);

            return degrees;
        }

        // Change coordinate system
        public double CalculateReverseCoordinates(double degrees)
        {
            // For inputs in -180..180, 180 minus the angle stays in 0..360, and the modulo only
            // maps 360 to 0.
            return (-degrees + 180) % 360.0f;
        }

        //PropertyChanged method
        private void NotifyPropertyChanged(string gesture_Sentence)
        {
            // With no subscribers the detected name is dropped. The name travels as PropertyName,
            // not as a real property.
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(gesture_Sentence));
            }
        }

        public void start_Gesture_Recognition()
        {
            Kinect_Device.skelMan.PropertyChanged += Gest_PropertyChanged;
        }

        public void stop_Gesture_Recognition()
        {
            Kinect_Device.skelMan.PropertyChanged -= Gest_PropertyChanged;
        }
    }
}
