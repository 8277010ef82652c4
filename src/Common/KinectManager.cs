using System;
using UnityEngine;
using UnityEngine.UI;
using Windows.Kinect;

/// <summary>
/// The body sensor, shared by every lesson. Each body frame's first tracked body goes to
/// NewBodyEvent, then its gesture goes to NewGestureEvent.
/// </summary>
public static class KinectManager
{
    public delegate void NewBodyDelegate(Body body);
    public delegate void NewGestureDelegate(GestureData data);
    public static NewBodyDelegate NewBodyEvent;
    public static NewGestureDelegate NewGestureEvent;

    private static KinectSensor sensor;
    private static BodyFrameReader reader;
    private static Body[] bodies;
    private static float lastSpineY = float.NaN;

    //提示小朋友站到体感器前
    private static GameObject tips;
    private static bool showTips = true;
    private static bool tracked;

    /// <summary>
    /// Opens the sensor and its body reader once; later calls reuse them. Shows the hint again after
    /// SetTips(false). Returns whether a sensor is available.
    /// </summary>
    public static bool Start()
    {
        if (reader == null)
        {
            sensor = KinectSensor.GetDefault();
            sensor.Open();
            bodies = new Body[sensor.BodyFrameSource.BodyCount];
            reader = sensor.BodyFrameSource.OpenReader();
            reader.FrameArrived += FrameArrived;
            tips = new GameObject("KinectTips");
            tips.AddComponent<Canvas>().renderMode = RenderMode.ScreenSpaceOverlay;
            Text text = tips.AddComponent<Text>();
            text.font = Resources.GetBuiltinResource<Font>("Arial.ttf");
            text.text = "请小朋友站到体感器前面";
            tracked = false;
        }
        showTips = true;
        UpdateTips();
        return sensor.IsAvailable;
    }

    public static void Stop()
    {
        if (reader == null)
        {
            return;
        }
        reader.FrameArrived -= FrameArrived;
        reader.Dispose();
        reader = null;
        sensor.Close();
        UnityEngine.Object.DestroyObject(tips);
        tips = null;
        lastSpineY = float.NaN;
    }

    /// <summary>
    /// The hint shows while the sensor is open and tracks nobody; SetTips(false) hides it until
    /// SetTips(true) or the next Start.
    /// </summary>
    public static void SetTips(bool show)
    {
        showTips = show;
        UpdateTips();
    }

    private static void UpdateTips()
    {
        if (tips != null)
        {
            tips.SetActive(showTips && sensor.IsAvailable && !tracked);
        }
    }

    private static void FrameArrived(object sender, BodyFrameArrivedEventArgs e)
    {
        using (BodyFrame frame = e.FrameReference.AcquireFrame())
        {
            if (frame == null)
            {
                return;
            }
            frame.GetAndRefreshBodyData(bodies);
        }
        Body body = Array.Find(bodies, b => b != null && b.IsTracked);
        tracked = body != null;
        UpdateTips();
        if (body == null)
        {
            return;
        }
        if (NewBodyEvent != null)
        {
            NewBodyEvent(body);
        }
        GestureData data = GetGesture(body);
        if (NewGestureEvent != null)
        {
            NewGestureEvent(data);
        }
    }

    /// <summary>
    /// Jump: the spine base rose more than 0.05 m since the last frame. Else HandUpHorizontal: the
    /// right hand is at most 0.1 m below the shoulder. Else DefaultHand: the hand hangs below the
    /// spine base.
    /// </summary>
    private static GestureData GetGesture(Body body)
    {
        CameraSpacePoint spine = body.Joints[JointType.SpineBase].Position;
        CameraSpacePoint hand = body.Joints[JointType.HandRight].Position;
        CameraSpacePoint shoulder = body.Joints[JointType.ShoulderRight].Position;
        GestureData data = new GestureData { gtType = GestureType.None, body = body };
        if (spine.Y - lastSpineY > 0.05f)
        {
            data.gtType = GestureType.Jump;
        }
        else if (hand.Y >= shoulder.Y - 0.1f)
        {
            float x = hand.X - shoulder.X;
            data.gtType = GestureType.HandUpHorizontal;
            data.extend = x < -0.15f ? "0" : x > 0.15f ? "2" : "1";
        }
        else if (hand.Y < spine.Y)
        {
            data.gtType = GestureType.DefaultHand;
        }
        lastSpineY = spine.Y;
        return data;
    }
}
