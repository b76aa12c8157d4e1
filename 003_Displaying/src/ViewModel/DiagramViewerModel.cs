/*
 * Renders a line chart as a WPF DrawingImage for binding. A static showDiagram event delivers
 * Model.DiagramData from any thread, and ShowDiagram queues setData on the UI dispatcher. setData
 * clears the shared DrawingGroup and reads the data borders into minX, maxX, minY and maxY. It
 * then draws one curve per Y series, the two axes with ticks and labels, the legend and the axis
 * titles, and publishes a new DrawingImage through Diagram. Scale, ScaleX and ScaleY map data
 * values into a fixed drawing area 120 units wide and 90 high, so every drawing step depends on
 * the borders being set first.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Displaying.ViewModel
{
    class DiagramViewerModel: ViewModelBase
    {
        public DiagramViewerModel()
        {
            // The static event keeps a reference to this instance for as long as the handler stays
            // subscribed, and each constructed instance adds its own handler.
            Model.DiagramDisplayer.showDiagram += ShowDiagram;
        }

        private void ShowDiagram(Model.DiagramData _data)
        {
            try
            {
                // BeginInvoke only queues setData and returns at once, so the event may be raised
                // from a worker thread while all drawing objects are created on the UI thread;
                // Application.Current is dereferenced here and must exist.
                Model.ShowDiagramDelegate showDiagram_delegate = (Model.DiagramData data) => { setData(data); };
                System.Windows.Application.Current.Dispatcher.BeginInvoke(showDiagram_delegate, _data);
            }
            catch (System.Reflection.TargetInvocationException)
            {
            }
        }

        /// <summary>
        /// Each setData assigns a new DrawingImage, which raises the change notification a binding
        /// needs to redraw; every image wraps the same reused DrawingGroup.
        /// </summary>
        public System.Windows.Media.DrawingImage Diagram
        {
            get
            {
                return (diagram);
            }
            set
            {
                diagram = value;
                OnPropertyChanged("Diagram");
            }
        }

        private System.Windows.Media.DrawingImage diagram;

        /// <summary>
        /// Linear mapping of value from the range minIn..maxIn onto minOut..maxOut, where the
        /// output range may run backwards. Example: 5 in 0..10 onto 0..120 gives 5/10*120+0 = 60.
        /// When minIn equals maxIn the division by zero yields an infinite or NaN coordinate.
        /// </summary>
        private double Scale(double value,
            double minIn, double maxIn,
            double minOut, double maxOut)
        {
            return (value - minIn) /
                (maxIn - minIn) * (maxOut - minOut) + minOut;
        }

        private double ScaleX(double value)
        {
            return Scale(value, minX, maxX, drawXMin, drawXMax);
        }

        /// <summary>
        /// minY maps to drawYMin (90) and maxY to drawYMax (0), so larger values end up higher on
        /// screen, since WPF y grows downward. Example: with Y borders 0..10, the value 2.5 gives
        /// 2.5/10*(0-90)+90 = 67.5.
        /// </summary>
        private double ScaleY(double value)
        {
            return Scale(value, minY, maxY, drawYMin, drawYMax);
        }

        /// <summary>
        /// Builds the polyline as separate segments between consecutive scaled points, pairing X
        /// and Y by index and ignoring surplus entries of the longer list, so n points give n-1
        /// segments. Index 0 is read unconditionally, so an empty list throws, and a single point
        /// produces an empty group.
        /// </summary>
        private System.Windows.Media.GeometryGroup CreateCurveGeometry(
            List<double> XValues,
            List<double> YValues)
        {
            var geometry = new System.Windows.Media.GeometryGroup();
            int count = Math.Min(XValues.Count, YValues.Count);

            double prevX = ScaleX(XValues[0]), prevY = ScaleY(YValues[0]);

            for (int i = 1; i < count; i++)
            {
                double currentX = ScaleX(XValues[i]), currentY = ScaleY(YValues[i]);
                var line = new System.Windows.Media.LineGeometry(
                    new System.Windows.Point(prevX, prevY),
                    new System.Windows.Point(currentX, currentY));
                geometry.Children.Add(line);
                prevX = currentX; prevY = currentY;
            }

            return (geometry);
        }

        /// <summary>
        /// Picks a tick spacing one decade below the larger absolute border and sorts every tick
        /// multiple inside min..max into three lists: every tenth is a main step, every fifth a
        /// half step, the rest part steps. Example: a=0, b=250 gives maxAbs 250, floor(log10) 2 and
        /// scale 10, so ticks i=0..25 yield main 0,100,200, half 50,150,250 and part steps at the
        /// other multiples of 10. It returns the decade exponent, 2 here.
        /// </summary>
        private double CalcScale(double a, double b,
            ref List<double> mainSteps,
            ref List<double> halfSteps,
            ref List<double> partSteps)
        {
            double min = Math.Min(a, b);
            double max = Math.Max(a, b);
            double maxAbs = Math.Max(Math.Abs(a), Math.Abs(b));

            double pow10 = Math.Log10(maxAbs);
            double pow10_floor = Math.Floor(pow10);
            double scale = Math.Pow(10, pow10_floor - 1);
            // Ceiling on the lower and Floor on the upper bound keep every tick inside the
            // borders, e.g. min 3 with scale 10 starts at i=1, the tick 10.
            int aInt = (int)Math.Ceiling(min / scale);
            int bInt = (int)Math.Floor(max / scale);

            // Clearing makes the result independent of whatever the caller's lists already held.
            mainSteps.Clear(); halfSteps.Clear(); partSteps.Clear();

            for (int i = aInt; i <= bInt; i++)
            {
                // For negative i the C# remainder is zero or negative, so multiples of 10 and 5
                // below zero are still recognized.
                if (i % 10 == 0) mainSteps.Add(i * scale);
                else if (i % 5 == 0) halfSteps.Add(i * scale);
                else partSteps.Add(i * scale);
            }

            return (pow10_floor);
        }

        /// <summary>
        /// Draws the bottom axis from (drawXMin, drawYMin) to (drawXMax, drawYMin) with ticks
        /// pointing down, 4, 3 and 2 units long for main, half and part steps. Only main steps get
        /// labels, and AddText appends those straight to drawingContent, so they land before the
        /// axis drawing this method returns and must follow the clearing in setData.
        /// </summary>
        private System.Windows.Media.GeometryDrawing CreateXAxis()
        {
            var geometry = new System.Windows.Media.GeometryGroup();
            // The thickness 0.15 matches that of the curve pens.
            var pen = new System.Windows.Media.Pen(System.Windows.Media.Brushes.Black, 0.15);

            var axis = new System.Windows.Media.LineGeometry(
                new System.Windows.Point(drawXMin, drawYMin),
                new System.Windows.Point(drawXMax, drawYMin));
            geometry.Children.Add(axis);

            var mainSteps = new List<double>();
            var halfSteps = new List<double>();
            var partSteps = new List<double>();
            CalcScale(minX, maxX, ref mainSteps, ref halfSteps, ref partSteps);

            for (int i = 0; i < mainSteps.Count; i++)
            {
                double x = ScaleX(mainSteps[i]);
                var line = new System.Windows.Media.LineGeometry(
                    new System.Windows.Point(x, drawYMin),
                    new System.Windows.Point(x, drawYMin + 4));
                geometry.Children.Add(line);
                String text = String.Format("{0}", mainSteps[i]);
                // Labels start 4.5 units below the axis, half a unit past the longest tick,
                // centered on their tick; String.Format uses the current culture for the number.
                AddText(text, 3, x, drawYMin + 4.5, System.Windows.HorizontalAlignment.Center, System.Windows.VerticalAlignment.Top);
            }

            for (int i = 0; i < halfSteps.Count; i++)
            {
                double x = ScaleX(halfSteps[i]);
                var line = new System.Windows.Media.LineGeometry(
                    new System.Windows.Point(x, drawYMin),
                    new System.Windows.Point(x, drawYMin + 3));
                geometry.Children.Add(line);
            }

            for (int i = 0; i < partSteps.Count; i++)
            {
                double x = ScaleX(partSteps[i]);
                var line = new System.Windows.Media.LineGeometry(
                    new System.Windows.Point(x, drawYMin),
                    new System.Windows.Point(x, drawYMin + 2));
                geometry.Children.Add(line);
            }

            var geometryDrawing = new System.Windows.Media.GeometryDrawing();
            geometryDrawing.Pen = pen;
            geometryDrawing.Geometry = geometry;

            return (geometryDrawing);
        }

        /// <summary>
        /// Mirror of CreateXAxis for the left edge: the axis runs from drawYMin up to drawYMax at x
        /// = drawXMin, ticks point left, and main-step labels are right-aligned 4.5 units left of
        /// the axis and vertically centered on their tick.
        /// </summary>
        private System.Windows.Media.GeometryDrawing CreateYAxis()
        {
            var geometry = new System.Windows.Media.GeometryGroup();
            var pen = new System.Windows.Media.Pen(System.Windows.Media.Brushes.Black, 0.15);

            var axis = new System.Windows.Media.LineGeometry(
                new System.Windows.Point(drawXMin, drawYMin),
                new System.Windows.Point(drawXMin, drawYMax));
            geometry.Children.Add(axis);

            var mainSteps = new List<double>();
            var halfSteps = new List<double>();
            var partSteps = new List<double>();
            CalcScale(minY, maxY, ref mainSteps, ref halfSteps, ref partSteps);

            for (int i = 0; i < mainSteps.Count; i++)
            {
                double y = ScaleY(mainSteps[i]);
                var line = new System.Windows.Media.LineGeometry(
                    new System.Windows.Point(drawXMin - 4, y),
                    new System.Windows.Point(drawXMin, y));
                geometry.Children.Add(line);
                String text = String.Format("{0}", mainSteps[i]);
                AddText(text, 3, drawXMin - 4.5, y, System.Windows.HorizontalAlignment.Right, System.Windows.VerticalAlignment.Center);
            }

            for (int i = 0; i < halfSteps.Count; i++)
            {
                double y = ScaleY(halfSteps[i]);
                var line = new System.Windows.Media.LineGeometry(
                    new System.Windows.Point(drawXMin - 3, y),
                    new System.Windows.Point(drawXMin, y));
                geometry.Children.Add(line);
            }

            for (int i = 0; i < partSteps.Count; i++)
            {
                double y = ScaleY(partSteps[i]);
                var line = new System.Windows.Media.LineGeometry(
                    new System.Windows.Point(drawXMin - 2, y),
                    new System.Windows.Point(drawXMin, y));
                geometry.Children.Add(line);
            }

            var geometryDrawing = new System.Windows.Media.GeometryDrawing();
            geometryDrawing.Pen = pen;
            geometryDrawing.Geometry = geometry;

            return (geometryDrawing);
        }

        /// <summary>
        /// Draws one text run through a DrawingContext from Append, which adds to the group's
        /// existing children instead of replacing them; the text is committed only once Close is
        /// called. The alignments say which edge of the text sits at (x, y): Center shifts left by
        /// half the width, Right by the full width, Left or Stretch leave x as is, and vertically
        /// Center and Bottom shift up by half or all of the height. Example: a label 6 wide
        /// centered at x = 60 starts at 57.
        /// </summary>
        public void AddText(String text, double size, double x, double y,
            System.Windows.HorizontalAlignment horizontalAlignment, System.Windows.VerticalAlignment verticalAlignment)
        {
            var dc = drawingContent.Append();

            var formattedText = new System.Windows.Media.FormattedText(
                text,
                System.Globalization.CultureInfo.CurrentCulture,
                System.Windows.FlowDirection.LeftToRight,
                new System.Windows.Media.Typeface(new System.Windows.Media.FontFamily("System"),
                    System.Windows.FontStyles.Normal, System.Windows.FontWeights.Normal, System.Windows.FontStretches.Normal),
                size,
                System.Windows.Media.Brushes.Black);

            double xPixelMove = 0, yPixelMove = 0;

            switch (horizontalAlignment)
            {
                case System.Windows.HorizontalAlignment.Center: xPixelMove = -formattedText.Width / 2; break;
                case System.Windows.HorizontalAlignment.Right: xPixelMove = -formattedText.Width; break;
                default: xPixelMove = 0; break;
            }

            switch (verticalAlignment)
            {
                case System.Windows.VerticalAlignment.Center: yPixelMove = -formattedText.Height / 2; break;
                case System.Windows.VerticalAlignment.Bottom: yPixelMove = -formattedText.Height; break;
                default: yPixelMove = 0; break;
            }

            dc.DrawText(formattedText, new System.Windows.Point(x + xPixelMove, y + yPixelMove));

            dc.Close();
        }

        /// <summary>
        /// The plot area in drawing units: x runs from drawXMin (0 by default) to drawXMax 120, and
        /// y from drawYMax (0) at the top to drawYMin 90 at the bottom, since screen y grows
        /// downward; labels, legend and titles are placed at negative coordinates or beyond these
        /// edges.
        /// </summary>
        private double drawXMin;
        private double drawXMax = 120;
        private double drawYMax;
        private double drawYMin = 90;
        /// <summary>
        /// Data borders written by setData through the data's GetXBorders and GetYBorders, and read
        /// by ScaleX, ScaleY and the axis builders.
        /// </summary>
        private double maxX, minX, maxY, minY;

        /// <summary>
        /// One DrawingGroup is reused across updates: setData clears it, every drawing helper
        /// appends to it, and each new DrawingImage wraps this same instance.
        /// </summary>
        private System.Windows.Media.DrawingGroup drawingContent = new System.Windows.Media.DrawingGroup();

        List<System.Windows.Media.Pen> pens = CreatePens();

        /// <summary>
        /// Makes 14 colors times 3 dash styles = 42 pens, all solid ones first, then the
        /// short-dashed, then the long-dashed. Curves and legend entries pick pens[i % 42], so
        /// curve 14 is black short-dashed and curve 42 repeats solid black.
        /// </summary>
        static private List<System.Windows.Media.Pen> CreatePens()
        {
            var brushes = new List<System.Windows.Media.SolidColorBrush>()
            {
                System.Windows.Media.Brushes.Black,
                System.Windows.Media.Brushes.Orange,
                System.Windows.Media.Brushes.Pink,
                System.Windows.Media.Brushes.Red,
                System.Windows.Media.Brushes.Green,
                System.Windows.Media.Brushes.Blue,
                System.Windows.Media.Brushes.Brown,
                System.Windows.Media.Brushes.Purple,
                System.Windows.Media.Brushes.DarkOrange,
                System.Windows.Media.Brushes.DeepPink,
                System.Windows.Media.Brushes.DarkRed,
                System.Windows.Media.Brushes.DarkGreen,
                System.Windows.Media.Brushes.DarkBlue,
                System.Windows.Media.Brushes.Gold,
            };

            // An empty dash array draws a solid line; dash and gap lengths are multiples of the
            // pen thickness, so a dash of 4 with thickness 0.15 is 0.6 units long.
            var dashStyles = new List<System.Windows.Media.DashStyle>()
            {
                new System.Windows.Media.DashStyle(new List<double>(), 0),
                new System.Windows.Media.DashStyle(new List<double>() {4}, 4),
                new System.Windows.Media.DashStyle(new List<double>() {8, 16}, 16)
            };

            var pens = new List<System.Windows.Media.Pen>();

            for (int j = 0; j < dashStyles.Count; j++)
            {
                for (int i = 0; i < brushes.Count; i++)
                {
                    var pen = new System.Windows.Media.Pen(brushes[i], 0.15);
                    pen.DashStyle = dashStyles[j];
                    pens.Add(pen);
                }
            }

            return (pens);
        }

        /// <summary>
        /// Lists each curve name beside a 10 unit line sample drawn with the same pen index as its
        /// curve, so names must follow the order of the Y series. Rows are 5 units apart and the
        /// block is centered vertically: 4 names give top (90-20)/2 = 35 and rows at 35 to 50. With
        /// 90/5 = 18 rows per column, name 18 starts a second column 30 units further right, and a
        /// block taller than the area is clamped to top drawYMax.
        /// </summary>
        private void CreateLegend(List<string> curveNames)
        {
            int count = curveNames.Count();

            int top = (int)Math.Max(drawYMax, (drawYMin - count * 5) / 2);

            int perColumn = (int)Math.Floor((drawYMin - drawYMax) / 5);

            for (int i = 0; i < count; i++)
            {
                var geometry = new System.Windows.Media.GeometryGroup();
                int row = i % perColumn;
                int column = i / perColumn;

                var line = new System.Windows.Media.LineGeometry(
                    new System.Windows.Point(drawXMax + 30 * column + 5, top + row * 5),
                    new System.Windows.Point(drawXMax + 30 * column + 15, top + row * 5));

                geometry.Children.Add(line);

                var geometryDrawing = new System.Windows.Media.GeometryDrawing();
                geometryDrawing.Pen = pens[i % pens.Count];
                geometryDrawing.Geometry = geometry;

                drawingContent.Children.Add(geometryDrawing);

                var text = curveNames[i];

                AddText(text, 3, drawXMax + 30 * column + 16, top + row * 5,
                       System.Windows.HorizontalAlignment.Left, System.Windows.VerticalAlignment.Center);
            }
        }
      
        /// <summary>
        /// Rebuilds the whole diagram; ShowDiagram reaches it through the dispatcher, so the WPF
        /// drawing objects it creates belong to the UI thread. Curves are added first, so axes,
        /// labels, legend and titles are drawn over them, and every Y series shares data.XValues.
        /// </summary>
        public void setData(Model.DiagramData data)
        {
            drawingContent.Children.Clear();

            // Borders must be read before any scaling, because ScaleX, ScaleY and CalcScale all
            // depend on them.
            data.GetXBorders(ref minX, ref maxX);
            data.GetYBorders(ref minY, ref maxY);

            for (int i = 0; i < data.YValues.Count; i++)
            {
                var geometryDrawing = new System.Windows.Media.GeometryDrawing();
                geometryDrawing.Pen = pens[i % pens.Count];
                geometryDrawing.Geometry = CreateCurveGeometry(data.XValues, data.YValues[i]);
                drawingContent.Children.Add(geometryDrawing);
            }

            drawingContent.Children.Add(CreateXAxis());
            drawingContent.Children.Add(CreateYAxis());

            CreateLegend(data.CurveNames);

            // The Y title is right-aligned 10 units left of the axis at the top edge, and the X
            // title right-aligned at the axis end 10 units below it, clear of the tick labels that
            // start at 4.5.
            AddText(data.YAxisTitle, 3, drawXMin - 10, drawYMax, System.Windows.HorizontalAlignment.Right, System.Windows.VerticalAlignment.Top);
            AddText(data.XAxisTitle, 3, drawXMax, drawYMin + 10, System.Windows.HorizontalAlignment.Right, System.Windows.VerticalAlignment.Top);
       
            Diagram = new System.Windows.Media.DrawingImage(drawingContent);
        }
    }
}
