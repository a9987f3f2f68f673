/*
 * Carries two values each of string, int, double, bool and object with no logic, so callers agree
 * among themselves which slot means what.
 */
namespace Draderel.Common.Interface {
	public class ActionInterface {
        public string string1 { get; set; }
        public string string2 { get; set; }

		public int int1 { get; set; }
		public int int2 { get; set; }

		public double double1 { get; set; }
		public double double2 { get; set; }

		public bool bool1 { get; set; }
		public bool bool2 { get; set; }

		public object object1 { get; set; }
		public object object2 { get; set; }
    }
}
