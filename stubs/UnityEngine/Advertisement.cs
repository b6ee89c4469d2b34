// Stand-in of the Unity ad service: there is no ad network here, so an ad is always ready and
// showing one prints a line.
namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static bool IsReady() => true;

        public static void Show() => System.Console.WriteLine("ad shown");
    }
}
