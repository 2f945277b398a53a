/*
 * Unit tests for three UI pieces: temperature conversion in Units, number parsing in
 * Dialog_EnterValue, and click handling in BitmapBoolButton, which is driven through a subclass
 * that raises mouse events directly.
 */
using System;
using System.Windows.Forms;
using PelbeDex;
using Xunit;

namespace PelbeDex.Tests
{
    public class ControlsTests
    {
        [Fact]
        public void Units_ConvertValuesAndDifferences()
        {
            Units f = new Units(true);
            Units c = new Units(false);

            // In Fahrenheit, Format maps 100 °C to 212 and -40 to -40, where both scales meet.
            Assert.Equal(212.0f, f.Format(100.0f), 3);
            Assert.Equal(-40.0f, f.Format(-40.0f), 3);
            // FormatDiff only scales by 9/5, with no 32 offset, so a 100 degree span is 180 °F; in
            // Celsius it is unchanged.
            Assert.Equal(180.0f, f.FormatDiff(100.0f), 3);
            Assert.Equal(100.0f, c.FormatDiff(100.0f), 3);

            // DeFormat undoes Format in both units.
            Assert.Equal(37.5f, f.DeFormat(f.Format(37.5f)), 3);
            Assert.Equal(37.5f, c.DeFormat(c.Format(37.5f)), 3);
            Assert.Equal(100.0f, f.DeFormat(212.0f), 3);
        }

        [Fact]
        public void EnterValue_GetReturn_RefusesTextOnly()
        {
            using (Dialog_EnterValue dialog = new Dialog_EnterValue())
            {
                TextBox text = FindTextBox(dialog);

                dialog.Setup(null, "DAC Lo", "Calibration", "Enter reading from meter:", "mA", "{0:F4}", 4.0f, 20.0f, 4.0f, null);
                // The box starts with 4.0 formatted by the "{0:F4}" string passed to Setup.
                Assert.Equal(String.Format("{0:F4}", 4.0f), text.Text);
                Assert.Equal(4.0f, dialog.GetReturn());

                text.Text = "abc";
                Assert.Null(dialog.GetReturn());

                // A meter reading beyond the target current is what calibration corrects.
                text.Text = 3.9f.ToString();
                Assert.Equal(3.9f, dialog.GetReturn());
            }
        }

        private class TestBoolButton : BitmapBoolButton
        {
            public void Tap()
            {
                // Calls the protected mouse handlers directly, a left press and release at (5,5),
                // with no window or real mouse.
                OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
                OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
            }
        }

        [Fact]
        public void BoolButton_Click_RaisesClickAndKeepsChecked()
        {
            foreach (bool start in new bool[] { false, true })
            {
                using (TestBoolButton button = new TestBoolButton())
                {
                    int clicks = 0;
                    button.Checked = start;
                    button.Click += delegate { clicks++; };

                    button.Tap();
                    Assert.Equal(1, clicks);
                    // Clicking raises Click but leaves Checked as it was, from either start state.
                    Assert.Equal(start, button.Checked);

                    // A second quick tap is a click too, not a double click.
                    button.Tap();
                    Assert.Equal(2, clicks);
                }
            }
        }

        private static TextBox FindTextBox(Control parent)
        {
            foreach (Control control in parent.Controls)
            {
                if (control is TextBox)
                    return (TextBox)control;
            }
            return null;
        }
    }
}
