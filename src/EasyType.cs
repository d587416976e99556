/// <summary>
/// Easing curves that map a linear factor t in 0..1 onto 0..1.
/// </summary>
public static class EasyType
{
    public static float MatchedLerpType(LerpType lerpType, float t)
    {
        switch (lerpType)
        {
            case LerpType.EaseIn:
                return t * t;
            case LerpType.EaseOut:
                return t * (2 - t);
            case LerpType.EaseInOut:
                return t < 0.5f ? 2 * t * t : -1 + (4 - 2 * t) * t;
            default:
                return t;
        }
    }
}
