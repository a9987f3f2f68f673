using System;

namespace Draderel.Common.Interface
{
	/// <summary>
	/// An object whose properties can be read as text by an enum member naming the property.
	/// </summary>
	public interface IPropertyObject
	{
		string ToString(Enum property);
	}
}
