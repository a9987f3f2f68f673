using System;
using System.Collections.Generic;

namespace Draderel.Common.Interface
{
	[Serializable]
	public class EigenschaftBase : MappingObject
	{
	}
}
