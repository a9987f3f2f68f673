/*
 * MappingObject carrying raw bytes together with a Version string and a Key string.
 */
using System;
using Draderel.Common.Settings;

namespace Draderel.Common.Interface {
	public class Binary : MappingObject {
        public byte[] BinaryBytes { get; set; }
        public String Version { get; set; }
        public String Key { get; set; }
    }
}
