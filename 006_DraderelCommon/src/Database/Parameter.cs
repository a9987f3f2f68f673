using System.Data;

namespace Draderel.Common.Database
{
	/// <summary>
	/// A stored-procedure parameter; TypeName names the table type of Structured values.
	/// </summary>
	public class Parameter
	{
		public string Name { get; set; }
		public string TypeName { get; set; }
		public object Value { get; set; }
		public SqlDbType Type { get; set; }
	}
}
