using UnityEngine;

/// <summary>
/// The online twin of LocalData: TheLostServer hands it the server's answers and it fills the
/// GameFlow fields that the lobby and the game read.
/// </summary>
public class ServerData : MonoBehaviour {


	static ServerData instance;

	/// <summary>
	/// Lazily creates a persistent object the first time it is accessed and keeps it across scene
	/// loads.
	/// </summary>
	public static ServerData Instance
	{
		get {
			if(instance == null) {
				GameObject tempObj = new GameObject("ServerData");
				instance = tempObj.AddComponent<ServerData>();
				DontDestroyOnLoad(tempObj);
			}
			return instance;
		}
	}

	// Login: the whole player.
	public void SetLoginData(UserData data)
	{
		GameFlow.Flow.UID = data.UID;

		// EpisodeMaxCount entries, appended as LocalData does; logout and dropout clear the list.
		for ( int i = 0; i < GameFlow.Flow.EpisodeMaxCount; i++){
			GameFlow.Flow.EpisodeType.Add( 0 );
		}

		SetData(data);
	}

	// Tutorial done: the number of tutorials finished.
	public void SetTutorialData(byte tutorial)
	{
		GameFlow.Flow.SetTutorial(tutorial);
	}

	// Episode cleared: the whole player.
	public void SetData(UserData data)
	{
		GameFlow.Flow.SetPoint(data.gamepoint);
		GameFlow.Flow.SetEpisodeOpen(data.episodeopen);
		GameFlow.Flow.SetEpisodeClear(data.episodeclear);
		GameFlow.Flow.SetEpisodeProgress(data.episodeprogress);
		GameFlow.Flow.EpisodeResult = data.episoderesult;
		GameFlow.Flow.SetTutorial(data.tutorial);
		// After the clear count, which the first-clear flag is read against.
		GameFlow.Flow.SetFirstEpisodeClear(data.firstepisodeclear);
		GameFlow.Flow.GameComment = data.gameComment;

		SetEpisodeType();
	}

	// Episode failed: the result only.
	public void SetEpisodeResultData(byte result)
	{
		GameFlow.Flow.EpisodeResult = result;
	}

	// Episode opened with points.
	public void SetEpisodeOpen(byte open, byte result, int point)
	{
		GameFlow.Flow.SetEpisodeOpen(open);
		GameFlow.Flow.EpisodeResult = result;
		GameFlow.Flow.SetPoint(point);

		SetEpisodeType();
	}

	// First visit to the shop: the bonus is given.
	public void SetFirstShopOpen(byte first, int point)
	{
		GameFlow.Flow.SetFirstEpisodeClear(first);
		GameFlow.Flow.SetPoint(point);
	}

	// Episode chosen to play.
	public void SetEpisodeSelect(byte progress, byte result, int point)
	{
		GameFlow.Flow.SetEpisodeProgress(progress);
		GameFlow.Flow.EpisodeResult = result;
		GameFlow.Flow.SetPoint(point);
	}

	public void SetGamePoint(int point)
	{
		GameFlow.Flow.SetPoint(point);
	}

	/// <summary>
	/// The rule of LocalData.SetLocalData: with every open episode cleared they are all 4 and the
	/// next one is 2 (0 at the open cap); otherwise the newest open one shows EpisodeResult and the
	/// earlier ones 4.
	/// </summary>
	void SetEpisodeType()
	{
		if ( GameFlow.Flow.OpenEpisodeCount == GameFlow.Flow.ClearEpisodeCount ) {
			for (int i = 0; i < GameFlow.Flow.OpenEpisodeCount; i++) {
				GameFlow.Flow.EpisodeType[i] = 4;
			}
			if ( GameFlow.Flow.OpenEpisodeCount != GameFlow.Flow.EpisodeMaxCount ) {
				GameFlow.Flow.EpisodeType[ GameFlow.Flow.OpenEpisodeCount ] = 2;
			}
			if ( GameFlow.Flow.OpenEpisodeCount == GameFlow.Flow.EpisodeOpenMax ) {
				GameFlow.Flow.EpisodeType[ GameFlow.Flow.OpenEpisodeCount ] = 0;
			}
		}else if( GameFlow.Flow.OpenEpisodeCount > GameFlow.Flow.ClearEpisodeCount) {
			for (int i = 0; i < GameFlow.Flow.OpenEpisodeCount; i++) {
				if ( i == GameFlow.Flow.OpenEpisodeCount - 1 ) {
					GameFlow.Flow.EpisodeType[i] = GameFlow.Flow.EpisodeResult;
				}else{
					GameFlow.Flow.EpisodeType[i] = 4;
				}
			}
		}
	}
}
