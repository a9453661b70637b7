// Stand-in for the phone's share sheet: prints what it would share.
using UnityEngine;

public class Share : MonoBehaviour
{
    public void share_game()
    {
        Debug.Log("[share] " + links.rate_us_link);
    }
}
