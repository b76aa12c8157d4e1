/*
 * Mirrors a native profile block made of three back-to-back float regions: 5 channels of 31
 * uncorrected spectral values, then 5 channels of 31 differences, then 5 blending factors. The
 * pointer constructor reads these regions channel by channel through three advancing pointers, and
 * op_Implicit writes the arrays back through the same pointers. The parameterless constructor sets
 * every value to -1.0f.
 */
using Alralio.Device_Cpp;

namespace Alralio.Device_ManagedCpp.TopazManaged
{ 
public class ProfileData
    {
        unsafe public ProfileData(Alralio.Device_Cpp.Topaz.ProfileData* unmanaged)
        {
            int channel;

            spectralValuesUncorrected = new float[5][];
            differences = new float[5][];
            blendingFactors = new float[5];
            channel = 0;
            float* p = (float*)unmanaged;
            // 620 bytes is 5 channels × 31 floats × 4 bytes, so the differences start right after
            // the spectral block, and the blending factors start at 1240, after both blocks.
            float* q = (float*)((byte*)unmanaged + 620);
            float* r = (float*)((byte*)unmanaged + 1240);

            do
            {
                spectralValuesUncorrected[channel]= new float[31];
                for (int i=0; i<31; ++i)
                {
                    spectralValuesUncorrected[channel][i] = *(p++);
                }
                differences[channel]= new float[31];
                for (int i = 0; i < 31; ++i)
                {
                    differences[channel][i] = *(q++);
                }

                blendingFactors[channel] = *(r++);

                ++channel;
            } while (channel < 5);
        }

        public unsafe ProfileData op_Assign(Alralio.Device_Cpp.Topaz.ProfileData* unmanaged)
        {
            return (new ProfileData(unmanaged));
        }

        /// <summary>
        /// Each row used must hold at least 31 values, and blendingFactors needs an entry for every
        /// channel written. Otherwise an IndexOutOfRangeException is raised after part of the
        /// struct has already been written.
        /// </summary>
        public unsafe Alralio.Device_Cpp.Topaz.ProfileData* op_Implicit(Alralio.Device_Cpp.Topaz.ProfileData* t)
        {

            int channel = 0;
            float* p = (float*)t;
            float* q = (float*)((byte*)t + 620);
            float* r = (float*)((byte*)t + 1240);

            foreach (float[] spectrum in spectralValuesUncorrected)
            {
                int i = 0;
                float[] row = spectrum;

                for (; i < 31; ++i)
                {
                    *(p++) = row[i];
                }

                // If differences has fewer rows than spectralValuesUncorrected, the loop stops
                // after writing the next spectrum. For example, with 3 difference rows, channels 0
                // to 2 are written in full and channel 3 gets only its spectrum.
                if (differences.Length <= channel)
                {
                    break;
                }

                i = 0;
                row = differences[channel];
                for (; i < 31; ++i)
                {
                    *(q++) = row[i];
                }

                *(r++) = blendingFactors[channel];
                
                ++channel;
                // Caps the output at 5 channels, so extra rows never write past the native block.
                if (5 <= channel)
                {
                    break;
                }
               
            }
  
            return t;
        }

        public ProfileData()
        {
            int channel;

            spectralValuesUncorrected = new float[5][];
            differences = new float[5][];
            blendingFactors = new float[5];
            channel = 0;

            do
            {
                spectralValuesUncorrected[channel] = new float[31];
                for (int i = 0; i < 31; ++i)
                {
                    spectralValuesUncorrected[channel][i] = -1.0f;
                }
                differences[channel] = new float[31];
                for (int i = 0; i < 31; ++i)
                {
                    differences[channel][i] = -1.0f;
                }

                blendingFactors[channel] = -1.0f;

                ++channel;
            } while (channel < 5);
        }

        public float[][] spectralValuesUncorrected;
        public float[][] differences;
        public float[] blendingFactors;
    }
}
