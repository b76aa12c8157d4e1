namespace Alralio.Device_Cpp
{
    /// <summary>
    /// Native records of the device library. C# lays structs out sequentially, so the byte
    /// offsets that the TopazManaged classes use hold.
    /// </summary>
    public class Topaz
    {
        public struct Time
        {
            public ushort year;
            public byte month;
            public byte day;
            public byte hour;
            public byte minute;
            public byte second;
        }

        public unsafe struct Job
        {
            public fixed sbyte identifier[20];
            public fixed sbyte name[40];
            public int status;
        }

        public unsafe struct NetworkDescription
        {
            public fixed sbyte SSID[200];
            public fixed sbyte MACAddress[200];
            public fixed sbyte authentification[200];
            public short signalLevel;
            public byte channel;
            public byte mode;
            public float rate;
        }

        /// <summary>
        /// Five channels of 31 values each: spectra at byte 0, differences at 620, blending
        /// factors at 1240.
        /// </summary>
        public unsafe struct ProfileData
        {
            public fixed float spectralValuesUncorrected[155];
            public fixed float differences[155];
            public fixed float blendingFactors[5];
        }

        /// <summary>
        /// Spectral values start at byte 12 and the 5 x 5 LabCh values at 632.
        /// </summary>
        public unsafe struct Sample
        {
            public Time timeStamp;
            public float temperature;
            public fixed float spectralValues[155];
            public fixed float LabCh[25];
        }
    }
}
