/*
 * Dialog whose write-only text sets its label; the OnOk handler closes it.
 */
using UnityEngine;
using Runner;
using Runner.InGame;

namespace Runner.UI
{
    public class UIUnlockDialog : UIController
    {
        [SerializeField]
        UILabel m_label;

        public string text
        {
            set { m_label.text = value; }
        }

		void OnOk()
		{
			Close();
		}
    }

}
