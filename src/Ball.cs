using UnityEngine;
using Zenject;

namespace QuickGolf
{
	/// <summary>
	/// The golf ball. Its state sets its place and velocity; its contacts raise the level and coin events.
	/// </summary>
	[RequireComponent(typeof(Rigidbody2D))]
	public class Ball : MonoBehaviour
	{
		[Tooltip("Velocity of a rotate-and-power shot at full power")]
		[SerializeField] float force = 10f;

		[Inject] LevelsManager levelsManager;
		[Inject] PunchCursor punchCursor;
		[Inject] WindSpeedGenerator windGener;

		/// <summary>
		/// Whether the ball touched ground since the last shot.
		/// </summary>
		bool isGroundTouch;

		public Vector3 Position { get { return transform.position; } }
		Rigidbody2D Body { get { return GetComponent<Rigidbody2D>(); } }

		public void SetActive(bool isActive)
		{
			gameObject.SetActive(isActive);
		}

		public void ChangeState(BallStates state)
		{
			ChangeState(state, BallCtrlTypes.RotateAndPower, 0f, 0f);
		}

		/// <summary>
		/// x and y are the velocity of a pull shot; a rotate-and-power shot takes the cursor's angle and power.
		/// </summary>
		public void ChangeState(BallStates state, BallCtrlTypes ctrlType, float x, float y)
		{
			Body.velocity = Vector2.zero;
			switch (state)
			{
				case BallStates.Start:
					SetActive(true);
					transform.position = levelsManager.CurrentLevel.StartPoint.position;
					break;
				case BallStates.Punched:
					isGroundTouch = false;
					if (ctrlType == BallCtrlTypes.Pull)
					{
						Body.velocity = new Vector2(x, y);
						break;
					}
					float angle = punchCursor.Angle * Mathf.Deg2Rad;
					float speed = punchCursor.Power * force;
					Body.velocity = new Vector2(Mathf.Cos(angle) * speed + windGener.AddToVelocity, Mathf.Sin(angle) * speed);
					break;
				case BallStates.Dead:
					SetActive(false);
					break;
			}
		}

		void OnTriggerEnter2D(Collider2D other)
		{
			if (other.tag == "Hole")
				GameEvent.OnLevelComplete(isGroundTouch);
			if (other.tag == "OutOfBounds")
				GameEvent.OnOutOfBounds();
			if (other.tag == "Coin")
			{
				PrefsCenter.CoinsCount++;
				other.gameObject.SetActive(false);
			}
		}

		void OnCollisionEnter2D(Collision2D collision)
		{
			isGroundTouch = true;
		}
	}
}
