using System;
using System.Collections.Generic;

namespace Draderel.Common.Interface
{
	/// <summary>
	/// A setting a plugin asks for, with the kind of input field the user interface shows.
	/// </summary>
	[Serializable]
	public class Var
	{
		public Var()
		{
			DropdownValues = new List<string>();
		}

		public GUIType Type { get; set; }
		public List<string> DropdownValues { get; set; }
	}
}
