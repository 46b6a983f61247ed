// Stand-in for the Adjust SDK's environment enum, which src/com/adjust/sdk switches over.
namespace com.adjust.sdk
{
	public enum AdjustEnvironment
	{
		Sandbox,
		Production,
	}
}
