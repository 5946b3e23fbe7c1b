//
// ReqData.cs
//   レスポンスのJSONデータ
//
using System;

/// <summary>
/// ReqData ( Result )
/// </summary>
[Serializable]
public class ReqData {
	/// <summary>
	/// 結果 ( 0 = サーバ通信成功、 1以上はサーバから返却されるエラーコード。負の数はテストコードで返すことにする）
	/// </summary>
	public int code;
	/// <summary>
	/// 結果メッセージ
	/// </summary>
	public string message;
}


/// <summary>
/// ReqData ( Result )
/// </summary>
[Serializable]
public class ReqData<T> {
	/// <summary>
	/// 結果 ( 0 = サーバ通信成功、 1以上はサーバから返却されるエラーコード。負の数はテストコードで返すことにする）
	/// </summary>
	public int code;
	/// <summary>
	/// 結果メッセージ
	/// </summary>
	public string message;
	/// <summary>
	/// 結果のサーバからのデータ
	/// </summary>
	public T resultData;
}
