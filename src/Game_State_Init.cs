using UnityEngine;

// ゲーム初期化
public class Game_State_Init : State<GameController> {
    // コンストラクタ
	public Game_State_Init() {}
	// 入った時の処理
	public override void OnEnter(){}
	// 抜ける時の処理
	public override void OnExit(){}
	// 更新.
	private void Update() {}
}
