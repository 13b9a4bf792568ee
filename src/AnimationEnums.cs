/// <summary>
/// Enums choosing the tween animation kind, frame playback direction, the action taken after
/// playback ends, and repeat mode.
/// </summary>
public enum AnimType
{
    Move,
    PunchRotate,
    Rotate,
    Jump,
    Fade,
    Interval,
    ImageColor,
    Vector3,
    Scale,
    ShakePosition,
    DelayCallBack
}

public enum PlayFrameType
{
    Forward,
    PingPong
}

public enum PlayFrameEndType
{
    None,
    Disable,
    Destroy
}

public enum PlayType
{
    Once,
    Loop,
    PingPong
}
