// Stand-in for the phone's camera renderer: a platform attaches one to each CameraView that enters
// the page. On StartGrabPicture it hands the next picture of the folder PHOTOAPP_CAMERA (files in
// name order) to EndGrabPicture; with no picture left (or no folder) nothing is captured.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using CalneVel.Control.Camera;
using Xamarin.Forms;

namespace PhotoApp.Host
{
    public static class PhoneCamera
    {
        private static readonly ConditionalWeakTable<CameraView, object> Attached = new ConditionalWeakTable<CameraView, object>();

        /// <summary>Attaches the camera to every CameraView that enters the element, as a platform creates renderers.</summary>
        public static void Watch(Element root)
        {
            root.DescendantAdded += (s, e) =>
            {
                if (e.Element is CameraView view)
                    Attach(view);
            };
        }

        /// <summary>Attaches the camera to the view; a view is attached once.</summary>
        public static void Attach(CameraView view)
        {
            lock (Attached)
            {
                if (Attached.TryGetValue(view, out _))
                    return;
                Attached.Add(view, null);
            }
            view.GrabPicture += angle =>
            {
                // One camera: the same queue of pictures as Plugin.Media's TakePhotoAsync.
                string picture = Plugin.Media.CameraFolder.NextPicture();
                if (picture != null)
                    view.EndGrabPicture(File.ReadAllBytes(picture), angle);
            };
        }
    }
}
