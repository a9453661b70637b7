// Stand-ins for the ad SDK wrappers on the ads object (tagged ads_obj). There is no ad network
// or billing here: each prints what it was asked, no banner ever loads, and remove-ads answers
// unpaid, so the ads stay.
using UnityEngine;

public class Fb_custom_banner : MonoBehaviour
{
    public bool is_loaded_fb_custom_banner;

    public void show_fb_custom_banner()
    {
        Debug.Log("[ads] custom banner asked for; none loaded");
    }
}

public class Fb_Rect_banner : MonoBehaviour
{
    public void show_fb_banner_rect()
    {
        Debug.Log("[ads] rectangle banner asked for");
    }

    public void dispose_rect_banner()
    {
        Debug.Log("[ads] rectangle banner removed");
    }
}

public class ads_manager : MonoBehaviour
{
    void start_ad_dev()
    {
        Debug.Log("[ads] ad asked for; none shown");
    }

    void buy_remove_ads()
    {
        Debug.Log("[billing] remove ads: not paid; the ads stay");
    }
}
