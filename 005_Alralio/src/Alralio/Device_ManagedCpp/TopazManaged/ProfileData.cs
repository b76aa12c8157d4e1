using System.Web;
using Alralio.Device_Cpp;

namespace Alralio.Device_ManagedCpp.TopazManaged
{ 
/// <summary>
/// Five channels, each with 31 uncorrected spectral values, 31 differences and one blending factor.
/// </summary>
public class ProfileData
    {
        unsafe public ProfileData(Alralio.Device_Cpp.Topaz.ProfileData* unmanaged)
        {
            int t_t;

            spectralValuesUncorrected = new float[5][];
            differences = new float[5][];
            blendingFactors = new float[5];
            t_t = 0;
            float* p = (float*)unmanaged;
            // Three consecutive float blocks: spectra at byte 0, differences at 620 (5 x 31 x 4
            // bytes), blending factors at 1240.
            float* q = (float*)((byte*)unmanaged + 620);
            float* r = (float*)((byte*)unmanaged + 1240);

            do
            {
                spectralValuesUncorrected[t_t]= new float[31];
                for (int i=0; i<31; ++i)
                {
                    spectralValuesUncorrected[t_t][i] = *(p++);
                }
                differences[t_t]= new float[31];
                for (int i = 0; i < 31; ++i)
                {
                    differences[t_t][i] = *(q++);
                }

                blendingFactors[t_t] = *(r++);

                ++t_t;
            } while (t_t < 5);
        }

        public unsafe ProfileData op_Assign(Alralio.Device_Cpp.Topaz.ProfileData* unmanaged)
        {
            return (new ProfileData(unmanaged));
        }

        /// <summary>
        /// Writes the arrays back into the native layout read by the constructor, with the same
        /// offsets, and returns the given pointer.
        /// </summary>
        public unsafe Alralio.Device_Cpp.Topaz.ProfileData* op_Implicit(Alralio.Device_Cpp.Topaz.ProfileData* t)
        {

            int t_t = 0;
            float* p = (float*)t;
            float* q = (float*)((byte*)t + 620);
            float* r = (float*)((byte*)t + 1240);

            // Every row needs at least 31 entries or indexing throws; rows past the fifth are
            // never written.
            foreach (float[] rowIterator in spectralValuesUncorrected)
            {
                int t_s = 0;
                float[] colIterator = rowIterator;

                for (; t_s < 31; ++t_s)
                {
                    *(p++) = colIterator[t_s];
                }

                // If differences has fewer rows than spectra, this stops after writing only that
                // row's spectra.
                if (differences.Length <= t_t)
                {
                    break;
                }

                t_s = 0;
                colIterator = differences[t_t];
                for (; t_s < 31; ++t_s)
                {
                    *(q++) = colIterator[t_s];
                }

                *(r++) = blendingFactors[t_t];
                
                ++t_t;
                // Caps output at five channels so writes stay inside the native block.
                if (5 <= t_t)
                {
                    break;
                }
               
            }
  
            return t;
        }

        /// <summary>
        /// Fills every value with -1 so a default object has the same five by 31 shape the writer
        /// expects.
        /// </summary>
        public ProfileData()
        {
            int t_t;

            spectralValuesUncorrected = new float[5][];
            differences = new float[5][];
            blendingFactors = new float[5];
            t_t = 0;

            do
            {
                spectralValuesUncorrected[t_t] = new float[31];
                for (int i = 0; i < 31; ++i)
                {
                    spectralValuesUncorrected[t_t][i] = -1.0f;
                }
                differences[t_t] = new float[31];
                for (int i = 0; i < 31; ++i)
                {
                    differences[t_t][i] = -1.0f;
                }

                blendingFactors[t_t] = -1.0f;

                ++t_t;
            } while (t_t < 5);
        }

        public float[][] spectralValuesUncorrected;
        public float[][] differences;
        public float[] blendingFactors;
    }
}
