// Stand-in for the OpenHardwareMonitor hardware-sensor library, which is not served here. Only the
// members 006 calls exist. Values come from the Linux kernel files (/proc/stat, /proc/meminfo,
// /sys/class/thermal); where they cannot be read a sensor has no value. Compiled into
// 006_DraderelCommon.
namespace OpenHardwareMonitor.Hardware
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Linq;

	public enum HardwareType
	{
		Mainboard,
		SuperIO,
		CPU,
		RAM,
		GpuNvidia,
		GpuAti,
		TBalancer,
		Heatmaster,
		HDD
	}

	public enum SensorType
	{
		Voltage,
		Clock,
		Temperature,
		Load,
		Fan,
		Flow,
		Control,
		Level,
		Factor,
		Power,
		Data,
		SmallData
	}

	public interface ISensor
	{
		string Name { get; }

		SensorType SensorType { get; }

		float? Value { get; }
	}

	public interface IHardware
	{
		HardwareType HardwareType { get; }

		ISensor[] Sensors { get; }

		void Update();
	}

	public class Computer
	{
		public bool CPUEnabled { get; set; }

		public bool HDDEnabled { get; set; }

		public bool MainboardEnabled { get; set; }

		public bool RAMEnabled { get; set; }

		private readonly Device[] devices =
		{
			new Device(HardwareType.CPU), new Device(HardwareType.RAM), new Device(HardwareType.HDD), new Device(HardwareType.Mainboard)
		};

		public IHardware[] Hardware => devices.Where(d =>
			d.HardwareType == HardwareType.CPU ? CPUEnabled :
			d.HardwareType == HardwareType.RAM ? RAMEnabled :
			d.HardwareType == HardwareType.HDD ? HDDEnabled : MainboardEnabled).ToArray<IHardware>();

		/// <summary>
		/// Empty in this stub, where Hardware works without it. OpenHardwareMonitor's Open probes
		/// the machine, and its Hardware list stays empty until Open is called.
		/// </summary>
		public void Open()
		{
		}

		private class Sensor : ISensor
		{
			public string Name { get; set; }

			public SensorType SensorType { get; set; }

			public float? Value { get; set; }
		}

		private class Device : IHardware
		{
			private long[] lastCpu;

			public Device(HardwareType type)
			{
				HardwareType = type;
			}

			public HardwareType HardwareType { get; }

			public ISensor[] Sensors { get; private set; } = new ISensor[0];

			public void Update()
			{
				var sensors = new List<ISensor>();
				// An HDD device gets no sensors in this stub, while OpenHardwareMonitor reports
				// drive temperatures.
				switch (HardwareType)
				{
					case HardwareType.CPU:
						var cpu = ReadCpu();
						if (cpu != null && lastCpu != null && cpu[0] > lastCpu[0])
						{
							float total = cpu[0] - lastCpu[0];
							sensors.Add(new Sensor { Name = "CPU Total", SensorType = SensorType.Load, Value = 100f * (total - (cpu[1] - lastCpu[1])) / total });
						}

						lastCpu = cpu;
						sensors.AddRange(Thermal("cpu", "x86_pkg_temp", "coretemp", "k10temp"));
						break;
					case HardwareType.RAM:
						var total2 = MemInfo("MemTotal");
						var free = MemInfo("MemAvailable");
						if (total2 > 0)
						{
							sensors.Add(new Sensor { Name = "Memory", SensorType = SensorType.Load, Value = 100f * (total2 - free) / total2 });
						}

						break;
					case HardwareType.Mainboard:
						sensors.AddRange(Thermal("acpitz", "pch"));
						break;
				}

				Sensors = sensors.ToArray();
			}

			private static long[] ReadCpu()
			{
				try
				{
					var v = File.ReadLines("/proc/stat").First().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Skip(1).Select(long.Parse).ToArray();
					return new[] { v.Sum(), v[3] + (v.Length > 4 ? v[4] : 0) };
				}
				catch
				{
					return null;
				}
			}

			private static long MemInfo(string key)
			{
				try
				{
					var line = File.ReadLines("/proc/meminfo").FirstOrDefault(l => l.StartsWith(key + ":"));
					return line == null ? 0 : long.Parse(line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)[1]);
				}
				catch
				{
					return 0;
				}
			}

			private static IEnumerable<ISensor> Thermal(params string[] types)
			{
				var result = new List<ISensor>();
				try
				{
					foreach (var zone in Directory.GetDirectories("/sys/class/thermal", "thermal_zone*"))
					{
						var type = File.ReadAllText(Path.Combine(zone, "type")).Trim();
						if (types.Any(t => type.StartsWith(t, StringComparison.OrdinalIgnoreCase)))
						{
							result.Add(new Sensor { Name = type + " " + Path.GetFileName(zone), SensorType = SensorType.Temperature, Value = long.Parse(File.ReadAllText(Path.Combine(zone, "temp")).Trim()) / 1000f });
						}
					}
				}
				catch
				{
					// no thermal zones readable
				}

				return result;
			}
		}
	}
}
