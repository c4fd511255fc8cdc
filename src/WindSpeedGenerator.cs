using UnityEngine;

namespace QuickGolf
{
	/// <summary>
	/// A new wind for each shot, blowing along x, shown by the wind objects of MenuHandler.
	/// </summary>
	public class WindSpeedGenerator
	{
		readonly Settings settings;
		readonly MenuHandler.SceneObjSettings sceneSettings;

		public WindSpeedGenerator(Settings settings, MenuHandler.SceneObjSettings sceneSettings)
		{
			this.settings = settings;
			this.sceneSettings = sceneSettings;
		}

		/// <summary>
		/// The wind speed, negative when it blows to the left.
		/// </summary>
		public float AddToVelocity { get; private set; }

		public void GenerateWindSpeed()
		{
			float speed = (float)System.Math.Round(Random.Range(settings.MinSpeed, settings.MaxSpeed), 1);
			AddToVelocity = Random.Range(0, 2) == 0 ? speed : -speed;

			sceneSettings.WindArrowHolder.SetActive(true);
			sceneSettings.TxtWindSpeed.text = speed + MenuHandler.STR_METER_PER_SEC;
			sceneSettings.WindArrow.SetAngleZ(AddToVelocity < 0 ? 180f : 0f);
		}

		public void StopWind()
		{
			AddToVelocity = 0f;
			sceneSettings.WindArrowHolder.SetActive(false);
		}

		[System.Serializable]
		public class Settings
		{
			[Header("Wind speed range, m/s")]
			[SerializeField] float minSpeed;
			[SerializeField] float maxSpeed;

			public float MinSpeed { get { return minSpeed; } }
			public float MaxSpeed { get { return maxSpeed; } }
		}
	}
}
