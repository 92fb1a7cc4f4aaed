/*
 * Sets a ValueIndicatorControl's tag, colour, value, unit and range, then checks that each text
 * appears on some control nested inside it and that it starts checked. A click on its only check
 * box must raise CheckBoxClicked with that box as sender and leave the indicator unchecked.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ValueIndicator;
using Xunit;

public class ValueIndicatorTests
{
    /// <summary>
    /// Depth-first list of every nested child control, each one before its own children.
    /// </summary>
    static System.Collections.Generic.IEnumerable<Control> All(Control c) =>
        c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x)));

    [Fact]
    public void ShowsItsValuesAndRaisesCheckBoxClickedOnAClick()
    {
        var indicator = new ValueIndicatorControl { ChannelTag = "CH1 Temp", ChannelColor = Color.Red, Value = "23.5", Unit = "degC", range = "0-100" };
        var texts = All(indicator).Select(c => c.Text).ToList();
        Assert.Contains("CH1 Temp", texts);
        Assert.Contains("23.5", texts);
        Assert.Contains("degC", texts);
        Assert.Contains("0-100", texts);
        Assert.True(indicator.Checked);

        object sender = null;
        indicator.CheckBoxClicked += (s, e) => sender = s;
        var box = All(indicator).OfType<CheckBox>().Single();
        // OnClick is protected, so it is invoked through reflection to click the box without
        // showing a window.
        typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(box, new object[] { EventArgs.Empty });
        // The sender is the inner check box, not the indicator control.
        Assert.Same(box, sender);
        Assert.False(indicator.Checked);
    }
}
