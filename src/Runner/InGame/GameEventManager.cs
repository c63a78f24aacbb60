/*
 * Routes all game events through one singleton: the static OnEvent adds and removes handlers on
 * the instance's private event, and the static Emit forwards to it.
 */
using UnityEngine;
using System;

namespace Runner.InGame
{
    public class GameEventManager : SingletonBehaviour<GameEventManager>
    {
        private event Action<GameEvent, object> _OnEvent = (x, y) => { };

        public static event Action<GameEvent, object> OnEvent
        {
            add
            {
                GetInstance()._OnEvent += value;
            }

            remove
            {
                // Skipped once the manager is gone, so listeners can still unsubscribe during
                // teardown.
                if(GetInstance())
                {
                    GetInstance()._OnEvent -= value;
                }
            }
        }

        void _Emit(GameEvent evt, object param)
        {
            _OnEvent(evt, param);
        }

        public static void Emit(GameEvent evt)
        {
            Emit(evt, null);
        }

        public static void Emit(GameEvent evt, object param)
        {
            // Events emitted when there is no manager are dropped.
            if(GetInstance() != null)
            {
                GetInstance()._Emit(evt, param);
            }
        }
    }
}
