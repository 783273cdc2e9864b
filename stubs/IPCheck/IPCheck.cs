// Stand-in for the region look-up (by IP address) that decides whether the shop button shows.
using UnityEngine;

public static class IPCheck
{
    // The look-up cannot be reached here, so the button stays as it is.
    public static void CheckIP(GameObject shopButton) { }
}
