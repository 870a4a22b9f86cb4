/*
 * Turns pointer drags into movement values for the UI. SimpleSwipe tracks the primary mouse button
 * or touch and puts the pointer's per-frame change, scaled by frame time, in dx and dy. Releasing
 * the button switches it off until SetIsOn(true) is called again. SwipePanelLevel, once activated
 * with SetActiveSwipe, eases a panel horizontally to follow the drag from where it began, kept
 * between leftBorderX and half the screen width.
 */
using UnityEngine;

namespace LANRIDOR
{
    public class SimpleSwipe : MonoBehaviour
    {
        public float dx;
        public float dy;

        public bool isOn = true;
        public bool isUnscaledDeltaTime;

        float mouseCurrX;
        float mousePrevX;

        float mouseCurrY;
        float mousePrevY;

        bool b;
        float dt;

        /// <summary>
        /// Turning off clears the stored positions and outputs, so readers see no leftover motion.
        /// </summary>
        public void SetIsOn(bool b)
        {
            isOn = b;

            if (!isOn)
            {
                mouseCurrX = 0;
                mousePrevX = 0;

                mouseCurrY = 0;
                mousePrevY = 0;

                dy = 0;
                dx = 0;
            }
        }

        void Update()
        {
            if (isOn)
            {
                if (Input.GetMouseButtonDown(0))
                {
                    // dt is a countdown for how long the drag is tracked; tracking stops once it
                    // drops below zero.
                    dt = 1000f;
                    b = true;
                    dy = 0;

                    mouseCurrX = Input.mousePosition.x;
                    mousePrevX = mouseCurrX;
                    mouseCurrY = Input.mousePosition.y;
                    mousePrevY = mouseCurrY;
                }

                // Release switches the component off, so a new drag needs SetIsOn(true) first.
                if (Input.GetMouseButtonUp(0))
                {
                    isOn = false;

                    dy = 0;
                    dx = 0;
                }

                if (dt < 0)
                {
                    dt = 0;
                    b = false;
                }
                else
                {
                    if (isUnscaledDeltaTime)
                    {
                        dt -= UnityEngine.Time.unscaledDeltaTime;
                    }
                    else
                    {
                        dt -= UnityEngine.Time.deltaTime;
                    }

                    if (b)
                    {
                        // The previous position is taken from last frame's current one, so dx and
                        // dy hold the movement since the previous frame.
                        mousePrevX = mouseCurrX;
                        mouseCurrX = Input.mousePosition.x;
                        dx = mouseCurrX - mousePrevX;

                        mousePrevY = mouseCurrY;
                        mouseCurrY = Input.mousePosition.y;
                        dy = mouseCurrY - mousePrevY;

                    }
                }

                // Scaling by frame time: a 10 pixel move in a 0.02 second frame gives 0.2.
                if(isUnscaledDeltaTime)
                {
                    dx *= UnityEngine.Time.unscaledDeltaTime;
                    dy *= UnityEngine.Time.unscaledDeltaTime;
                }
                else
                {
                    dx *= UnityEngine.Time.deltaTime;
                    dy *= UnityEngine.Time.deltaTime;
                }
            }
            else
            {
                dx = 0;
                dy = 0;
            }
        }
    }

    public class SwipePanelLevel : MonoBehaviour
    {
        public bool isOn;
        public float speed = 1f;
        public float leftBorderX;

        Transform tr;
        RectTransform rtr;

        Vector3 target;
        Vector3 targetStart;
        Vector3 posStart;
        Vector3 posDelta;

        float px;

        void Awake()
        {
            tr = GetComponent<Transform>();
            rtr = GetComponent<RectTransform>();
        }

        /// <summary>
        /// Activation records the pointer and panel start positions that every later frame measures
        /// the drag from.
        /// </summary>
        public void SetActiveSwipe(bool b)
        {
            isOn = b;

            if (isOn)
            {
                targetStart = Input.mousePosition;
                posStart = tr.position;
                px = tr.position.x;
            }
        }

        void Update()
        {
            if(isOn)
            {
                // Only horizontal drag is followed: with the panel starting at x 100, a 200 pixel
                // drag to the right gives a target x of 300.
                target = posStart + new Vector3((Input.mousePosition - targetStart).x, 0, 0);
                // Lerp by deltaTime times speed moves px a fraction of the gap each frame, for
                // example 2% with speed 1 at 0.02 seconds, so the panel trails the pointer.
                px = Mathf.Lerp(px, target.x, Time.deltaTime * speed);

                tr.position = new Vector3(px, tr.position.y, tr.position.z);

                // The position is clamped between leftBorderX and half the screen width, and px is
                // reset with it so the easing restarts from the edge. Screen.width / 2 is integer
                // division, so a width of 1081 gives 540.
                if(leftBorderX > tr.position.x)
                {
                    tr.position = new Vector3(leftBorderX, tr.position.y, tr.position.z);
                    px = leftBorderX;
                }
                else if(tr.position.x > Screen.width / 2)
                {
                    tr.position = new Vector3(Screen.width / 2, tr.position.y, tr.position.z);
                    px = Screen.width / 2;
                }
            }
        }
    }
}
