/*
 * Copies 640x480 color frames from a Kinect sensor into a WriteableBitmap that the UI can display.
 * The constructor stores the sensor and calls Start. Start enables the color stream on
 * Kinect_Device.ksensor, sizes the pixel buffer and bitmap from that stream, and subscribes
 * colorFrameReady on the stored sensor. Each ready frame is written into the same bitmap, and
 * "RGB_Bmp" is raised so listeners can refresh.
 */
using Microsoft.Kinect;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace WpfAppTest.Kinect_Managers
{
    class Kinect_RGB_Manager
    {
        private KinectSensor ksensor;
        private byte[] rgbImages = null;
        private byte[] colorPixels;
        private WriteableBitmap colorBitmap;

        public event PropertyChangedEventHandler PropertyChanged;

        public Kinect_RGB_Manager(KinectSensor kinect)
        {
            ksensor = kinect;
            Start();
        }

        public void Start()
        {
            Kinect_Device.ksensor.ColorStream.Enable(ColorImageFormat.RgbResolution640x480Fps30);
            // Sized from the enabled stream, so CopyPixelDataTo receives a buffer that matches the
            // frame length.
            colorPixels = new byte[Kinect_Device.ksensor.ColorStream.FramePixelDataLength];
            colorBitmap = new WriteableBitmap(Kinect_Device.ksensor.ColorStream.FrameWidth, Kinect_Device.ksensor.ColorStream.FrameHeight, 96.0, 96.0, PixelFormats.Bgr32, null);
            ksensor.ColorFrameReady += new EventHandler<ColorImageFrameReadyEventArgs>(colorFrameReady);
        }

        public void Stop()
        {
            ksensor.ColorStream.Disable();
        }

        public void colorFrameReady(object sender, ColorImageFrameReadyEventArgs e)
        {
            // Disposing the frame at the end of the block releases it back to the sensor.
            using (ColorImageFrame myframe = e.OpenColorImageFrame())
            {
                if (myframe != null)
                {
                    if (rgbImages == null)
                    {
                        rgbImages = new byte[myframe.PixelDataLength];
                    }
                    myframe.CopyPixelDataTo(rgbImages);
                    myframe.CopyPixelDataTo(colorPixels);
                    // Bgr32 uses 4 bytes per pixel, so the stride for a 640-pixel row is 2560
                    // bytes.
                    colorBitmap.WritePixels(
                        new Int32Rect(0, 0, colorBitmap.PixelWidth, colorBitmap.PixelHeight),
                        colorPixels,
                        colorBitmap.PixelWidth * 4,
                        0);
                }
                // Raised even when no frame could be opened; in that case the bitmap keeps its
                // previous pixels.
                NotifyPropertyChanged("RGB_Bmp");
            }
        }

        private void NotifyPropertyChanged(String propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Returns the same bitmap instance every time; frames update it in place.
        /// </summary>
        public WriteableBitmap getimage_Source()
        {
            return colorBitmap;
        }
    }
}
