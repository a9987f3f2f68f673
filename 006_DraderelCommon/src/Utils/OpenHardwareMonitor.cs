/*
 * Reads temperature and load sensors through the OpenHardwareMonitor library and exposes them as
 * per-sensor dictionaries and averages. One Computer instance is created lazily under its own lock
 * and shared by every read. Each public property passes a fixed hardware and sensor pair to
 * GetValues, which refreshes the matching hardware and caches the result per pair for one second.
 * GetAverageValues builds on GetValues, so a dictionary property and its average property share
 * one cache entry.
 */
using OpenHardwareMonitor.Hardware;
using System;
using System.Collections.Generic;
using Draderel.Utils;

namespace Draderel.Common.Utils
{
    #region DTO
    /// <summary>
    /// Cache key pairing a hardware kind with a sensor kind; as a struct without its own equality
    /// members it compares by its two field values, so two instances built from the same pair reach
    /// the same dictionary entries.
    /// </summary>
    internal struct HardwareSensor
    {

        public HardwareSensor(HardwareType hardwareType, SensorType sensorType)
        {
            HardwareType = hardwareType;
            SensorType = sensorType;
        }

        public HardwareType HardwareType { get; set; }
        public SensorType SensorType { get; set; }
    }
    #endregion

    public static class OpenHardwareMonitor
    {

        #region Members

        /// <summary>
        /// Backing store for computer; while it is null the next access tries to create the
        /// instance again.
        /// </summary>
        private static Computer computerInternal { get; set; }

        /// <summary>
        /// Guarded by computerLocker, so concurrent first reads create only one shared Computer.
        /// </summary>
        private static Computer computer
        {
            get
            {
                lock (computerLocker)
                {
                    if (computerInternal == null)
                        try
                        {
                            // Exceptions from construction, Open or enabling are swallowed; if the
                            // constructor throws, the field stays null and null is returned, so
                            // GetValues finds no hardware and returns null.
                            computerInternal = new Computer();
                            if (computerInternal != null)
                            {
                                // Hardware categories are enabled after Open; CPU, drive,
                                // mainboard and memory readings are switched on, which are the
                                // four HardwareType values the properties below ask for.
                                computerInternal.Open();

                                if (computerInternal != null)
                                    computerInternal.CPUEnabled = true;

                                if (computerInternal != null)
                                    computerInternal.HDDEnabled = true;

                                if (computerInternal != null)
                                    computerInternal.MainboardEnabled = true;

                                if (computerInternal != null)
                                    computerInternal.RAMEnabled = true;
                            }
                        }
                        catch
                        {
                            // Pass
                        }
                    return computerInternal;
                }
            }
        }

        /// <summary>
        /// Time of the last refresh per pair; while it is under one second old, GetValues serves
        /// the dictionary stored in typeLastCheckResults. Both dictionaries are read and written
        /// only under valueLocker.
        /// </summary>
        private static Dictionary<HardwareSensor, DateTime> typeLastCheck = new Dictionary<HardwareSensor, DateTime>();
        private static Dictionary<HardwareSensor, Dictionary<string, float?>> typeLastCheckResults = new Dictionary<HardwareSensor, Dictionary<string, float?>>();

        #endregion

        #region Methods

        private static readonly object computerLocker = new object();
        /// <summary>
        /// Serializes GetValues, covering the cache dictionaries and the hardware Update calls.
        /// </summary>
        private static readonly object valueLocker = new object();

        /// <summary>
        /// Returns sensor name to value for the first hardware of the requested type whose sensor
        /// list is not empty, keeping only sensors of the requested type with a positive value and
        /// a name passing HasContent(false); a repeated name keeps its first value. The same
        /// dictionary instance is handed to every caller for the next second. When no such hardware
        /// exists, null is returned and not cached, so the next call scans again.
        /// </summary>
        private static Dictionary<string, float?> GetValues(HardwareType hardwarType, SensorType sensorType)
        {
            lock (valueLocker)
            {
                HardwareSensor hs = new HardwareSensor(hardwarType, sensorType);
                if (typeLastCheck.ContainsKey(hs) && typeLastCheckResults.ContainsKey(hs))
                    if (typeLastCheck[hs] > DateTime.Now.AddSeconds(-1))
                        return typeLastCheckResults[hs];
                IHardware[] hardwares = computer?.Hardware;
                if (hardwares != null && hardwares.Length > 0)
                    foreach (IHardware hardware in hardwares)
                        if (hardware.HardwareType == hardwarType)
                        {
                            hardware.Update();
                            ISensor[] sensors = hardware.Sensors;
                            if (sensors != null && sensors.Length > 0)
                            {
                                Dictionary<string, float?> returnValues = new Dictionary<string, float?>();
                                // An exception while reading sensors keeps whatever was collected
                                // so far; that partial dictionary is still cached and returned.
                                try
                                {
                                    foreach (ISensor sensor in sensors)
                                        if (sensor != null && sensor.SensorType == sensorType && sensor.Name.HasContent(false))
                                            if (sensor.Value != null && sensor.Value > 0)
                                                if (!returnValues.ContainsKey(sensor.Name))
                                                    returnValues.Add(sensor.Name, sensor.Value);
                                }
                                catch
                                {
                                    // Pass
                                }
                                typeLastCheckResults[hs] = returnValues;
                                typeLastCheck[hs] = DateTime.Now;
                                return returnValues;
                            }
                        }
            }
            return null;
        }

