/// <summary>
/// A stone dungeon's difficulty; its number is the game mode sent with a challenge.
/// </summary>
public enum GamePlayMode
{
    easy = 0,
    normal = 1,
    hard = 2
}
