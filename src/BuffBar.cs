/*
 * Shows active buffs as icon children of this object: each added buff clones a template with its
 * sprite and a "+bonus" label, and buffs are removed by child index.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuffBar : MonoBehaviour {

    [SerializeField]
    private GameObject m_buff;

    public void AddBuffToBar(Sprite p_image, int p_bonus)
    {
        GameObject newBuff = Instantiate(m_buff, this.transform);
        newBuff.GetComponent<Image>().sprite = p_image;
        newBuff.GetComponentInChildren<Text>().text = "+" + p_bonus;
    }

    public void RemoveBuffFromBar(int i)
    {
        // An index at or past the child count is ignored.
        if(transform.childCount > i)
        {
            Destroy(transform.GetChild(i).gameObject);
        }
    }

    public void ClearBuffBar()
    {
        for(int i = transform.childCount - 1; i >= 0; i--)
        {
            RemoveBuffFromBar(i);
        }
    }
}
