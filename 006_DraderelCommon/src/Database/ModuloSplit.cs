namespace Draderel.Common.Database
{
	/// <summary>
	/// One part of a table split by key modulo: the rows whose key % Modulo equals Id.
	/// </summary>
	public class ModuloSplit
	{
		public ModuloSplit(int modulo, int id)
		{
			Modulo = modulo;
			Id = id;
		}

		public int Modulo { get; }

		public int Id { get; }

		public override bool Equals(object obj) => obj is ModuloSplit other && other.Modulo == Modulo && other.Id == Id;

		public override int GetHashCode() => Modulo * 397 ^ Id;

		public override string ToString() => $"{Id} mod {Modulo}";
	}
}
