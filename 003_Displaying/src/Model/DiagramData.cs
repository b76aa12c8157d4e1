/*
 * Holds a diagram's titles, one shared list of X values and one list of Y values per curve, and
 * works out the value range on each axis.
 */
using System.Collections.Generic;

namespace Displaying.Model
{

    public class DiagramData
    {
        public DiagramData()
        {
            Title = "Title";
            XAxisTitle = "X-Axis";
            YAxisTitle = "Y-Axis";
            // XValues and YValues start null, as does CurveNames, so both border methods need
            // their lists set before they run.
            XValues = null;
            YValues = null;
        }

        public string Title{ get; set; }
        public string XAxisTitle{ get; set; }
        public string YAxisTitle{ get; set; }
        public List<string> CurveNames{ get; set; }
        public List<double> XValues{ get; set; }
        public List<List<double>> YValues{ get; set; }

        public void GetXBorders(ref double min, ref double max)
        {
            List<double> xValues = this.XValues;
            if (xValues.Count == 0)
            {
                min = 0;
                max = 1;
                return;
            }
            // Starting from the first value, the loop widens the range: X values [3, -1, 5] give
            // min -1 and max 5.
            max = xValues[0];
            min = xValues[0];
            for (int j = 0; j < xValues.Count; j++)
            {
                if (xValues[j] > max) max = xValues[j];
                if (xValues[j] < min) min = xValues[j];
            }
        }

        public void GetYBorders(ref double min, ref double max)
        {
            if (this.YValues.Count == 0)
            {
                min = 0;
                max = 1;
                return;
            }
            // Start values that any real value replaces. The range spans all curves, so [[2, 4],
            // [-3]] gives min -3 and max 4.
            min = double.MaxValue;
            max = double.MinValue;
            for (int i = 0; i < this.YValues.Count; i++)
            {
                List<double> curve = this.YValues[i];
                for (int j = 0; j < curve.Count; j++)
                {
                    if (curve[j] > max) max = curve[j];
                    if (curve[j] < min) min = curve[j];
                }
            }
            // Lists that are all empty give 0 and 1 as well.
            if (min > max)
            {
                min = 0;
                max = 1;
            }
        }

    }
}
