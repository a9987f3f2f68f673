// Stand-in for System.Core's System.Management.Instrumentation.InstanceNotFoundException, which Mono's System.Core
// lacks: without it every method that catches it (SupportFeaturesFactory.Create) fails to load under Mono.
// Compiled into 009_Draderel, where it takes the place of the framework type (warning CS0436).
namespace System.Management.Instrumentation
{
	public class InstanceNotFoundException : Exception
	{
		public InstanceNotFoundException(string message) : base(message) { }
	}
}
