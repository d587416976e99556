public enum LerpType
{
    Linear,
    EaseIn,
    EaseOut,
    EaseInOut
}
