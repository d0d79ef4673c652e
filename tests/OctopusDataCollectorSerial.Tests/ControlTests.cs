using System.Drawing;
using EVRAFEN;
using PocketHoundControllerSerial;
using Xunit;

namespace OctopusDataCollectorSerial.Tests
{
    public class ControlTests
    {
        private static Bitmap Draw(System.Windows.Forms.Control control)
        {
            control.Size = new Size(320, 320);
            Bitmap bitmap = new Bitmap(320, 320);
            control.DrawToBitmap(bitmap, new Rectangle(0, 0, 320, 320));
            return bitmap;
        }

        [Fact]
        public void GraphControlDrawsSeriesAndThresholds()
        {
            GraphControl graph = new GraphControl();
            graph.XMax = 10;
            graph.YMax = 10;
            graph.points = new GraphControl.GraphPoint[] { new GraphControl.GraphPoint(0, 5), new GraphControl.GraphPoint(10, 5) };
            graph.threshold = 2;
            graph.threshold1 = 8;

            Bitmap bitmap = Draw(graph);

            Assert.Equal(Color.FromArgb(255, 0, 0, 255), bitmap.GetPixel(180, 140));
            Assert.Equal(Color.FromArgb(255, 255, 0, 0), bitmap.GetPixel(180, 212));
            Assert.Equal(Color.FromArgb(255, 255, 0, 255), bitmap.GetPixel(180, 68));

            graph.points = new GraphControl.GraphPoint[] { new GraphControl.GraphPoint(0, 5), null, new GraphControl.GraphPoint(5, 5), new GraphControl.GraphPoint(10, 5) };
            graph.points1 = new GraphControl.GraphPoint[] { new GraphControl.GraphPoint(0, 7), null, new GraphControl.GraphPoint(5, 7), new GraphControl.GraphPoint(10, 7) };
            bitmap = Draw(graph);
            Assert.Equal(Color.FromArgb(255, 0, 0, 255), bitmap.GetPixel(240, 140));
            Assert.Equal(Color.FromArgb(255, 0, 255, 0), bitmap.GetPixel(240, 92));
        }

        [Fact]
        public void AlertControlDrawsAlertColourOnlyWhenOn()
        {
            AlertControl alert = new AlertControl();
            alert.On = true;
            Assert.Equal(alert.AlertColor, Draw(alert).GetPixel(160, 160));
            alert.On = false;
            Assert.NotEqual(alert.AlertColor, Draw(alert).GetPixel(160, 160));
        }
    }
}
