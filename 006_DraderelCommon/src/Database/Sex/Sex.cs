/*
 * Classifies a first name as Männlich, Weiblich or Neutral. Resource name lists decide first.
 * Otherwise a score built from the name's endings picks male or female, and a stored value from
 * UNamen turns the result into Neutral when the two disagree.
 */
using System;
using System.Linq;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Properties;
using Draderel.Utils;

namespace Draderel.Common.Database.Sex
{
	public static class Sex
	{
		public static Geschlecht GetSex(DatabaseConnector unicorn, string firstNameRaw)
		{
			if (!firstNameRaw.HasContent())
				return Geschlecht.Neutral;

			string firstName = Cleaning.clean(firstNameRaw);

			string[] malesNames = Resources.male.Split(new string[] { "\r\n" }, System.StringSplitOptions.RemoveEmptyEntries);
			string[] femaleNames = Resources.female.Split(new string[] { "\r\n" }, System.StringSplitOptions.RemoveEmptyEntries);

			string[] neutralNames = Resources.neutral.Split(new string[] { "\r\n" }, System.StringSplitOptions.RemoveEmptyEntries);

			Geschlecht? oldSex = null;

			// Exact matches in the male, female and neutral lists return at once, checked in that
			// order. A name found in two lists takes the earlier one, and none of them reaches the
			// database lookup.
			if (malesNames.Contains(firstName))
				return Geschlecht.Männlich;
			if (femaleNames.Contains(firstName))
				return Geschlecht.Weiblich;
			if (neutralNames.Contains(firstName))
				return Geschlecht.Neutral;

			// Only the first character of the stored value counts: M, F or N map to a gender, and
			// anything else leaves oldSex null.
			string sex = UNamen.GetSex(unicorn, firstName);
			if (sex.HasContent())
				oldSex = sex[0].MapGeschlecht();

			Geschlecht geschlecht = Geschlecht.Neutral;
			int weiblich = 0, männlich = 0;

			int i, additive = 0, addPlus1 = 0, addPlus2 = 0, addPlus3 = 0, addPlus4 = 0, addPlus5 = 0, addPlus6 = 0, sub = 0, subMinus1 = 0, subMinus2 = 0, subMinus3 = 0;

			string substring = string.Empty;

			// Each pass walks the name's endings from longest to shortest, but every test is tied
			// to one length, so a pass only looks at fixed-length endings. A name shorter than a
			// test's length never triggers that test.
			for (i = firstName.Length; i >= 1; i--)
			{
				substring = firstName.Substring((firstName.Length - i), i);

				if (i == 4 && Elements.Subtraktive.p1.Contains(substring))
					sub = -1;
				if (i == 5 && Elements.Subtraktive.p2.Contains(substring))
					subMinus1 = 1;
				if (i == 6 && Elements.Subtraktive.p3.Contains(substring))
					subMinus2 = 1;
			}

			männlich = sub - subMinus1 - subMinus2;

			for (i = firstName.Length; i >= 1; i--)
			{
				substring = firstName.Substring((firstName.Length - i), i);

				if (i == 2 && Elements.Subtraktive.v1.Contains(substring))
					subMinus3 = -1;
				if (i == 3 && Elements.Subtraktive.v2.Contains(substring))
					addPlus6 = 1;
			}

			weiblich = subMinus3 - addPlus6 + männlich;

			for (i = firstName.Length; i >= 1; i--)
			{
				substring = firstName.Substring((firstName.Length - i), i);

				if (i == 1 && Elements.Additive.f1.Contains(substring))
					additive = 1;
				if (i == 2 && Elements.Additive.f2.Contains(substring))
					addPlus1 = 1;
				if (i == 3 && Elements.Additive.f3.Contains(substring))
					addPlus2 = 1;
				if (i == 4 && Elements.Additive.f4.Contains(substring))
					addPlus3 = 1;
				if (i == 5 && Elements.Additive.f5.Contains(substring))
					addPlus4 = 1;
				if (i == 6 && Elements.Additive.f6.Contains(substring))
					addPlus5 = 1;
			}

			// Final score: each matching additive ending adds one to the combined subtractive
			// score. For example, a name whose only match is a one-letter ending in f1 scores 1
			// and is male, while a name matching nothing scores 0 and is female.
			männlich = additive + addPlus1 + addPlus2 + addPlus3 + addPlus4 + addPlus5 + weiblich;

			if (Elements.Neutral.x1.Contains(firstName))
				geschlecht = Geschlecht.Neutral;
			else
				geschlecht = (männlich > 0) ? Geschlecht.Männlich : Geschlecht.Weiblich;

			if (oldSex == null)
				return geschlecht;

			// When the database knows the name, a disagreement with the computed result yields
			// Neutral, and agreement returns the shared value.
			return (oldSex != geschlecht) ? Geschlecht.Neutral : geschlecht;
		}

		private static Geschlecht? MapGeschlecht(this char c)
		{
			switch (c)
			{
				case 'M':
					return Geschlecht.Männlich;
				case 'F':
					return Geschlecht.Weiblich;
				case 'N':
					return Geschlecht.Neutral;
			}
			return null;
		}
	}
}
