public enum GameState
{
    Prepare,
    Playing,
    Revive,
    GameOver
}
