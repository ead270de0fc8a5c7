/*
 * Player numbers count from 1; None marks that no player touched an object.
 */
public static class PlayerID
{
    public const int None = 0;
}
