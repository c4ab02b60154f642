/*
 * Places the child lamps on a circle and switches all their blinking on or off together.
 */
using UnityEngine;
using System.Collections.Generic;
using Ixberex;
using UnityEngine.UI;

namespace SydaTia.Game
{
	public class WheelLampMgr : TMonoSingleton<WheelLampMgr>
	{

		List<WheelLamp> m_LstLamp;
		public void Init()
		{
			m_LstLamp = new List<WheelLamp>();
			float rate = 3.14f / 180.0f;
			int dis = 275;
			float angle = 15;
			for (int i =0;i<transform.childCount;i++)
			{
				// Each child sits 275 units from the center at 15 degrees times its index, so
				// child 6 lands near (0, 275); children without a WheelLamp are placed but not
				// tracked.
				transform.GetChild(i).localPosition = new Vector3(dis * Mathf.Cos(angle * i * rate), dis * Mathf.Sin(angle * i * rate), 0);
				if (transform.GetChild(i).GetComponent<WheelLamp>() != null)
				{
					m_LstLamp.Add(transform.GetChild(i).GetComponent<WheelLamp>());
				}
			}
		}

		public void Shine(bool show)
		{
			// Before Init has run the list is null and this does nothing.
			if (m_LstLamp != null)
			{
				m_LstLamp.ForEach((i) => { i.Shine(show); });
			}
		}

	}
   
}
