/*
 * Signs the local user in to the platform's social service and reports the current game's score to
 * its leaderboard. SendRecord runs on every enable and calls Login first. Login starts
 * authentication if the user is not signed in, then always builds a fresh leaderboard object and
 * loads its scores for DidLoadLeaderboard to log. A score is reported only when the user is
 * already authenticated; otherwise the sign-in callback calls SendRecord again, and that second
 * call skips authentication.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;

public class Leaderboard : MonoBehaviour
{
    [SerializeField]
    private Text m_textTest;

    [SerializeField]
    private Text debugger;

    private ILeaderboard m_Leaderboard;

    void Start()
    {
    }

    void OnEnable()
    {
        SendRecord();
    }

    public void Login()
    {
        if ( !Social.localUser.authenticated )
        {
            Social.localUser.Authenticate( ( bool success ) =>
            {
                if ( success )
                {
                    Debug.Log( "Logged as " + Social.localUser.userName );
                    Debug.Log( "ID is " + Social.localUser.id );
                    // The record waited for the sign-in, so it is sent now.
                    SendRecord();
                }
                else
                {
                    Debug.Log( "FAIL" );
                }
            } );
        }

        // Runs whether or not sign-in has finished, so m_Leaderboard is set before SendRecord
        // reads its id and title.
        m_Leaderboard = Social.CreateLeaderboard();
        m_Leaderboard.id = GamesManager.Game.LeaderboardID;
        m_Leaderboard.userScope = UserScope.Global;
        m_Leaderboard.timeScope = TimeScope.AllTime;
        Debug.Log( m_Leaderboard.title );
        m_Leaderboard.LoadScores( DidLoadLeaderboard );
    }

    public void SendRecord()
    {
        Login();

        // Writes user name, leaderboard id, user id, sign-in state and title to the debug text;
        // the report result is appended later.
        debugger.text = Social.localUser.userName + " > " + m_Leaderboard.id;
        debugger.text += " > " + Social.localUser.id;
        debugger.text += " > " + Social.localUser.state;
        debugger.text += " > " + m_Leaderboard.title;

        // Before the sign-in answers, Login's callback sends the record again.
        if ( Social.localUser.authenticated )
        {
            Social.ReportScore(GamesManager.Game.Score(), GamesManager.Game.LeaderboardID, success =>
            {
                debugger.text += ( success == true ) ? " Reported score successfully" : " Failed to report score";
            });
        }
    }

    /// <summary>
    /// Callback for LoadScores; logs the score count and each score without checking result.
    /// </summary>
    void DidLoadLeaderboard( bool result )
    {
        Debug.Log( "Logged3 as " + Social.localUser.userName );
        Debug.Log( "Received " + m_Leaderboard.scores.Length + " scores" );

        foreach ( IScore score in m_Leaderboard.scores )
        {
            Debug.Log( score );
        }
    }
}
