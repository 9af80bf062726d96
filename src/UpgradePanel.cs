/*
 * Each frame, refreshes the level, available skill points, experience bar and each skill's level
 * display from SkillsManager and the saved "Experience" value.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UpgradePanel : MonoBehaviour
{
    [SerializeField] private Text m_textLevel;
    [SerializeField] private Text m_textSkillPoints;
    [SerializeField] private Slider m_sliderExperience;
    [SerializeField] private List<SliderByGO> m_skillShow;

    // Update is called once per frame
    void Update()
    {
        m_textLevel.text = ""+SkillsManager.Instance.CurrentLevel();
        m_textSkillPoints.text = ""+SkillsManager.Instance.SkillPointsAvailable();
        // At level 0, the bar spans the full MaxExperience. At any other level it spans half of
        // it, starting from the halfway mark: with a maximum of 1000 and 700 experience, the bar
        // shows 200 of 500.
        m_sliderExperience.maxValue = SkillsManager.Instance.CurrentLevel() == 0 ? SkillsManager.Instance.MaxExperience() : (SkillsManager.Instance.MaxExperience() / 2);
        m_sliderExperience.value = SkillsManager.Instance.CurrentLevel() == 0 ? PlayerPrefs.GetInt("Experience") : (PlayerPrefs.GetInt("Experience") - SkillsManager.Instance.MaxExperience() / 2);
        for(int i = 0; i != m_skillShow.Count; ++i)
        {
            // Slot i shows the skill whose enum value is i, so the list must follow the order of
            // Skills.
            m_skillShow[i].ShowLevel( SkillsManager.Instance.GetSkill((Skills)i).Level);
        }
    }
}
