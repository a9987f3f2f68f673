using System;
using System.Linq;
using Draderel.Common.Database.Unicorn;
using Draderel.Utils;

namespace Draderel.Common.Exchange.Logistiker
{
	public static class LogistikerUtils
	{
		private static readonly Type[] Types = typeof(ILogistiker).Assembly.GetTypes()
			.Where(t => typeof(ILogistiker).IsAssignableFrom(t) && !t.IsAbstract && !t.IsInterface && t.GetConstructor(Type.EmptyTypes) != null)
			.ToArray();

		/// <summary>
		/// The carrier a code, tracking link or shipping method name points to; null when none does.
		/// </summary>
		public static ILogistiker GetLogistiker(UShop shop, string text)
		{
			if (!text.HasContent())
				return null;
			return Types.Select(t => (ILogistiker)Activator.CreateInstance(t)).FirstOrDefault(l => l.IsLogistiker(text));
		}
	}
}
