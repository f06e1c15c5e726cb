using System.Collections.Generic;

/// <summary>
/// The allGuess reply: the player's guesses as "used/limit" and every match open to guessing.
/// </summary>
public class AllGuessInfo
{
    public string myGuess;
    public List<GuessGroup> groups;
}
