/*
 * Wraps a social-platform leaderboard for one score slot given by Index, which must be set before
 * LoadScores. Loading runs asynchronously. On success the callback raises the locally recorded
 * submitted score if the fetched local-user score beats it, then saves that fetched score for the
 * slot.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class FISHILeaderboard{

	ILeaderboard m_Leaderboard;
    private int index;
    public FISHILeaderboard(ILeaderboard m_Leaderboard)
    {
        this.m_Leaderboard = m_Leaderboard;
    }

    public int Index
    {
        get { return this.index; }
        set { this.index = value; }
    }
    
    public void SetId(string Id)
    {
        m_Leaderboard.id = Id;
    }
    
	public void SetUserFilter (string[] User)
	{
		m_Leaderboard.SetUserFilter(User);
	}
	 
	public void LoadScores()
	{
		m_Leaderboard.LoadScores(OnHiScoresLoaded);
	}
    
	void OnHiScoresLoaded(bool success)
	{
		if(success){
			int newScore=(int)m_Leaderboard.localUserScore.value;
			if(newScore>(int)GameData.SubmitHighScore[index])
			{
				GameData.SubmitHighScore[index]=newScore;
			}

			GameData.saveHighSore(index,newScore,false);
		}
	}
}
