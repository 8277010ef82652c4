// Stand-in for the Kinect for Windows SDK (Windows.Kinect), not the SDK: there is no device. The
// sensor is unavailable until a host attaches it (IsAvailable), and body frames come from the
// host (SendFrame), as the device would deliver them.
using System;
using System.Collections.Generic;

namespace Windows.Kinect
{
    public enum JointType { SpineBase, ShoulderRight, HandRight, FootLeft, FootRight }

    public enum HandState { Unknown, NotTracked, Open, Closed, Lasso }

    public struct CameraSpacePoint
    {
        public float X, Y, Z;
    }

    public struct Joint
    {
        public CameraSpacePoint Position;
    }

    public class Body
    {
        public bool IsTracked { get; set; }
        public HandState HandRightState { get; set; }
        public Dictionary<JointType, Joint> Joints { get; } = new Dictionary<JointType, Joint>();
    }

    public class KinectSensor
    {
        private static KinectSensor defaultSensor;

        public static KinectSensor GetDefault()
        {
            return defaultSensor ?? (defaultSensor = new KinectSensor());
        }

        /// <summary>Set by the host that attaches the device.</summary>
        public bool IsAvailable { get; set; }
        public bool IsOpen { get; private set; }
        public BodyFrameSource BodyFrameSource { get; } = new BodyFrameSource();

        public void Open()
        {
            IsOpen = true;
        }

        public void Close()
        {
            IsOpen = false;
        }

        /// <summary>The host's part: one body frame from an open, attached sensor.</summary>
        public void SendFrame(params Body[] bodies)
        {
            if (IsOpen && IsAvailable)
            {
                foreach (BodyFrameReader reader in BodyFrameSource.readers.ToArray())
                {
                    reader.Raise(new BodyFrameArrivedEventArgs { FrameReference = new BodyFrameReference { bodies = bodies } });
                }
            }
        }
    }

    public class BodyFrameSource
    {
        internal readonly List<BodyFrameReader> readers = new List<BodyFrameReader>();

        public int BodyCount { get { return 6; } }

        public BodyFrameReader OpenReader()
        {
            BodyFrameReader reader = new BodyFrameReader { source = this };
            readers.Add(reader);
            return reader;
        }
    }

    public class BodyFrameReader : IDisposable
    {
        internal BodyFrameSource source;
        public event EventHandler<BodyFrameArrivedEventArgs> FrameArrived;

        internal void Raise(BodyFrameArrivedEventArgs args)
        {
            FrameArrived?.Invoke(this, args);
        }

        public void Dispose()
        {
            source.readers.Remove(this);
        }
    }

    public class BodyFrameArrivedEventArgs : EventArgs
    {
        public BodyFrameReference FrameReference { get; internal set; }
    }

    public class BodyFrameReference
    {
        internal Body[] bodies;

        public BodyFrame AcquireFrame()
        {
            // Always gives a frame; the SDK returns null once the frame is no longer available.
            return new BodyFrame { bodies = bodies };
        }
    }

    public class BodyFrame : IDisposable
    {
        internal Body[] bodies;

        public void GetAndRefreshBodyData(IList<Body> data)
        {
            for (int i = 0; i < data.Count; i++)
            {
                // Slots past the sent bodies get null; the SDK keeps a Body in every slot and
                // marks unseen ones as not tracked.
                data[i] = i < bodies.Length ? bodies[i] : null;
            }
        }

        public void Dispose()
        {
        }
    }
}
