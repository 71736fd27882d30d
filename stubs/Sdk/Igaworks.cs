/*
 * Stand-in for the IGAWorks analytics SDK (Android): no analytics service is reachable here, so
 * every call does nothing.
 */
public static class IgaworksUnityPluginAOS
{
    public static class Adbrix
    {
        public static void retention(string activityName) { }
        public static void retention(string activityName, string subActivityName) { }
        public static void firstTimeExperience(string userActivity) { }
    }

    public static class Common
    {
        public static void setUserId(string userId) { }
        public static void endSession() { }
    }

    public static class LiveOps
    {
        public static void initialize() { }
    }
}
