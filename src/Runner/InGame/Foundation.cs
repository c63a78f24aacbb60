using UnityEngine;
using Runner.UI;

namespace Runner.InGame
{
    /// <summary>
    /// The in-game services (ViewManager, GameEventManager, AudioSystem) live in the "Foundation"
    /// scene, which is loaded once, by whichever scene needs them first.
    /// </summary>
    public static class Foundation
    {
        public static void Acquire()
        {
            if (ViewManager.GetInstance() == null)
            {
                Application.LoadLevelAdditive("Foundation");
            }
        }
    }
}
