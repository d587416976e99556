public enum PlayerState
{
    Prepare,
    Living,
    Die
}
