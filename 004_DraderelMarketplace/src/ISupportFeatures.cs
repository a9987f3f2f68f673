/*
 * Declares a single check of whether an object supports a feature.
 */
using Draderel.Common.Enums;

namespace Draderel.Marketplace
{
	public interface ISupportFeatures
	{
		bool Supports(Features feature);
	}
}
