/*
 * Fades the Light on this object linearly from its starting intensity to zero over life seconds.
 * If killAfterLife is set, it removes the Light component once the intensity reaches zero.
 */
using UnityEngine;

namespace EpicToonFX
{
	public class ETFXLightFade : MonoBehaviour
	{
		//dim the light,seconds
		[Header("Seconds to dim the light")]
		public float life = 0.2f;
		public bool killAfterLife = true;

		private Light li;
		private float initIntensity;


		void Start()
		{
			if (gameObject.GetComponent<Light>())
			{
				li = gameObject.GetComponent<Light>();
				initIntensity = li.intensity;
			}
			else
			{
				print("No light object found on " + gameObject.name);
			}
		}

		void Update()
		{                               

			if (gameObject.GetComponent<Light>())
			{
				// Each frame removes the share of the starting intensity for the time passed, so
				// it reaches zero after life seconds. For example, intensity 2 with life 0.2 drops
				// by 0.5 in a 0.05 s frame.
				li.intensity -= initIntensity * (Time.deltaTime / life);

				if (killAfterLife)
				{
					if (li.intensity <= 0)
					{
						Destroy(gameObject.GetComponent<Light>());
					}
				}
			}
		}





	}
}
