/// <summary>
/// Shared state of long-running utility work. Prop actions wait while IsProcessing is set, so a
/// prop is not turned while such work still moves it.
/// </summary>
public static class GUtility
{
    public static bool IsProcessing;
}