        /// <summary>
        /// Mean of the positive values from GetValues, or 0 when GetValues returns null or no value
        /// is positive. For example, {Core #1: 40, Core #2: 60} sums to 100 over 2 values and gives
        /// 50; a single value 40 is returned as is.
        /// </summary>
        private static float GetAverageValues(HardwareType hardwarType, SensorType sensorType)
        {
            Dictionary<string, float?> sensorValues = GetValues(hardwarType, sensorType);
            if (sensorValues != null)
            {

                float avg = 0;
                int valueCount = 0;
                foreach (KeyValuePair<string, float?> keyValuePair in sensorValues)
                    if (keyValuePair.Value != null && keyValuePair.Value > 0)
                    {
                        ++valueCount;
                        avg += keyValuePair.Value ?? 0;
                    }

                // With zero or one counted value the sum is already the answer, which also avoids
                // dividing by zero.
                if (valueCount <= 1)
                    return avg;
                return avg / valueCount;
            }
            else
                return 0;
        }

        #endregion

        #region Public static properties

        #region Cpu

        /// <summary>
        /// Each property reads one fixed pair and returns the shared cached dictionary, so callers
        /// within the same second get the same instance.
        /// </summary>
        public static Dictionary<string, float?> CpuTemps
        {
            get
            {
                return GetValues(HardwareType.CPU, SensorType.Temperature);
            }
        }

        public static float CpuAverageTemp
        {
            get
            {
                return GetAverageValues(HardwareType.CPU, SensorType.Temperature);
            }
        }

        public static Dictionary<string, float?> RamTemps
        {
            get
            {
                return GetValues(HardwareType.RAM, SensorType.Temperature);
            }
        }

        public static float RamAverageTemp
        {
            get
            {
                return GetAverageValues(HardwareType.RAM, SensorType.Temperature);
            }
        }

        public static Dictionary<string, float?> HddTemps
        {
            get
            {
                return GetValues(HardwareType.HDD, SensorType.Temperature);
            }
        }

        public static float HddAverageTemp
        {
            get
            {
                return GetAverageValues(HardwareType.HDD, SensorType.Temperature);
            }
        }

        public static Dictionary<string, float?> BoardTemps
        {
            get
            {
                return GetValues(HardwareType.Mainboard, SensorType.Temperature);
            }
        }

        public static float BoardAverageTemp
        {
            get
            {
                return GetAverageValues(HardwareType.Mainboard, SensorType.Temperature);
            }
        }

        #endregion

        #region Loads

        /// <summary>
        /// Load properties use the same pairing with SensorType.Load; Wrapper reads CpuAverageLoad
        /// and RamAverageLoad.
        /// </summary>
        public static Dictionary<string, float?> CpuLoads
        {
            get
            {
                return GetValues(HardwareType.CPU, SensorType.Load);
            }
        }

        /// <summary>
        /// Wrapper.CpuUsage treats a 0 from here as no reading and falls back to WMI.
        /// </summary>
        public static float CpuAverageLoad
        {
            get
            {
                return GetAverageValues(HardwareType.CPU, SensorType.Load);
            }
        }

        public static Dictionary<string, float?> RamLoads
        {
            get
            {
                return GetValues(HardwareType.RAM, SensorType.Load);
            }
        }

        public static float RamAverageLoad
        {
            get
            {
                return GetAverageValues(HardwareType.RAM, SensorType.Load);
            }
        }

        #endregion

        #endregion

    }
}
