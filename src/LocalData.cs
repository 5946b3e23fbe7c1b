/*
 * Keeps episode progress and tutorial completion in PlayerPrefs and copies it into the shared
 * GameFlow.Flow state. SetLocalData must run first. It seeds default keys on first launch, loads
 * the stored counts, fills GameFlow.Flow.EpisodeType and derives each entry's display code from
 * the open and clear counts. EpisodeSelect and Tutorial record single values. EpisodePointOut
 * updates the counts after a win, re-derives the same codes over the already filled list and shows
 * a win or loss canvas. Each method ends by reading the keys it touched back into the public
 * fields.
 */
using UnityEngine;


public class LocalData : MonoBehaviour {


	/// <summary>
	/// Backing field for Instance, assigned only by the lazy getter.
	/// </summary>
	static LocalData instance;
	/// <summary>
	/// These public fields mirror the PlayerPrefs keys of the same name; this class refreshes them
	/// after writes but never reads them itself.
	/// </summary>
	public int			OpenEpisodeCount;							//OPENエピソード数
	public int			ClearEpisodeCount;							//CLEARエピソード数
	public	int			NowPlayEpisode;								//現在プレイ中・NEXTエピソード数
	public	int			EpisodeResult;								//最新エピソード結果
	public	int			EpisodeOpenMax;								//エピソードオープン数最大
	public	int			Tutorial_0;									//チュートリアル0
	public	int			Tutorial_1;									//チュートリアル1
	public	int			Tutorial_2;									//チュートリアル2


	/// <summary>
	/// On first access, creates a persistent GameObject named LocalData carrying this component;
	/// DontDestroyOnLoad keeps it, and the cached reference, valid across scene loads.
	/// </summary>
	public static LocalData Instance
	{
		get {
			if(instance == null) {
				GameObject tempObj = new GameObject("LocalData");
				instance = tempObj.AddComponent<LocalData>();
				DontDestroyOnLoad(tempObj);
			}		
			return instance;
		}
	}

