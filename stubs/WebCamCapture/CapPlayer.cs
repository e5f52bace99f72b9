// Stand-in for WebCamCapture.CapPlayer, the webcam device control of the outside assembly WebCamCapture, which can't be had;
// not the real device or control. It has one device, "Stand-in webcam", and SaveImage writes a blank 640x480 frame as a JPEG.
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Controls;

namespace WebCamCapture
{
    public class CapPlayer : Control, IDisposable
    {
        private readonly CapDevices devices = new CapDevices { "Stand-in webcam" };

        public CapDevices Devices
        {
            get { return devices; }
        }

        public void SaveImage(string path)
        {
            using (Bitmap frame = new Bitmap(640, 480))
                frame.Save(path, ImageFormat.Jpeg);
        }

        public void Dispose()
        {
        }
    }

    public class CapDevices : Collection<string>
    {
        public bool IsEmpty
        {
            get { return Count == 0; }
        }
    }
}
