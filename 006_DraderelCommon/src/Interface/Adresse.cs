/*
 * Serializable address record whose ToString joins street, house number, PLZ, Ort and Land into
 * one line.
 */
using System;
using System.Text;

namespace Draderel.Common.Interface {
	[Serializable]
	public class Adresse {
		public string Straße { get; set; }
		public string Hausnummer { get; set; }
		public string Anmerkung { get; set; }
		public string Ort { get; set; }
		public string PLZ { get; set; }
		public string Bundesland { get; set; }
		public Land Land { get; set; }

		/// <summary>
		/// Output reads "Straße Hausnummer in PLZ Ort (Land)"; Anmerkung and Bundesland are left
		/// out, and a null part appends nothing but keeps its surrounding spaces.
		/// </summary>
		public override string ToString() {
			var builder = new StringBuilder();

			builder.Append(Straße);
			builder.Append(' ');
			builder.Append(Hausnummer);
			builder.Append(' ');
			builder.Append("in");
			builder.Append(' ');
			builder.Append(PLZ);
			builder.Append(' ');
			builder.Append(Ort);
			builder.Append(' ');
			builder.Append('(');
			builder.Append(Land);
			builder.Append(')');

			return builder.ToString();
		}
	}
}