	/// <summary>
	/// Must run before EpisodePointOut, which indexes GameFlow.Flow.EpisodeType without adding
	/// entries and uses the GameFlow.Flow.EpisodeOpenMax loaded here.
	/// </summary>
	public void	SetLocalData(){


		// Written on every call, before the first-run check, so a stored value is replaced with 1
		// each time.
		PlayerPrefs.SetInt("EpisodeOpenMax", 1);							//エピソードオープン数最大	（現状１で固定）

		// First run is detected by the LocalDataSet key alone; once it exists the defaults are not
		// written again.
		if ( !PlayerPrefs.HasKey("LocalDataSet") ){

			PlayerPrefs.SetInt("OpenEpisodeCount", 1);						//OPENエピソード数　（仮データ・初回は１）
			PlayerPrefs.SetInt("ClearEpisodeCount", 0);						//CLEARエピソード数２（仮データ・初回は０）
			PlayerPrefs.SetInt("NowPlayEpisode", 0);							//現在プレイ中・NEXTエピソード３（仮データ・初回は０）
			PlayerPrefs.SetInt("EpisodeResult", 2);	//エピソード結果
			PlayerPrefs.SetInt("Tutorial_0", 0);
			PlayerPrefs.SetInt("Tutorial_1", 0);
			PlayerPrefs.SetInt("Tutorial_2", 0);

			// Only the key's presence matters; its value is never read.
			PlayerPrefs.SetString("LocalDataSet", "Setting");

			GameFlow.Flow.OpenEpisodeCount			= PlayerPrefs.GetInt("OpenEpisodeCount");												//OPENエピソード数　
			GameFlow.Flow.ClearEpisodeCount			= PlayerPrefs.GetInt("ClearEpisodeCount");												//CLEARエピソード数
			GameFlow.Flow.NowPlayEpisode				= PlayerPrefs.GetInt("NowPlayEpisode");													//NEXTエピソード（現在プレイ中
			GameFlow.Flow.EpisodeResult				= PlayerPrefs.GetInt("EpisodeResult");
			// Only the first-run branch clears the tutorial flags; otherwise they keep their
			// current values and the checks below can only set them to true.
			GameFlow.Flow.Tutorial[0]					= false;
			GameFlow.Flow.Tutorial[1]					= false;
			GameFlow.Flow.Tutorial[2]					= false;
			GameFlow.Flow.EpisodeOpenMax				= PlayerPrefs.GetInt("EpisodeOpenMax");
		}else{
			GameFlow.Flow.OpenEpisodeCount			= PlayerPrefs.GetInt("OpenEpisodeCount");												//OPENエピソード数　
			GameFlow.Flow.ClearEpisodeCount			= PlayerPrefs.GetInt("ClearEpisodeCount");												//CLEARエピソード数
			GameFlow.Flow.NowPlayEpisode				= PlayerPrefs.GetInt("NowPlayEpisode");													//NEXTエピソード（現在プレイ中
			GameFlow.Flow.EpisodeResult				= PlayerPrefs.GetInt("EpisodeResult");
			GameFlow.Flow.EpisodeOpenMax				= PlayerPrefs.GetInt("EpisodeOpenMax");
		}

		// Appends EpisodeMaxCount zeros to whatever the list already holds; the index writes below
		// and in EpisodePointOut need these entries.
		for ( int i = 0; i < GameFlow.Flow.EpisodeMaxCount; i++){														//エピソード結果を0に初期化
			GameFlow.Flow.EpisodeType.Add( 0 );

		}
						

					 // When every open episode is cleared, each gets 4, the entry just past them
					 // gets 2 unless the open count equals EpisodeMaxCount, then 0 if it equals
					 // EpisodeOpenMax. Example: open 1, clear 1, EpisodeOpenMax 1, EpisodeMaxCount
					 // 3 gives [0] = 4, and [1] = 2 then 0.
					 if ( GameFlow.Flow.OpenEpisodeCount == GameFlow.Flow.ClearEpisodeCount ) {								//クリアしているエピソード数　＝　オープン数なら？
						for (int i = 0; i < GameFlow.Flow.OpenEpisodeCount; i++) {
							GameFlow.Flow.EpisodeType[i] = 4;	//エピソードを逮捕にする

						}
						 if ( GameFlow.Flow.OpenEpisodeCount != GameFlow.Flow.EpisodeMaxCount ) {							//エピソード上限に達していないならば
						 		GameFlow.Flow.EpisodeType[ GameFlow.Flow.OpenEpisodeCount ] = 2;		//挑戦中のエピソードに表示する
						}
						 if ( GameFlow.Flow.OpenEpisodeCount == GameFlow.Flow.EpisodeOpenMax ) {							//エピソードオープン数最大に達したならば
							 GameFlow.Flow.EpisodeType[ GameFlow.Flow.OpenEpisodeCount ] = 0;
						}

					 }else if( GameFlow.Flow.OpenEpisodeCount > GameFlow.Flow.ClearEpisodeCount) {									//プレイ中のエピソードがあるならば
						// Earlier open episodes get 4 and the newest, index OpenEpisodeCount - 1,
						// takes the stored EpisodeResult. First-run values open 1, clear 0, result
						// 2 give [0] = 2. If clear exceeds open, neither branch runs and entries
						// stay 0.
						for (int i = 0; i < GameFlow.Flow.OpenEpisodeCount; i++) {													//オープンしているエピソードを
							 if ( i == GameFlow.Flow.OpenEpisodeCount - 1 ) {														//一番大きいエピソード（最近オープンにしたエピソード）は
								GameFlow.Flow.EpisodeType[i] =GameFlow.Flow.EpisodeResult;	//前のエピソードの戦果に応じて表示（結果のみ）
							}else{
								GameFlow.Flow.EpisodeType[i] =4;	//それ以外のエピソードは逮捕にする（トロフィーで戦果は関係ない）
							}
						}
					 }
				
		// Only a stored 1 marks a tutorial as done.
		if ( PlayerPrefs.GetInt("Tutorial_0") == 1 ) {
			GameFlow.Flow.Tutorial[0] = true;
		}
		if ( PlayerPrefs.GetInt("Tutorial_1") == 1 ) {
			GameFlow.Flow.Tutorial[1] = true;
		}
		if ( PlayerPrefs.GetInt("Tutorial_2") == 1 ) {
			GameFlow.Flow.Tutorial[2] = true;
		}




		OpenEpisodeCount	= PlayerPrefs.GetInt("OpenEpisodeCount");																		//OPENエピソード数　
		ClearEpisodeCount	= PlayerPrefs.GetInt("ClearEpisodeCount");																		//CLEARエピソード数
		NowPlayEpisode 	= PlayerPrefs.GetInt("NowPlayEpisode");																			//NEXTエピソード（現在プレイ中
		EpisodeResult		= PlayerPrefs.GetInt("EpisodeResult");
		EpisodeOpenMax		= PlayerPrefs.GetInt("EpisodeOpenMax");

		Tutorial_0			= PlayerPrefs.GetInt("Tutorial_0");
		Tutorial_1			= PlayerPrefs.GetInt("Tutorial_1");
		Tutorial_2			= PlayerPrefs.GetInt("Tutorial_2");

	}
	//エピソード通過メソッド
	public void EpisodeSelect() {

		// The selected index is saved first and read back, so GameFlow.Flow and the mirror field
		// get the stored value.
		PlayerPrefs.SetInt("NowPlayEpisode", GameFlow.Flow.nSelect);
						GameFlow.Flow.NowPlayEpisode	= PlayerPrefs.GetInt("NowPlayEpisode");												//NEXTエピソード（現在プレイ中
						NowPlayEpisode 	= PlayerPrefs.GetInt("NowPlayEpisode");																			//NEXTエピソード（現在プレイ中

	}//メソッド終了


