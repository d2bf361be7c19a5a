// Stand-in for the ad service: a banner request is logged and no ad is shown.
using UnityEngine;

namespace FenveFen.AdsInterop
{
    public enum AdPosition { Bottom_Right, Bottom_Centered }
    public enum AdSize { Standard_banner_320x50 }
}

public class ManagerGoogle
{
    public static ManagerGoogle Instance = new ManagerGoogle();

    public void RefreshSmallBanner(FenveFen.AdsInterop.AdPosition position, FenveFen.AdsInterop.AdSize size)
    {
        Debug.Log("ManagerGoogle: banner " + position + " " + size);
    }
}
