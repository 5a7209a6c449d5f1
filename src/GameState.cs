/// <summary>
/// The four phases of a game: idle, running, paused, over.
/// </summary>
public enum GameState
{
    Idle,
    Running,
    Pause,
    Over
}
