using UnityEngine;
using UnityEngine.UI;

namespace QuickGolf
{
	/// <summary>
	/// Aim and power of a rotate-and-power shot: in Rotate the angle swings between two settings, in Power the
	/// power swings between 0 and 1. It is shown while not NotShown.
	/// </summary>
	public class PunchCursor : MonoBehaviour
	{
		[SerializeField] float minAngle = 10f;
		[SerializeField] float maxAngle = 80f;
		[Tooltip("Swings per second")]
		[SerializeField] float rotateSpeed = 1f;
		[SerializeField] float powerSpeed = 1f;
		[SerializeField] Image imgPower;

		float stateTime;

		public PunchStates CurrentState { get; private set; }
		public float Angle { get; private set; }
		public float Power { get; private set; }

		void Start()
		{
			ChangeState(CurrentState);
		}

		public void ChangeState(PunchStates state)
		{
			CurrentState = state;
			stateTime = 0f;
			gameObject.SetActive(state != PunchStates.NotShown);
		}

		void Update()
		{
			stateTime += Time.deltaTime;
			if (CurrentState == PunchStates.Rotate)
			{
				Angle = Mathf.Lerp(minAngle, maxAngle, Mathf.PingPong(stateTime * rotateSpeed, 1f));
				transform.SetAngleZ(Angle);
			}
			if (CurrentState == PunchStates.Power)
			{
				Power = Mathf.PingPong(stateTime * powerSpeed, 1f);
				imgPower.fillAmount = Power;
			}
		}
	}
}
