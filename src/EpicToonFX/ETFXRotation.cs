using UnityEngine;

namespace EpicToonFX
{
	public class ETFXRotation : MonoBehaviour
	{
		//rotate the object around it's axis
		public enum spaceEnum
		{
			Local,
			World
		}
		public spaceEnum rotateSpace;

		//rotate axises by this many degrees per second
		[Header("Rotate axises by degrees per second")]
		public Vector3 rotateVector = Vector3.zero;

		void Start()
		{
		 	
		}

		void Update()
		{
			//local
			if (rotateSpace == spaceEnum.Local)
			{
				transform.Rotate (rotateVector * Time.deltaTime);
			}       
			if (rotateSpace == spaceEnum.World)
			{
				// Scaled by frame time so the turn rate stays in degrees per second.
				transform.Rotate (rotateVector * Time.deltaTime,Space.World);
			}
		}

		 

	}
}
