/*
 * Blinks one wheel lamp by toggling its child object on a repeating timer that Shine(true) starts
 * and Shine(false) or destruction cancels.
 */
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{ 
	public class WheelLamp : MonoBehaviour
	{
		int m_Timer = 0;
		[SerializeField] GameObject m_Go;
		public void Shine(bool show)
		{
			if (show)
			{
				// A lamp already blinking restarts, so only one timer runs.
				if(m_Timer>0)
					Timer.S.Cancel(m_Timer);
				m_Timer = Timer.S.Post2Scale((i) => {
					if (m_Go.activeSelf)
					{
						m_Go.SetActive(i % 2 == 0 ? true : false);
					}
					else
					{
						m_Go.SetActive(i % 2 == 0 ? false : true);
					}
				},0.2f,-1);
			}
			else
			{
				if(m_Timer>0)
					Timer.S.Cancel(m_Timer);
			}
		}

		private void OnDestroy()
		{
			// Cancelling here stops the callback from touching this object after it is gone.
			Shine(false);
		}

	}
}
