using Xunit;

namespace PimsGOManagedLibrary.Tests
{
    public class MultiStartOptionsFormTests
    {
        static int[] Ints() { return new int[] { 10, 10, 60, 5, 7, 1, 2, 10, 100, 1, 1, 0, 3, 4, 2, 0, 0, 1 }; }
        static double[] Doubles() { return new double[] { 0.75, 0.2, 0.2, 1e-4, 1e30, 0, 0 }; }

        [Fact]
        public void EditsLandInCallersArraysAndCancelRestoresThem()
        {
            int[] iOpt = Ints();
            double[] dOpt = Doubles();
            using (var form = new MultiStartOptionsForm(ref iOpt, ref dOpt, Ints(), Doubles()))
            {
                FormDriver.Type(form, "MS_K1_textBox", "9", "MS_K1_textBox_Leave");
                FormDriver.Type(form, "MSDistFactor_textBox", "0.5", "MSDistFactor_textBox_Leave");
                Assert.Equal(9, iOpt[12]);
                Assert.Equal(0.5, dOpt[0]);
                FormDriver.Handler(form, "Cancel_button_Click");
            }
            Assert.Equal(Ints(), iOpt);
            Assert.Equal(Doubles(), dOpt);
        }
    }
}
