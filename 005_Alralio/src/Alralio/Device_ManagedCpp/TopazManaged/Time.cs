/*
 * Copies a date and time field by field between a native struct and a managed object, in both
 * directions. There are no range checks, so values such as a month of 0 pass through unchanged.
 */
using Alralio.Device_Cpp;

namespace Alralio.Device_ManagedCpp.TopazManaged
{
public class Time
    {
        unsafe public Time(Alralio.Device_Cpp.Topaz.Time* unmanaged)
        {
            year = unmanaged->year;
            month = unmanaged->month;
            day = unmanaged->day;
            hour = unmanaged->hour;
            minute = unmanaged->minute;
            second = unmanaged->second;
        }

        public Time()
        {
        }

        public unsafe Time op_Assign(Alralio.Device_Cpp.Topaz.Time* unmanaged)
        {
            return (new Time(unmanaged)); 
        }

        /// <summary>
        /// Fills the caller's struct in place and returns the same pointer, so the result can be
        /// passed straight on.
        /// </summary>
        public unsafe Alralio.Device_Cpp.Topaz.Time * op_Implicit(Alralio.Device_Cpp.Topaz.Time* t)
        {
            t->year = year;
            t->month = month;
            t->day = day;
            t->hour = hour;
            t->minute = minute;
            t->second = second;
            return t;
        }


       public ushort year;
       public byte month;
       public byte day;
       public byte hour;
       public byte minute;
       public byte second;

    }


}
