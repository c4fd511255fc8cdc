/*
 * Places the camera over the current level's start point, either at once or by a timed slide. The
 * slide runs as a coroutine on the injected AsyncProcessor, because this class is not a
 * MonoBehaviour and cannot start one itself. The camera keeps its own z throughout, so its depth
 * never changes.
 */
using System;
using System.Collections;
using UnityEngine;

namespace QuickGolf
{
	/// <summary>
	/// Keeps the camera over the current level's start point.
	/// </summary>
	public class CameraCtrl
	{
		readonly Settings settings;
		readonly LevelsManager levelManager;
		readonly AsyncProcessor asyncProcessor;

		public CameraCtrl(Settings settings, LevelsManager levelManager, AsyncProcessor asyncProcessor)
		{
			this.settings = settings;
			this.levelManager = levelManager;
			this.asyncProcessor = asyncProcessor;
		}

		/// <summary>
		/// Recomputed on every read, so if the current level changes during a slide, the remaining
		/// frames head for the new target.
		/// </summary>
		Vector3 LevelPosition
		{
			get
			{
				Vector3 startPoint = levelManager.CurrentLevel.StartPoint.position;
				return new Vector3(startPoint.x, startPoint.y, settings.Camera.position.z);
			}
		}

		public void SetToCurrentLevel()
		{
			settings.Camera.position = LevelPosition;
		}

		/// <summary>
		/// Raises GameEvent.OnNewSpot once the camera is there.
		/// </summary>
		public void MoveToCurrentLevel()
		{
			asyncProcessor.StartCoroutine(Move());
		}

		IEnumerator Move()
		{
			Vector3 from = settings.Camera.position;
			// Example: with MoveDuration 0.5 and 0.1 s frames, the fraction runs 0, 0.2, 0.4, 0.6,
			// 0.8; a duration of 0 or less skips the loop and the camera jumps straight there.
			for (float time = 0f; time < settings.MoveDuration; time += Time.deltaTime)
			{
				settings.Camera.position = Vector3.Lerp(from, LevelPosition, time / settings.MoveDuration);
				yield return null;
			}
			// The loop stops short of fraction 1, so this snap puts the camera exactly on target
			// before OnNewSpot is raised.
			SetToCurrentLevel();
			GameEvent.OnNewSpot();
		}

		[Serializable]
		public class Settings
		{
			[SerializeField] Transform camera;
			[Tooltip("Duration of the camera's move to the next level")]
			[SerializeField] float moveDuration;

			public Transform Camera { get { return camera; } }
			public float MoveDuration { get { return moveDuration; } }
		}
	}
}
