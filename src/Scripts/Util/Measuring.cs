using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using RALVALOR.Core.Util.Logging;

namespace RALVALOR.Core.Util
{
    public static class Measuring
    {
        private static readonly Logger Logger = LoggerFactory.GetLogger(typeof(Measuring));
        
        private static readonly Stack<TimeMeasurement> Stack = new Stack<TimeMeasurement>();
        
        private class TimeMeasurement
        {
            public string Name { get; set; }
            public Stopwatch Stopwatch { get; set; }
            public List<TimeMeasurement> SubMeasurements { get; } = new List<TimeMeasurement>();
        }
        
        public static void Measure(string name, Action action)
        {
            var measure = new TimeMeasurement()
            {
                Name = name,
                Stopwatch = Stopwatch.StartNew()
            };

            // If there is already an element, add this one as child (or being just added).
            if (Stack.Count > 0) Stack.Peek().SubMeasurements.Add(measure);
            Stack.Push(measure);

            action.Invoke();

            Stack.Pop().Stopwatch.Stop();

            // Last element => Root of all measures => Present them
            if (Stack.Count != 0) return;
            var stringBuilder = new StringBuilder();
            GenerateMeasurementString(measure, 0, measure.Stopwatch.Elapsed.TotalMilliseconds, stringBuilder);
            Logger.LogDebug(stringBuilder.ToString());
        }

        private static void GenerateMeasurementString(TimeMeasurement measurement, int level, double totalMillis, StringBuilder sb)
        {
            var prefix = new string(' ', level * 2); // Two spaces per level of indentation
            var measurementTimeMillis = measurement.Stopwatch.Elapsed.TotalMilliseconds;
            var progressInPercent = totalMillis > 0 ? (measurementTimeMillis / totalMillis) * 100 : 100; // Relative progress

            sb.AppendLine($"{prefix}{measurement.Name}: {measurementTimeMillis}ms ({progressInPercent:F2}%)");

            // Recursive call for all submeasurements in descending order by their measurement time to show the bottlenecks first.
            foreach (var subMeasurement in measurement.SubMeasurements.OrderByDescending(subMeasurement =>
                         subMeasurement.Stopwatch.Elapsed.TotalMilliseconds / totalMillis).ToList())
            {
                GenerateMeasurementString(subMeasurement, level + 1, totalMillis, sb); // Pass the current total time down
            }
        }
    }
}
