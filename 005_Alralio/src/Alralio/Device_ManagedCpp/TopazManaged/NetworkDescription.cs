/*
 * Copies a network scan entry between a native struct and managed fields. The pointer constructor
 * reads all seven fields, and op_Implicit writes them into a struct the caller has allocated and
 * returns that same pointer. op_Assign builds a fresh instance and leaves the current one
 * untouched.
 */
using Alralio.Device_Cpp;

namespace Alralio.Device_ManagedCpp.TopazManaged
{
public class NetworkDescription
    {
        unsafe public NetworkDescription(Alralio.Device_Cpp.Topaz.NetworkDescription* unmanaged)
         {
             // SSID is read from the struct's own start address, so its text sits at offset 0;
             // op_Implicit writes it back to that same address.
             TextBuffers.ReadUtf8(ref SSID, (byte*)unmanaged);
             MACAddress = new string(unmanaged->MACAddress);
             authentification = new string(unmanaged->authentification);
             signalLevel = unmanaged->signalLevel;
             channel = unmanaged->channel;
             mode = unmanaged->mode;
             rate = unmanaged->rate;
         }

        public unsafe NetworkDescription op_Assign(Alralio.Device_Cpp.Topaz.NetworkDescription* unmanaged)
        {
            return (new NetworkDescription(unmanaged));
        }

        public unsafe Alralio.Device_Cpp.Topaz.NetworkDescription* op_Implicit(Alralio.Device_Cpp.Topaz.NetworkDescription* t)
        {
            TextBuffers.WriteUtf8((byte*)t, 200, SSID);
            // Each of the three texts is written with a 200-byte limit for its destination buffer.
            TextBuffers.WriteAnsi((byte*)(t->MACAddress), 200, MACAddress);
            TextBuffers.WriteUtf8((byte*)(t->authentification), 200, authentification);
            t->signalLevel = signalLevel;
            t->channel = channel;
            t->mode = mode;
            t->rate = rate;
             return t;
        }

        /// <summary>
        /// Numeric fields start at zero; the three strings stay null.
        /// </summary>
        public NetworkDescription()
         {
             signalLevel = 0;
             channel = 0;
             mode = 0;
             rate = 0;
         }

        public string SSID;
        public string MACAddress;
        public string authentification;
        public short signalLevel;
        public byte channel;
        public byte mode;
        public float rate;
    }

}
