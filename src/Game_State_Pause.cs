using UnityEngine;

// ゲーム一時停止
public class Game_State_Pause : State<GameController> {
    // コンストラクタ
	public Game_State_Pause() {}
	// 入った時の処理
	public override void OnEnter(){}
	// 抜ける時の処理
	public override void OnExit(){}
	// 更新.
	private void Update() {}
}
