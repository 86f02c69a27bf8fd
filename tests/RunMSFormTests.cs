/*
 * Creates the multistart chart through PIMSGOExec and reaches its form and chart data through
 * reflection. It checks which objective values are stored per pass and which are plotted.
 */
using System.Collections;
using System.Linq;
using System.Reflection;
using Xunit;

namespace PimsGOManagedLibrary.Tests
{
    [Collection("Dialogs")]
    public class RunMSFormTests
    {
        /// <summary>
        /// Reads an instance field by name, public or not.
        /// </summary>
        static object Field(object o, string name)
        {
            return o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
        }

        [Fact]
        public void ChartKeepsEachPassAndPlotsOnlyValuesFromTheMinimumUp()
        {
            var exec = new PIMSGOExec();
            exec.SetMSModelName("HAVERLY");
            // Five pass slots, each starting at 1e30, as the array below shows.
            exec.CreateMSChart(5, 100, 50, false, 0);
            using (var form = (RunMSForm)Field(exec, "msForm"))
            {
                exec.UpdateMSChart(120, 0);
                exec.UpdateMSChart(10, 1);
                exec.UpdateMSChart(90, 2);
                // Pass 5 is past the five slots, so it is neither stored nor plotted.
                exec.UpdateMSChart(70, 5);
                Assert.Equal(new[] { 120, 10, 90, 1e30, 1e30 }, (double[])Field(form, "objFnArr"));
                double[][] plotted = (double[][])Field(((IList)Field(Field(form, "sChartDisplay"), "charts")).Cast<object>().Single(), "Data");
                // The first point, (0, 100), uses the value given at creation, and later points
                // sit at pass + 1. The 10 of pass 1 is below the minimum of 50, so it is kept in
                // the array but not plotted.
                Assert.Equal(new double[] { 0, 1, 3 }, plotted[0]);
                Assert.Equal(new double[] { 100, 120, 90 }, plotted[1]);
            }
        }

        [Fact]
        public void FixedYAxisMinimumStartsTheAxis()
        {
            var exec = new PIMSGOExec();
            exec.CreateMSChart(5, 100, 1e30, true, 50);
            using (var form = (RunMSForm)Field(exec, "msForm"))
            {
                exec.UpdateMSChart(120, 0);
                // With the fixed-axis flag set, the given 50 starts the axis even though 120 is
                // the only value.
                Assert.Equal(50, ((SimpleCharting.SChart)Field(form, "sChartDisplay")).GetAxis(1, false).StartValue);
            }
        }
    }
}
