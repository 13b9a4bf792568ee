/// <summary>
/// Where a local banner sits on screen, and whether it is a plain or cube banner.
/// </summary>
public enum LocalBannerPosition
{
    Top,
    Center,
    Bottom,
}

public enum LocalBannerType
{
    Banner,
    CubeBanner,
}
