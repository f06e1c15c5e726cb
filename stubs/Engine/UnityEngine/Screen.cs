// Stand-in for UnityEngine's Screen and Input: values the host sets.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get; set; } = 960;
        public static int height { get; set; } = 640;
    }

    public static class Input
    {
        public static Vector3 mousePosition { get; set; }
    }
}
