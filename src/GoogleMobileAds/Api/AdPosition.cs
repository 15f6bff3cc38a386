/*
 * Lists the screen spots where an ad can be placed, with explicit values from 0 to 6.
 */
using ProBuilder2.Common;

namespace GoogleMobileAds.Api
{
    public enum AdPosition
    {
        Top = 0,
        Bottom = 1,
        TopLeft = 2,
        TopRight = 3,
        BottomLeft = 4,
        BottomRight = 5,
        Center = 6,
    }
}
