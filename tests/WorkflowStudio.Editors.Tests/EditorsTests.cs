/*
 * Saves a BackdropData with BinaryFormatter into memory and reads it back, then compares every
 * setting that was set. Colors are compared by ARGB value, because Color equality also checks
 * whether a color is named, and a color rebuilt from its value may not be. The font is never set,
 * so only the name of its default is checked.
 */
using System.Drawing;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using Xunit;

namespace WorkflowStudio.Editors.Tests
{
    public class BackdropDataTests
    {
        // The backdrop settings are saved with the workflow through GetObjectData and read back
        // through the versioned deserializing constructor.
        [Fact]
        public void SettingsSurviveSerialization()
        {
            BackdropData data = new BackdropData();
            data.Color1 = Color.Navy;
            data.Color2 = Color.Teal;
            data.FontColor = Color.Yellow;
            data.Text = "Please wait";
            data.FrameCaption = "Maintenance";
            data.WindowState = FormWindowState.Normal;

            BinaryFormatter formatter = new BinaryFormatter();
            BackdropData copy;
            using (MemoryStream stream = new MemoryStream())
            {
                formatter.Serialize(stream, data);
                // The stream is rewound so Deserialize reads from the start of what Serialize
                // wrote.
                stream.Position = 0;
                copy = (BackdropData)formatter.Deserialize(stream);
            }

            Assert.Equal(Color.Navy.ToArgb(), copy.Color1.ToArgb());
            Assert.Equal(Color.Teal.ToArgb(), copy.Color2.ToArgb());
            Assert.Equal(Color.Yellow.ToArgb(), copy.FontColor.ToArgb());
            Assert.Equal("Please wait", copy.Text);
            Assert.Equal("Maintenance", copy.FrameCaption);
            Assert.Equal(FormWindowState.Normal, copy.WindowState);
            // Font was left at its default, so the check is that the default font's name comes
            // back.
            Assert.Equal(data.Font.Name, copy.Font.Name);
        }
    }
}
