/*
 * Checks experience levels, skill points and their spending through the skills screen, using the
 * Experience and Skill_ PlayerPrefs keys. Each test sets Experience directly and then reads levels
 * and points back from SkillsManager.
 */
using UnityEngine;
using Xunit;

public class UpgradeTests : GameTest
{
    private static SkillsManager.Skill Energy()
    {
        return SkillsManager.Instance.GetSkill(Skills.ENERGY);
    }

    [Fact]
    public void ExperienceGivesPointsThatImproveSkillsAndTheNextSumo()
    {
        // 1500 lies between the 1000 and 2000 thresholds, giving level 2, two points and 2000 as
        // the next goal.
        PlayerPrefs.SetInt("Experience", 1500);
        Do("click ViewManager GoToView 3", "wait 0.1");
        Assert.Equal(new[] { "2", "2", "1500/2000" }, new[] { Text("Level"), Text("SkillPoints"), Text("Experience") });

        Do("click SkillsManager ImproveSkill 0", "wait 0.1");
        Assert.Equal("1", Text("SkillPoints"));
        Assert.Equal(1, PlayerPrefs.GetInt("Skill_Energy"));
        // One pip is drawn for each level of the improved skill.
        Assert.Single(Object.FindObjectsOfType<Transform>(), t => t.name == "Pip");

        Do("click EnergyHelp Afficher");
        Assert.Equal(new[] { "Energy", "More energy at the start." }, new[] { Text("TooltipTitle"), Text("TooltipText") });
        Do("click EnergyHelp Close");
        Assert.Null(GameObject.Find("Tooltip"));

        Do("click GamesManager NewGame", "wait 0.1");
        // One level of energy raises the new sumo's maximum energy to 150.
        Assert.Equal(150, Player().Stats.EnergieMax);
    }

    [Fact]
    public void LevelsNeedTwiceTheExperienceOfTheLastOne()
    {
        int[] a_levels = new int[4];
        int[] a_next = new int[4];
        int[] a_experience = { 499, 500, 1999, 2000 };
        // Each amount sits just below or at a threshold: 499 stays at level 0, while 500 and 2000
        // each step up a level.
        for (int i = 0; i != a_experience.Length; i++)
        {
            PlayerPrefs.SetInt("Experience", a_experience[i]);
            a_levels[i] = SkillsManager.Instance.CurrentLevel();
            a_next[i] = SkillsManager.Instance.MaxExperience();
        }

        Assert.Equal(new[] { 0, 1, 2, 3 }, a_levels);
        Assert.Equal(new[] { 500, 1000, 2000, 4000 }, a_next);
    }

    [Fact]
    public void ASkillIsRefusedWithoutPointsOrAtItsMaximumAndResetFreesThePoints()
    {
        // 500 experience is level 1 with one point, so the second click is refused.
        PlayerPrefs.SetInt("Experience", 500);
        Do("click SkillsManager ImproveSkill 0", "click SkillsManager ImproveSkill 0");
        Assert.Equal(1, Energy().Level);

        // 63500 is above 32000 and below 64000, which is level 7 and so seven points.
        PlayerPrefs.SetInt("Experience", 500 * 127);
        for (int i = 0; i != 6; i++)
        {
            Do("click SkillsManager ImproveSkill 0");
        }
        // Six clicks would take energy from 1 to 7, but it stops at 5, using five points and
        // leaving two.
        Assert.Equal(5, Energy().Level);
        Assert.Equal(2, SkillsManager.Instance.SkillPointsAvailable());

        Do("click SkillsManager ResetSkills");
        Assert.Equal(0, Energy().Level);
        Assert.Equal(0, PlayerPrefs.GetInt("Skill_Energy"));
        Assert.Equal(7, SkillsManager.Instance.SkillPointsAvailable());
    }
}
