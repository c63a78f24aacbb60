namespace Message
{
	/// <summary>
	/// Implicit values count up from zero, so new keys belong just before MAX_NUM to keep existing
	/// indices stable.
	/// </summary>
	public enum Game_msg{	
		GAME_TITLE,
		SNS_HASH_TAG,
		ANDROID_URL,
		APPSTORE_URL,
		COMMON_SNS_MSG,
		RESULT_SNS_00_MSG,
		RESULT_SNS_01_MSG,
		RESULT_SNS_02_MSG,
		// 単位
		UNIT,
		STAGE_CLEAR,
		STAGE_FAILED,
		//〜以上
		TARGET,
		SCORE,
		//ヒント
		HINT,
		// 秒
		SEC,
		// 名前
		NAME,

		/// <summary>
		/// Several names here also appear in Common_msg; the two enums are separate tables, so
		/// equal names need not have equal values.
		/// </summary>
		GAME_START,
		RECOMMENDED_APP,

		//スピードロード
		SPEED_ROAD,
		//トリックロード
		TRICK_ROAD,
		//バトルロード
		BATTLE_ROAD,

		//トリック
		TRICK,
		//ポイント
		POINT,

		//タイムアップ
		TIME_UP,
		// リタイア
		RETIRE,
		//TITLE
		TITLE,
		//難易度
		DIFFICULTY,
		//リトライ
		RETRY,
		// トリック: 若者
		TRICK_1,
		// トリック: 授業中の高校生
		TRICK_2,
		// トリック: 逃亡者
		TRICK_3,
		// トリック: 暗殺者
		TRICK_4,
		// トリック: 人間ドミノ
		TRICK_5,
		// トリック: 嫌われ者
		TRICK_6,
		// トリック: お邪魔虫
		TRICK_7,
		// トリック: クロスの海
		TRICK_8,
		//５本先取
		GAME_OVER,
		//ステージクリア
		STAGE_CLEAR2,
		//完了時間
		COMPLETION_TIME,
		//トリックポイント
		TRICK_POINT,
		//コイン
		COINS,
		//ステージセレクトへ
		STAGE_SELECT,
		//シェアをして次のステージを解放する
		SHARE,
		//獲得コイン前のテキスト
		UNLOCK_1,
		UNLOCK_2,
		//目標：
		TARGET_SCORE,
		//クリア条件
		CLEAR_CONDITION,
		//ランキング
		RANKING,
		//週間トップランカー
		WEEKLY,
		//トップランカー
		TOP_RANKER,
		//ベストスコア
		BEST_SCORE,
		//ランキング圏外
		RANKING_OUT_OF_RANK,
		//ランキング新規入力
		RANKING_NAME_ALERT,
		//ヘルプ				
		HELP_HEADER,
		//ヘルプ1
		HELP_1,
		//ヘルプ2
		HELP_2,
		//ヘルプ3
		HELP_3,
		//ヘルプ4
		HELP_4,
		//ヘルプ5
		HELP_5,
		//ヘルプ6
		HELP_6,
		//ヘルプ7
		HELP_7,
		//ヘルプ8
		HELP_8,
		//ヘルプ9
		HELP_9,

		//ヘルプ10
		HELP_10,
		//ヘルプ11
		HELP_11,
		//アチーブメント1
		ACHIEVEMENT_1,
		//アチーブメント2
		ACHIEVEMENT_2,
		//アチーブメント3
		ACHIEVEMENT_3,
		//アチーブメント4
		ACHIEVEMENT_4,
		//アチーブメント5
		ACHIEVEMENT_5,
		//アチーブメント6
		ACHIEVEMENT_6,
		//アチーブメント7
		ACHIEVEMENT_7,
		//アチーブメント8
		ACHIEVEMENT_8,
		//アチーブメント9
		ACHIEVEMENT_9,
		//アチーブメント10
		ACHIEVEMENT_10,
		//アチーブメント11
		ACHIEVEMENT_11,
		//アチーブメント12
		ACHIEVEMENT_12,
		//アチーブメント13
		ACHIEVEMENT_13,
		//アチーブメント14
		ACHIEVEMENT_14,
		//アチーブメント15
		ACHIEVEMENT_15,
		//通信エラー
		RANKING_NETWORK_ERROR_TITLE,
		//通信エラー
		RANKING_NETWORK_ERROR_MESSAGE,
		//OK
		OK,
		//CANCEL
		CANCEL,
		//アプリに戻る
		WEBVIEW_BACK,
		//アチーブメント
		ACHIEVEMENT_TITLE,
		//アチーブメント
		ACHIEVEMENT_MESSAGE,
		//アチーブメント(iOS)
		ACHIEVEMENT_MESSAGE_IOS,
		//ゲームを終了する
		QUIT_GAME,
		//ゲームを終了してもよろしいですか
		CONFIRM_QUIT_GAME,
		//レビュー
		REVIEW_TITLE,
		//レビュー
		REVIEW_BUTTON,
		//レビュー
		REVIEW_MESSAGE,
		//通信中
		CONNECTING,
		//キャラクター解放
		UNLOCK_CHARACTER,
		//フレンジーモード
		CHECK_FRENZY_MODE,
		
		/// <summary>
		/// MAX_NUM equals the count of keys before it and works as a table size, not as a message.
		/// </summary>
		MAX_NUM
	};
}
