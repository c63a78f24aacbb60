using Runner.InGame;
using UnityEngine;

namespace Runner.UI
{
/// <summary>
/// Subscribes to game events from Awake to OnDestroy; the handler does nothing so far.
/// </summary>
public class GameEventVisualizer : MonoBehaviour {
	[SerializeField]
	View m_goalView;

	[SerializeField]
	View m_balloonView;

	[SerializeField]
	View m_startView;

	ViewManager viewManager { get { return ViewManager.GetInstance(); } }

	// Use this for initialization
	void Awake () {
		GameEventManager.OnEvent += HandleEvent;
	}

	void OnDestroy () {
		GameEventManager.OnEvent -= HandleEvent;
	}

	void HandleEvent(GameEvent evt, object param) {
	}

	T Dup<T>(View viewPrefab) where T : View {
		return GameObject.Instantiate(viewPrefab) as T;	
	}
}
} // namespace