	/// <summary>
	/// Only a win changes saved progress; a loss only shows the fail canvas.
	/// </summary>
	public void EpisodePointOut( bool result ) {
		//勝ち
		if (result ) {
			//オープン数限界未満なら開始予定で記録をセーブ
			if( GameFlow.Flow.nSelect+1 < GameFlow.Flow.EpisodeOpenMax ) {										//最大エピソードオープン数未満ならば

				// Below the open limit, clearing episode nSelect opens the next one. Example:
				// nSelect 0, EpisodeOpenMax 3 saves open 2, clear 1, next 1, result 2.
				PlayerPrefs.SetInt("OpenEpisodeCount", GameFlow.Flow.nSelect + 2);								//OPENエピソード数　（保存データ）
				PlayerPrefs.SetInt("ClearEpisodeCount", GameFlow.Flow.nSelect + 1);								//CLEARエピソード数（保存データ）
				PlayerPrefs.SetInt("NowPlayEpisode",  GameFlow.Flow.nSelect + 1);								//現在プレイ中・NEXTエピソード（保存データ）
				PlayerPrefs.SetInt("EpisodeResult", 2);				//オープン数増やすのでエピソード結果は２（開始可能）
			//オープン数限界ならば
			}else if( GameFlow.Flow.nSelect+1 == GameFlow.Flow.EpisodeOpenMax ) {								//現在１限とする（変数で管理）

				// At the limit, open and clear both become EpisodeOpenMax, NowPlayEpisode stays on
				// nSelect and result 1 is saved. With EpisodeOpenMax at 1, a win on nSelect 0
				// lands here. If nSelect + 1 exceeds the limit, nothing is written and the reads
				// below return the old values.
				PlayerPrefs.SetInt("OpenEpisodeCount", GameFlow.Flow.EpisodeOpenMax);							//最大オープン数にする（保存データ）
				PlayerPrefs.SetInt("ClearEpisodeCount", GameFlow.Flow.EpisodeOpenMax);							//最大オープン数にする（保存データ）
				PlayerPrefs.SetInt("NowPlayEpisode",  GameFlow.Flow.nSelect );									//エピソード全クリア　（保存データ）
				PlayerPrefs.SetInt("EpisodeResult", 1);						//全クリアなので戦果は１（始末できた）
			}

			// EpisodeOpenMax is not reread; the comparisons below use the value SetLocalData
			// loaded.
			GameFlow.Flow.OpenEpisodeCount			= PlayerPrefs.GetInt("OpenEpisodeCount");												//OPENエピソード数　
			GameFlow.Flow.ClearEpisodeCount			= PlayerPrefs.GetInt("ClearEpisodeCount");												//CLEARエピソード数
			GameFlow.Flow.NowPlayEpisode				= PlayerPrefs.GetInt("NowPlayEpisode");													//NEXTエピソード（現在プレイ中
			GameFlow.Flow.EpisodeResult				= PlayerPrefs.GetInt("EpisodeResult");






					 // Same derivation as in SetLocalData on the new counts; after an all-clear
					 // win, open equals clear equals EpisodeOpenMax, so the entry at index
					 // OpenEpisodeCount ends as 0.
					 if ( GameFlow.Flow.OpenEpisodeCount == GameFlow.Flow.ClearEpisodeCount ) {								//クリアしているエピソード数　＝　オープン数なら？
						for (int i = 0; i < GameFlow.Flow.OpenEpisodeCount; i++) {
							GameFlow.Flow.EpisodeType[i] = 4;	//エピソードを逮捕にする

						}
						 if ( GameFlow.Flow.OpenEpisodeCount != GameFlow.Flow.EpisodeMaxCount ) {							//エピソード上限に達していないならば
						 		GameFlow.Flow.EpisodeType[ GameFlow.Flow.OpenEpisodeCount ] = 2;		//挑戦中のエピソードに表示する
						}
						 if ( GameFlow.Flow.OpenEpisodeCount == GameFlow.Flow.EpisodeOpenMax ) {							//エピソードオープン数最大に達したならば
							 GameFlow.Flow.EpisodeType[ GameFlow.Flow.OpenEpisodeCount ] = 0;
						}

					 }else if( GameFlow.Flow.OpenEpisodeCount > GameFlow.Flow.ClearEpisodeCount) {									//プレイ中のエピソードがあるならば
						for (int i = 0; i < GameFlow.Flow.OpenEpisodeCount; i++) {													//オープンしているエピソードを

                            if (i == GameFlow.Flow.OpenEpisodeCount - 1) {														//一番大きいエピソード（最近オープンにしたエピソード）は

								GameFlow.Flow.EpisodeType[i] =GameFlow.Flow.EpisodeResult;	//前のエピソードの戦果に応じて表示（結果のみ）
							}else{
								GameFlow.Flow.EpisodeType[i] =4;	//それ以外のエピソードは逮捕にする（トロフィーで戦果は関係ない）
							}
						}
					 }


			// The canvas is looked up once and cached in GameFlow.Flow; later wins reuse it.
			if ( GameFlow.Flow.canvas_ArrestCongratulation == null )
			{
				// Needs an active object named Canvas with a CanvasBase component; GameObject.Find
				// returns null otherwise and this line throws.
				GameObject clone = GameObject.Find("Canvas").GetComponent<CanvasBase>().canvas_ArrestCongratulation.gameObject;
				clone.transform.localScale = new Vector3(2.5f, 2.5f, 1);
				clone.name = clone.name.Replace("(Clone)", string.Empty);
				GameFlow.Flow.canvas_ArrestCongratulation = clone.GetComponent<Canvas_ArrestCongratulation>();
			}
			
			// On every win the canvas is moved to PrefabTransform and turned to yaw AimAngleY
			// before being shown.
			GameFlow.Flow.canvas_ArrestCongratulation.transform.position = GameFlow.Flow.PrefabTransform.position;
			GameFlow.Flow.canvas_ArrestCongratulation.transform.localEulerAngles = new Vector3( 0, GameFlow.Flow.AimAngleY, 0 );
			GameFlow.Flow.canvas_ArrestCongratulation.SetArrestCongratulation();
		
		//負け
		}else{

			// Same lookup, cache, scale and placement steps, using the fail canvas.
			if ( GameFlow.Flow.canvas_ArrestFail == null )
			{
				GameObject clone = GameObject.Find("Canvas").GetComponent<CanvasBase>().canvas_ArrestFail.gameObject;
				clone.transform.localScale = new Vector3(2.5f, 2.5f, 1);
				clone.name = clone.name.Replace("(Clone)", string.Empty);
				GameFlow.Flow.canvas_ArrestFail = clone.GetComponent<Canvas_ArrestFail>();
			}


			
			GameFlow.Flow.canvas_ArrestFail.transform.position = GameFlow.Flow.PrefabTransform.position;
			GameFlow.Flow.canvas_ArrestFail.transform.localEulerAngles = new Vector3( 0, GameFlow.Flow.AimAngleY, 0 );

			// Sibling index 4 sets where the fail canvas sits among its parent's children, which
			// affects its draw order.
			GameFlow.Flow.canvas_ArrestFail.GetComponent<RectTransform>().SetSiblingIndex(4);
			GameFlow.Flow.canvas_ArrestFail.ArrestFail();
		}

		// EpisodeOpenMax is left out because this method never writes it.
		OpenEpisodeCount	= PlayerPrefs.GetInt("OpenEpisodeCount");																		//OPENエピソード数　
		ClearEpisodeCount	= PlayerPrefs.GetInt("ClearEpisodeCount");																		//CLEARエピソード数
		NowPlayEpisode 	= PlayerPrefs.GetInt("NowPlayEpisode");																			//NEXTエピソード（現在プレイ中
		EpisodeResult		= PlayerPrefs.GetInt("EpisodeResult");

	}//メソッド終了

	/// <summary>
	/// Accepts 0 to 2; any other num writes nothing but still refreshes the mirror fields.
	/// </summary>
	public void Tutorial( int num ) {

			switch ( num ) {

				case 0:
					PlayerPrefs.SetInt("Tutorial_0", 1);
					GameFlow.Flow.Tutorial[num] = true;
				break;

				case 1:
					PlayerPrefs.SetInt("Tutorial_1", 1);
					GameFlow.Flow.Tutorial[num] = true;
				break;


				case 2:
					PlayerPrefs.SetInt("Tutorial_2", 1);
					GameFlow.Flow.Tutorial[num] = true;
				break;


			}

					// All three are reread although at most one changed.
					Tutorial_0			= PlayerPrefs.GetInt("Tutorial_0");
					Tutorial_1			= PlayerPrefs.GetInt("Tutorial_1");
					Tutorial_2			= PlayerPrefs.GetInt("Tutorial_2");


	}




}//クラス終了
