namespace Message
{
	/// <summary>
	/// Members take implicit values from zero in declaration order, so inserting or reordering
	/// shifts every later key and misaligns any text table indexed by position.
	/// </summary>
	public enum Common_msg{	
		// ゲーム開始
		GAMESTART,
		// ステージクリア
		STAGECLEAR,
		//オススメアプリ見に行くダイアログのテキスト
		RECOMMENDAPP,
		//遊び方
		HOWTO_TITLE,
		//メニューボタン
		MENU,
		//リトライ
		RETRY,
		//ステージセレクト
		STAGESELECT,
		//タイトルへ戻る
		TO_TITLE,
		// ランキング
		RANKING_RANK,
		/// <summary>
		/// The ranking keys stay together, and the screens that read them rely on this order.
		/// </summary>
		RANKING_TOPRANK,
		RANKING_WEEKLY,

		// ランキング（名前エラー）
		RANKING_USER_NAME_ERROR_TITLE,
		RANKING_USER_NAME_ERROR_MESSAGE,
		RANKING_USER_NAME_ERROR_BUTTONCAPTION,

		// ランキング（通信エラー）
		RANKING_NETWORK_ERROR_TITLE,
		RANKING_NETWORK_ERROR_MESSAGE,
		//ランキング 画面タイトル 全世界ランキング
		RANKING,
		//ランキング 画面タイトル ベストスコア
		BEST_SCORE,
		//ランキング順位
		RANK,
		//ランキング名前
		NAME,

		/// <summary>
		/// BUTTON_OK and BUTTON_CANCEL are shared captions for dialogs throughout the game.
		/// </summary>
		BUTTON_OK,
		BUTTON_CANCEL,
		//スコアを登録して世界ランキングに参加しよう！
		REGISTER_RANKING_CAPTION,
		//アンサーネームを入力してください！
		REGISTER_RANKING_INPUT_NAME,
		//あなたの記録がシステムに送信されます
		REGISTER_RANKING_DESCRIPTION_1,
		//※記録とニックネームの表示はWebサイトで行われます
		REGISTER_RANKING_DESCRIPTION_2,
		//アンサーネームをもう一度ご確認ください？
		ALERT_RANKING_NAME,
		//アンサーネームを入力してください横！
		REGISTER_RANKING_INPUT_NAME_LANDSCAPE,
		//あなたの記録がシステムに送信されます横！
		REGISTER_RANKING_DESCRIPTION_1_LANDSCAPE,
		//アンサーネームをもう一度ご確認ください横！
		ALERT_RANKING_NAME_LANDSCAPE,
		//圏外
		RANKING_OUT_OF_RANK,
		//前のページに戻る
		WEBVIEW_BACK,
		//、最高ランクを更新しよう
		SNS_BUTTON,
		//プライバシーポリシー
		PRIVACY_POLICY,
		//アチーブメント
		ACHIEVEMENT_TITLE,
		//アチーブメント
		ACHIEVEMENT_BUTTONCAPTION,
		//アチーブメント
		ACHIEVEMENT_MESSAGE,
		//アチーブメント(iOS)
		ACHIEVEMENT_MESSAGE_IOS,

		//BE改良
		//スコア(ランキング登録)
		SCORE,
		// 改行
		LINE_FEED,

		//追加は↓に行ってください

		MAX_NUM
	};
}
