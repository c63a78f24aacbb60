/*
 * Singleton holding the selected stage, which StageRunner builds instead of its serialized
 * default.
 */
namespace Runner.InGame.BlockedStages
{
using UnityEngine;
using Runner.Models;

/// <summary>
/// TitleSceneからゲーム開始する時はステージ情報がないので，SceneDebugのStageRunnerで選んだステージの永続状態を保持するために使用。
/// </summary>
public class StageDebuggingContext : Singleton<StageDebuggingContext>
{
	public StageMaster stage;
}
}
