// Stand-in for the Kinect for Windows SDK 1.x (Microsoft.Kinect.dll), a device that this machine
// has not: only the members that Speech Control calls. It lists one connected sensor that delivers
// no frames. On Windows, build against the real SDK assembly instead (see README.md).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace Microsoft.Kinect
{
    public enum KinectStatus { Undefined, Disconnected, Connected }

    public enum ColorImageFormat { Undefined, RgbResolution640x480Fps30 }

    public enum EchoCancellationMode { None, CancellationOnly, CancellationAndSuppression }

    public enum SkeletonTrackingState { NotTracked, PositionOnly, Tracked }

    public enum JointType
    {
        HipCenter, Spine, ShoulderCenter, Head, ShoulderLeft, ElbowLeft, WristLeft, HandLeft,
        ShoulderRight, ElbowRight, WristRight, HandRight, HipLeft, KneeLeft, AnkleLeft, FootLeft,
        HipRight, KneeRight, AnkleRight, FootRight
    }

    public class KinectSensor
    {
        /// <summary>
        /// Always one sensor here, whereas the SDK lists the sensors actually attached.
        /// </summary>
        public static IList<KinectSensor> KinectSensors { get; } = new List<KinectSensor> { new KinectSensor() };

        private int elevationAngle;

        /// <summary>
        /// Fixed to Connected, unlike the SDK, where Status reports the real sensor's state, such
        /// as Disconnected.
        /// </summary>
        public KinectStatus Status { get { return KinectStatus.Connected; } }
        public KinectAudioSource AudioSource { get; } = new KinectAudioSource();
        public ColorImageStream ColorStream { get; } = new ColorImageStream();
        public DepthImageStream DepthStream { get; } = new DepthImageStream();
        public SkeletonStream SkeletonStream { get; } = new SkeletonStream();

        /// <summary>
        /// The tilt motor's range is -27..27 degrees.
        /// </summary>
        public int ElevationAngle
        {
            get { return elevationAngle; }
            set
            {
                if (value < -27 || value > 27)
                    throw new ArgumentOutOfRangeException("value");
                elevationAngle = value;
            }
        }

        public event EventHandler<ColorImageFrameReadyEventArgs> ColorFrameReady;
        public event EventHandler<SkeletonFrameReadyEventArgs> SkeletonFrameReady;

        /// <summary>
        /// Empty here. In the SDK, Start starts the enabled streams and is what makes frame events
        /// arrive.
        /// </summary>
        public void Start() { }

        public void Stop() { }
    }

    public class KinectAudioSource
    {
        public EchoCancellationMode EchoCancellationMode { get; set; }

        /// <summary>
        /// There is no microphone array here, so the stream holds no audio.
        /// </summary>
        public Stream Start() { return new MemoryStream(); }

        public void Stop() { }
    }

    public class ColorImageStream
    {
        private ColorImageFormat format;

        public int FrameWidth { get { return format == ColorImageFormat.Undefined ? 0 : 640; } }
        public int FrameHeight { get { return format == ColorImageFormat.Undefined ? 0 : 480; } }
        public int FramePixelDataLength { get { return FrameWidth * FrameHeight * 4; } }

        public void Enable(ColorImageFormat format) { this.format = format; }

        public void Disable() { format = ColorImageFormat.Undefined; }
    }

    public class DepthImageStream
    {
        public void Enable() { }

        public void Disable() { }
    }

    public class SkeletonStream
    {
        public void Enable() { }

        public void Disable() { }
    }

    public class ColorImageFrame : IDisposable
    {
        private readonly byte[] pixels;

        public ColorImageFrame(byte[] pixels) { this.pixels = pixels; }

        public int PixelDataLength { get { return pixels.Length; } }

        public void CopyPixelDataTo(byte[] pixelData) { pixels.CopyTo(pixelData, 0); }

        public void Dispose() { }
    }

    public class ColorImageFrameReadyEventArgs : EventArgs
    {
        private readonly ColorImageFrame frame;

        public ColorImageFrameReadyEventArgs(ColorImageFrame frame) { this.frame = frame; }

        public ColorImageFrame OpenColorImageFrame() { return frame; }
    }

    public struct SkeletonPoint
    {
        public float X { get; set; }
        public float Y { get; set; }
        public float Z { get; set; }
    }

    public struct Joint
    {
        public JointType JointType { get; set; }
        public SkeletonPoint Position { get; set; }
    }

    public class JointCollection : IEnumerable<Joint>
    {
        private readonly Joint[] joints;

        public JointCollection(Joint[] joints) { this.joints = joints; }

        public IEnumerator<Joint> GetEnumerator() { return ((IEnumerable<Joint>)joints).GetEnumerator(); }

        IEnumerator IEnumerable.GetEnumerator() { return joints.GetEnumerator(); }
    }

    public class Skeleton
    {
        public SkeletonTrackingState TrackingState { get; set; }
        public JointCollection Joints { get; set; }
    }

    public class SkeletonFrame : IDisposable
    {
        private readonly Skeleton[] skeletons;

        public SkeletonFrame(Skeleton[] skeletons) { this.skeletons = skeletons; }

        public int SkeletonArrayLength { get { return skeletons.Length; } }

        /// <summary>
        /// Copies the stub's array. The SDK fills fresh skeleton data from the sensor.
        /// </summary>
        public void CopySkeletonDataTo(Skeleton[] skeletonData) { skeletons.CopyTo(skeletonData, 0); }

        public void Dispose() { }
    }

    public class SkeletonFrameReadyEventArgs : EventArgs
    {
        private readonly SkeletonFrame frame;

        public SkeletonFrameReadyEventArgs(SkeletonFrame frame) { this.frame = frame; }

        public SkeletonFrame OpenSkeletonFrame() { return frame; }
    }
}
