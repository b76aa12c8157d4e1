/*
 * Copies a native measurement sample into managed form: a timestamp, a temperature, 5 channels of
 * 31 spectral values and 5 channels of 5 LabCh values. There is no op_Implicit, so data only flows
 * from native to managed.
 */
using Alralio.Device_Cpp;

namespace Alralio.Device_ManagedCpp.TopazManaged
{
public class Sample
    {
        unsafe public Sample(Alralio.Device_Cpp.Topaz.Sample* unmanaged)
        {

            // The timestamp is read from the sample's own address, so the native time record sits
            // at offset 0.
            timeStamp = new Time((Alralio.Device_Cpp.Topaz.Time*)unmanaged);
            temperature = unmanaged->temperature;

            spectralValues = new float[5][];
            LabCh = new float[5][];

            int channel = 0;
            float* p = (float*)((byte*)unmanaged + 12);
            // The spectral values fill 620 bytes (5 × 31 × 4) starting at offset 12, so the LabCh
            // block begins at 632.
            float* q = (float*)((byte*)unmanaged + 632);
            do
            {

                spectralValues[channel] = new float[31];
                for (int i = 0; i < 31; ++i)
                {
                    spectralValues[channel][i] = *(p++);
                }


                LabCh[channel] = new float[5];
                for (int i = 0; i < 5; ++i)
                {
                    LabCh[channel][i] = *(q++);
                }
                
                ++channel;
            } while (channel < 5);
            
        }

        /// <summary>
        /// Leaves the arrays and timeStamp null and temperature at 0.
        /// </summary>
        public Sample()
        {
        }

        public unsafe Sample op_Assign(Alralio.Device_Cpp.Topaz.Sample* unmanaged)
        {
            return (new Sample(unmanaged));
        }

        public Time timeStamp;
        public float temperature;
        public float[][] spectralValues;
        public float[][] LabCh;
        
    }

}
