/*
 * Maps an AdjustEnvironment value to its lowercase name, "sandbox" or "production"; any other
 * value yields "unknown" instead of throwing.
 */
namespace com.adjust.sdk
{
    public static class AdjustEnvironmentExtension
    {
        public static string lowercaseToString(this AdjustEnvironment adjustEnvironment)
        {
            switch (adjustEnvironment)
            {
                case AdjustEnvironment.Sandbox:
                    return "sandbox";
                case AdjustEnvironment.Production:
                    return "production";
                default:
                    return "unknown";
            }
        }
    }
}
