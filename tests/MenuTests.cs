/*
 * Checks the mode menu. The ModeSelect dropdown lists the modes, and choosing one shows its
 * description, record and option rows. Each option row steps through its values and wraps around
 * at both ends.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    /// <summary>
    /// In each Option row, child 0 holds the label and child 1 the current value.
    /// </summary>
    private static string Row(int p_index, int p_text)
    {
        return GameObject.Find("Option " + p_index).transform.GetChild(p_text).GetComponent<Text>().text;
    }

    [Fact]
    public void TheModeListShowsTheChosenModeWithItsRecordAndOptions()
    {
        Do("click ViewManager GoToView 2", "click ViewManager GoToView 0");
        Assert.Equal(new[] { "Waves", "Teams" }, Get<Dropdown>("ModeSelect").options.Select(o => o.text));

        Do("set ModeSelect 1", "click ModeSelect ChangeMode ModeSelect");

        Assert.Equal("The last team in the ring wins the round.", Text("Description"));
        Assert.Equal("Victories: 0 (0%)", Text("Record"));
        // Option 0 shows the team format and option 1 the number of victories.
        Assert.Equal(new[] { "Teams", "2 vs 2" }, new[] { Row(0, 0), Row(0, 1) });
        Assert.Equal(new[] { "Victories", "2" }, new[] { Row(1, 0), Row(1, 1) });

        Do("set ModeSelect 0", "click ModeSelect ChangeMode ModeSelect");
        Assert.Equal("Survive the waves of wrestlers.", Text("Description"));
        // The Waves mode has no options, so no Option row exists.
        Assert.Null(GameObject.Find("Option 0"));
    }

    [Fact]
    public void AnOptionStepsThroughItsValuesAndWrapsAtBothEnds()
    {
        Do("set ModeSelect 1", "click ModeSelect ChangeMode ModeSelect");

        // Going back from the first value wraps to the last one, index 3, shown as "4 teams of 2".
        Do("click \"Option 0\" PreviousValue");
        Assert.Equal("4 teams of 2", Row(0, 1));
        Assert.Equal(3, GamesManager.Game.GameOptions[0].Value);

        Do("click \"Option 0\" NextValue");
        // Going forward from index 3 wraps to 0 ("2 vs 2"), and the next step goes to "3 vs 3".
        Assert.Equal("2 vs 2", Row(0, 1));
        Do("click \"Option 0\" NextValue");
        Assert.Equal("3 vs 3", Row(0, 1));
    }
}
