using UnityEngine;

// ゲーム開始なし
public class Game_State_Wait : State<GameController> {
    // コンストラクタ
	public Game_State_Wait() {}
	// 入った時の処理
	public override void OnEnter(){}
	// 抜ける時の処理
	public override void OnExit(){}
	// 更新.
	private void Update() {}
}
