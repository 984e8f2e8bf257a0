// Stand-in for Unity Ads, which can't be had here: showing an ad only logs it.
namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static void Show()
        {
            Debug.Log("Advertisement shown");
        }
    }
}
