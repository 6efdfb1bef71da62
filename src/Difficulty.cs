// The stored game difficulty, 0 to 3.
public enum Difficulty
{
    Easy,
    Medium,
    Hard,
    Impossible
}
