public enum RotateDirection
{
    RightThenLeft,
    LeftThenRight
}
