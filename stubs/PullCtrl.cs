// Stand-in for the pull control of a trajectory package (Cyvalin.BallTrajectory): while enabled, a mouse press
// then release raises OnThrowBall with (press - release) times the force.
using System;
using UnityEngine;

namespace Cyvalin.BallTrajectory
{
    public class PullCtrl : MonoBehaviour
    {
        public static Action<Vector2> OnThrowBall = velocity => { };

        [SerializeField] float force = 0.05f;
        Vector3 pullStartPoint;
        Vector3 pressPosition;
        bool isPressed;

        public void SetPosPullStartPoint(Vector3 position)
        {
            pullStartPoint = position;
        }

        void Update()
        {
            if (Input.GetMouseButtonDown(0))
            {
                pressPosition = Input.mousePosition;
                isPressed = true;
            }
            if (Input.GetMouseButtonUp(0) && isPressed)
            {
                isPressed = false;
                OnThrowBall((pressPosition - Input.mousePosition) * force);
            }
        }
    }
}
