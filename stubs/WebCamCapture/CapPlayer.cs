// Stand-in for WebCamCapture.CapPlayer, the webcam device control of the outside assembly WebCamCapture, which can't be had.
// It finds no device: Devices stays empty, so CameraView shows "No WebCamera detected!" and closes.
using System;
using System.Collections.ObjectModel;
using System.Windows.Controls;

namespace WebCamCapture
{
    public class CapPlayer : Control, IDisposable
    {
        private readonly CapDevices devices = new CapDevices();

        public CapDevices Devices
        {
            get { return devices; }
        }

        public void SaveImage(string path)
        {
            throw new NotSupportedException("No webcam device.");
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
