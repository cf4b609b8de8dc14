/*
 * Callback types for reporting process progress as a float and signalling that initialization is
 * complete.
 */
namespace Jalnodor.Libraries.DarkMatter.Nucleus.Hive
{
	public delegate void HiveProcessesProgressDelegate(float currentProgress);
	public delegate void HiveInitializtionCompleteDelegate();
}
