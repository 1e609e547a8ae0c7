/// <summary>
/// Holds one public static int setting that starts at 1 and any code can change.
/// </summary>
public class AdConstants
{
    public static int shouldBannerShowInMatch = 1;
}
