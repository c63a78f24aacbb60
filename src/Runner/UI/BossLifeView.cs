/*
 * Shows a boss's life as a sprite fill, from 0 for empty to 1 for full.
 */
using UnityEngine;

namespace Runner.UI
{
public class BossLifeView : MonoBehaviour 
{
    [SerializeField] UISprite m_meter;

    public void SetValue(float val)
    {
        m_meter.fillAmount = val;
    }
}
}
