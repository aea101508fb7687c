/// <summary>
/// The states GameManager holds: in Game a touch attacks, in Tutorial it goes to the tutorial.
/// </summary>
public enum GameState
{
    Game,
    Tutorial
}
