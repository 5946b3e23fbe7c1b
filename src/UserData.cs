//
// UserData.cs
//   ユーザーデータ
//
using System;

/// <summary>
/// ReqPlayerInfo ( ResultData of GetPlayerInfo )
/// </summary>
[Serializable]
public class UserData {
	/// <summary>
	/// 端末毎ID
	/// </summary>
	public string UID;

	/// <summary>
	/// OPENエピソード数　仮データ・初回は１
	/// </summary>
	public byte episodeopen;

	/// <summary>
	/// CLEARエピソード数２仮データ・初回は０
	/// </summary>
	public byte episodeclear;

	/// <summary>
	/// ＮＥＸＴエピソード３仮データ・初回は０
	/// </summary>
	public byte episodeprogress;

	/// <summary>
	/// 現在俺のNOW・エピソード４仮データ・初回０
	/// </summary>
	public	byte	episoderesult;

	/// <summary>
	/// ポイント_ゲーム内通貨オフのためとりおえず仮数字です
	/// </summary>
	public int gamepoint;

	/// <summary>
	/// チュートリアルログ
	/// </summary>
	public byte tutorial;

	/// <summary>
	/// 初エピソード
	/// </summary>
	public byte firstepisodeclear;

	/// <summary>
	/// 評価
	/// </summary>
	public byte gameComment;

	
}
