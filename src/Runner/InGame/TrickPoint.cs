/*
 * Gimmick that reports false for any contact; its Emitting coroutine, when started, turns particle
 * emission on for one second and then off.
 */
using UnityEngine;
using System.Collections;
using Runner.InGame.BlockedStages;
using System.Collections.Generic;

namespace Runner.InGame
{

    public class TrickPoint : StageGimmick
    {
        [SerializeField]
        GameObject m_model;

		[SerializeField]
		ParticleSystem m_getParticle;

        public override bool InvokeImpl(Component obj, RaycastHit hit)
        {
            return false;
        }

        IEnumerator Emitting()
        {
            m_getParticle.enableEmission = true;
            yield return new WaitForSeconds(1);
            m_getParticle.enableEmission = false;
        }
    }
}
