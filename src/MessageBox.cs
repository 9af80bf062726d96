/*
 * Queues timed text messages and shows them one at a time on a singleton panel. AddMessage appends
 * the text with its display length. Each frame, Update shows the head of the queue and counts
 * m_timer down from that length. Once the timer drops below zero it removes the head, so the next
 * frame starts the following message. The panel's alpha is m_alphaWhenEnabled while any message
 * waits and zero otherwise.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// MessageBox reads the length only when a message reaches the head and never writes it back.
/// </summary>
public struct MessageInfo
{
    private float timeRemaining;
    private string message;

    public MessageInfo( string p_message, float p_timeRemaining)
    {
        message = p_message;
        timeRemaining = p_timeRemaining;
    }

    public void SetTimeRemaining(float p_newTime)
    {
        TimeRemaining = p_newTime;
    }

    public float TimeRemaining
    {
        get
        {
            return timeRemaining;
        }

        set
        {
            timeRemaining = value;
        }
    }

    public string Message
    {
        get
        {
            return message;
        }

        set
        {
            message = value;
        }
    }
}

public class MessageBox : MonoBehaviour
{
    /// <summary>
    /// Set by the first instance to wake; later instances leave it unchanged.
    /// </summary>
    protected static MessageBox m_instance;

    [SerializeField]
    private Image m_boite;
    [SerializeField]
    private Text m_texte;

    /// <summary>
    /// Seconds left for the head message; zero or below means the head has not been started yet.
    /// </summary>
    private float m_timer;
    [SerializeField]
    private float m_alphaWhenEnabled = 0.25f;
    [SerializeField]
    private float m_defaultLength = 2.0f;

    private List<MessageInfo> m_msg = new List<MessageInfo>();

    public static MessageBox Instance
    {
        get
        {
            return m_instance;
        }
    }

    void Awake()
    {
        if ( m_instance == null )
        {
            m_instance = this;
        }
    }

    public void ClearMessages()
    {
        m_msg.Clear();
        // The shown message's leftover time goes with it, so the next message gets its own length.
        m_timer = 0.0f;
    }

    public void AddMessage( string p_msg )
    {
        AddMessage( p_msg, m_defaultLength );
    }

    public void AddMessage( string p_msg, float p_length )
    {
        m_msg.Add( new MessageInfo(p_msg, p_length) );
    }

    void Update()
    {
        if ( m_msg.Count == 0 )
        {
            // Only the alpha changes, so the panel keeps its colour between messages.
            m_boite.color = new Color(m_boite.color.r, m_boite.color.g, m_boite.color.b, 0.0f);
            m_texte.text = string.Empty;
        }
        else
        {
            m_boite.color = new Color(m_boite.color.r, m_boite.color.g, m_boite.color.b, m_alphaWhenEnabled);

            // Starts the head message. After AddMessage("1", 0.5f), the timer becomes 0.5, and
            // about half a second of frames later it goes negative and the message is dropped.
            if ( m_timer <= 0.0f )
            {
                m_texte.text = m_msg[0].Message;
                m_timer = m_msg[ 0 ].TimeRemaining;
            }
            else
            {
                m_texte.text = m_msg[ 0 ].Message;
                m_timer -= Time.deltaTime;
                if ( m_timer < 0.0f )
                {
                    // The timer stays negative, so the next frame takes the branch above and loads
                    // the new head.
                    m_msg.RemoveAt( 0 );
                }
            }
        }
    }
}
