/*
 * Holds the game's single save record in a static field and moves it to and from storage through
 * SaveData, so other classes read and write CustomSaveData.save_field directly.
 */
using UnityEngine;

public static class CustomSaveData
{
	// データの最大値.
	public const int STAGE_MAX = 3;
	
	public const int MAGZINE_INVITE_MAX = 10;
	
	public const int RESULT_COUNT_MAX = 2;
	
	public const int DISTANCE_MAX = 9999999;
		
	public const int COIN_MAX = 9999;
	
	[System.Serializable]
	public class SaveField{
		public int resultCount;               	// ゲームの回数
		public int unlockIndex;               	// ステージの解放状況.
		public bool reviewFlag;  	            // レビューダイアログ.
		public bool tutorialFlag;               // チュートリアルの起動状況
		/// <summary>
		/// Per-stage arrays are indexed by a stage's rankingId, so valid indexes run from 0 to
		/// STAGE_MAX - 1, here 0 to 2.
		/// </summary>
		public int[] highScore = new int[STAGE_MAX];   // ハイスコア.
		public int totalHighScore;              // 累計最高記録
		public int[] localHighScore = new int[STAGE_MAX];  // ローカル保存用ハイスコア(オンラインランキング用).
		public int[] magazineInvite = new int[MAGZINE_INVITE_MAX];

		// 説明フラグ
		public bool tutorial1Flag;  // 駒説明
		public bool tutorial2Flag;	// 入れ替え説明

		public SaveField() {
			for (int i = 0; i < MAGZINE_INVITE_MAX; i++) {
				magazineInvite[i] = 0;
			}
		}
	}

	// フィールドをインスタンス化.
	public static SaveField save_field = new SaveField();

	// セーブ.
	public static bool Save() {
		SaveData.Save(save_field);
		return true;
	}
	
	// ロード.
	public static bool Load() {
		SaveField temp = SaveData.Load<SaveField> ();
		
		// A null load result leaves the current record in place, so a first launch keeps the
		// freshly constructed defaults.
		if (temp != null) {
			save_field = temp;
		}
		
		return true;
	}
	
}
