using System;

namespace Draderel.Annotations
{
	// Marks a value that is never null (code annotation only).
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Parameter | AttributeTargets.Property | AttributeTargets.ReturnValue)]
	public sealed class NotNullAttribute : Attribute
	{
	}
}
