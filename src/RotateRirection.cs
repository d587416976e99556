public enum RotateRirection
{
    RightThenLeft,
    LeftThenRight
}
