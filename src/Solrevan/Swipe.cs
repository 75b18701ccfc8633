/*
 * Turns primary mouse-button input into static events: a press, a release, a single or double
 * click, and at most one four-way swipe per press. Each frame one pass records the press point and
 * classifies the drag once it passes 10 pixels along an axis. On release it tells a click from a
 * drag by world distance. The events are static, so subscribers receive them from any Swipe
 * component in the scene.
 */
using UnityEngine;

namespace Solrevan
{
    public class Swipe : MonoBehaviour
    {
        // -------------------------------------------- SWIPE
        public delegate void DoSwipe();
        public delegate void DoSwipePos(Vector3 pos);

        public static event DoSwipe OnSwipeUp;
        public static event DoSwipe OnSwipeDown;
        public static event DoSwipe OnSwipeLeft;
        public static event DoSwipe OnSwipeRight;
        public static event DoSwipePos OnSwipeMouseDown;
        public static event DoSwipePos OnSwipeMouseUP;
        public static event DoSwipePos OnMouseClickUp;
        public static event DoSwipePos OnMouseDoubleClick;

        private Vector2 currentPos;
        private bool activeInput;
        /// <summary>
        /// Seconds since the last recognised click; the timer grows every frame and is reset only
        /// when a click is detected.
        /// </summary>
        private float clickTimer;

        void Update()
        {
            DirectionAngleInput();
        }


        private void DirectionAngleInput()
        {
            clickTimer += Time.deltaTime;
            if (Input.GetMouseButtonDown(0))
            {
                currentPos = Input.mousePosition;
                // Armed on press and cleared by the first swipe or by the release, so one press
                // yields at most one swipe event.
                activeInput = true;
                if (OnSwipeMouseDown != null)
                {
                    OnSwipeMouseDown(currentPos);
                }
            }

            if (Input.GetMouseButton(0) && activeInput)
            {
                float angle = GetAngle(currentPos, Input.mousePosition);

                // Horizontal offset is checked first, so a drag more than 10 pixels to either side
                // is classified here using the angle, even when it is mostly vertical. GetAngle
                // loses the sign of dx, so the left branch swaps Up and Down: a drag of (-20, +30)
                // gives -56.3 degrees, which is Up.
                if (Input.mousePosition.x - currentPos.x > 10)//right
                {
                    if (angle < 45 && angle > -45)
                    {
                        activeInput = false;
                        Right();
                    }
                    else if (angle >= 45)
                    {
                        activeInput = false;
                        Up();
                    }
                    else if (angle <= -45)
                    {
                        activeInput = false;
                        Down();
                    }
                }
                else if (Input.mousePosition.x - currentPos.x < -10)//left
                {
                    if (angle < 45 && angle > -45)
                    {
                        activeInput = false;
                        Left();
                    }
                    else if (angle >= 45)
                    {
                        activeInput = false;
                        Down();
                    }
                    else if (angle <= -45)
                    {
                        activeInput = false;
                        Up();
                    }
                }
                else if (Input.mousePosition.y - currentPos.y > 10)//up
                {
                    // Reached only while the horizontal offset is within 10 pixels. A straight
                    // upward drag has dx 0, slope infinity and angle 90, so it reports Up.
                    if (Input.mousePosition.x - currentPos.x >= 0)//right
                    {
                        if (angle > 45 && angle <= 90)
                        {
                            activeInput = false;
                            Up();
                        }
                        else if (angle <= 45 && angle >= -45)
                        {
                            activeInput = false;
                            Right();
                        }
                    }
                    else if (Input.mousePosition.x - currentPos.x < 0)//left
                    {
                        if (angle < -45 && angle >= -90)
                        {
                            activeInput = false;
                            Up();
                        }
                        else if (angle >= -45)
                        {
                            activeInput = false;
                            Left();
                        }
                    }
                }
                else if (Input.mousePosition.y - currentPos.y < -10)//down
                {
                    // Mirrors the upward case: a straight downward drag gives -90 and Down, while
                    // a leftward offset makes the angle positive, so an angle above 45 means Down.
                    if (Input.mousePosition.x - currentPos.x >= 0)//right
                    {
                        if (angle >= -90 && angle < -45)
                        {
                            activeInput = false;
                            Down();
                        }
                        else if (angle >= -45)
                        {
                            activeInput = false;
                            Right();
                        }
                    }
                    else if (Input.mousePosition.x - currentPos.x < 0)//left
                    {
                        if (angle > 45 && angle <= 90)
                        {
                            activeInput = false;
                            Down();
                        }
                        else if (angle <= 45)
                        {
                            activeInput = false;
                            Left();
                        }
                    }
                }
            }
            if (Input.GetMouseButtonUp(0))
            {
                activeInput = false;
                if (OnSwipeMouseUP != null)
                {
                    OnSwipeMouseUP(Input.mousePosition);
                }
                // A click needs the press and release to lie within 0.1 world units of each other
                // as seen by the main camera; a drag that already swiped still counts if it came
                // back near its start.
                if (Vector2.Distance(Camera.main.ScreenToWorldPoint(currentPos), Camera.main.ScreenToWorldPoint(Input.mousePosition)) < .1f)
                {
                    // Two clicks less than 0.3 s apart make a double click. For the first click
                    // the time is counted from the component's first update, and in both cases the
                    // timer restarts.
                    if (clickTimer < .3f)
                    {
                        clickTimer = 0;
                        if (OnMouseDoubleClick != null)
                        {
                            OnMouseDoubleClick(Input.mousePosition);
                        }
                    }
                    else
                    {
                        clickTimer = 0;
                        if (OnMouseClickUp != null)
                        {
                            OnMouseClickUp(Input.mousePosition);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the angle of the line from form to to in degrees, from -90 to 90, as the
        /// arctangent of dy/dx; v only carries to.x and form.y. A drag from (0,0) to (20,20) gives
        /// slope 1 and 45 degrees, and a drag to (-20,-20) gives the same value.
        /// </summary>
        public static float GetAngle(Vector3 form, Vector3 to)
        {
            Vector3 v = Vector3.zero;
            v.x = to.x;
            v.y = form.y;
            float dy = to.y - v.y;
            float dx = v.x - form.x;
            float slope = dy / dx;
            return RadToDegree(Mathf.Atan(slope));
        }

        /// <summary>
        /// Multiplies by 180/π, so π/4 becomes 45.
        /// </summary>
        public static float RadToDegree(float radians)
        {
            return radians * 180 / Mathf.PI;
        }

        /// <summary>
        /// Each of these helpers raises its event only when it has subscribers.
        /// </summary>
        void Right()
        {
            if (OnSwipeRight != null)
            {
                OnSwipeRight();
            }
        }

        void Left()
        {
            if (OnSwipeLeft != null)
            {
                OnSwipeLeft();
            }
        }

        void Up()
        {
            if (OnSwipeUp != null)
            {
                OnSwipeUp();
            }
        }

        void Down()
        {
            if (OnSwipeDown != null)
            {
                OnSwipeDown();
            }
        }
    }
}
