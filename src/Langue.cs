/*
 * One string per language index. The no-argument GetString uses the saved "Language" preference as
 * the index, which is 0 when unset.
 */
using UnityEngine;

[System.Serializable]
public class Langue
{
    [SerializeField]
    private string[] m_langues = new string[ 2 ];

    public string GetString()
    {
        return m_langues[ PlayerPrefs.GetInt( "Language" ) ];
    }

    public string GetString( int p_langue )
    {
        return m_langues[ p_langue ];
    }
}
