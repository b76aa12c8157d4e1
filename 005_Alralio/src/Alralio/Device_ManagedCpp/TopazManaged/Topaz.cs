/*
 * Stores only a simulation flag for subclasses, false unless the constructor is given true; U1
 * marshals it as one byte.
 */
using System.Runtime.InteropServices;
using Alralio.Device_Cpp;

namespace Alralio.Device_ManagedCpp.TopazManaged
{
    public class Topaz
    {

        protected bool m_Simulate;

       public Topaz([MarshalAs(UnmanagedType.U1)]bool simulate)
       {
            m_Simulate = simulate;
        }
        public Topaz()
        {
            m_Simulate = false;
        }
        
    }

}
