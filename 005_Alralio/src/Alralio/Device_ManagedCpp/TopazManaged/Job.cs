/*
 * Converts a job record between a native struct and a managed object: the pointer constructor
 * copies two texts and the status in, and op_Implicit writes them back into a struct the caller
 * supplies.
 */
using Alralio.Device_Cpp;

namespace Alralio.Device_ManagedCpp.TopazManaged
{
public class Job
    {
        unsafe public Job(Alralio.Device_Cpp.Topaz.Job* unmanaged)
        {
            identifier = new string(unmanaged->identifier);
            name = new string(unmanaged->name);
            status = (uint)unmanaged->status;

        }

        public Job()
        {
        }

        public unsafe Job op_Assign(Alralio.Device_Cpp.Topaz.Job* unmanaged)
        {
            return (new Job(unmanaged));
        }

        public unsafe Alralio.Device_Cpp.Topaz.Job* op_Implicit(Alralio.Device_Cpp.Topaz.Job* t)
        {
            // Writes into the struct's fixed text buffers, 20 bytes for identifier and 40 for
            // name.
            TextBuffers.WriteAnsi((byte*)(t->identifier), 20, identifier);
            TextBuffers.WriteAnsi((byte*)(t->name), 40, name);
            t->status = (int)status;
            return t;
        }


        public string identifier;
        public string name;
        public uint status;
    }

}
