// The stored game mode: 0 plays the survival level, 1 the VS level.
public enum GameMode
{
    Survival,
    VS
}
