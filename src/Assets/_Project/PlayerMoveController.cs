/*
 * Moves the attached transform toward the pointer while the primary button is held. Update ignores
 * input over UI, records an offset on press, and then calls Move each frame of the drag. Move
 * picks a target clamped to ±maxX/±maxY with ControlA or ControlB and steps toward it at
 * MovingSpeed units per second. When moveAble is false and shipOut is false, only the x position
 * follows.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class PlayerMoveController : MonoBehaviour {

    private Vector2 lastMousePosition;
    private Vector2 transVector;
    public float MovingSpeed = 35f;
    private Transform myTransform;
    public bool controlStyleA = false;
    public bool moveAble;
    private bool beingSlowed;
    public bool shipOut = false;
    public float slowModifier = 1f;
    private bool isMouseDown;
    public float maxX, maxY;

    void Awake() {
        myTransform = transform;
    }

    void Update() {
        // This returns early on every frame the pointer is over UI, including mid-drag, so the
        // transform pauses there instead of following.
        if (EventSystem.current.IsPointerOverGameObject())
        {
            return;
        }
                
        Vector2 mousePosition = Input.mousePosition;
        // ScreenToWorldPoint returns a Vector3; storing it in a Vector2 drops z.
        mousePosition = Camera.main.ScreenToWorldPoint(mousePosition);
        if (Input.GetMouseButtonDown(0)) {
            if (EventSystem.current.IsPointerOverGameObject())
            {
                isMouseDown = false;
            }
            else
            {
                isMouseDown = true;
                lastMousePosition = mousePosition;
                if (controlStyleA)
                {
                    // With the transform at (0,0) and a press at (1,2), the offset is (1,2).
                    // Dragging to (3,2) then targets (2,0), which keeps the grab point under the
                    // pointer.
                    transVector = mousePosition - (Vector2)myTransform.position;
                }
                else
                {
                    // Style B aims one world unit above the pointer.
                    transVector = Vector2.up;
                }
            }


        }
        else if (Input.GetMouseButton(0) && isMouseDown) {
            Move(mousePosition);
            lastMousePosition = mousePosition;
        }
    }

    private void Move(Vector2 mousePosition) {
        if (moveAble) {
            //find target Position
            Vector2 targetPosition = Vector2.zero;

            if (controlStyleA) {
                targetPosition = ControlA(mousePosition);
            } else {
                targetPosition = ControlB(mousePosition);
            }

            //move playerPosition to targetPosition
            if (beingSlowed) {

                Vector3 newV = Vector2.MoveTowards(myTransform.position, targetPosition, MovingSpeed * Time.deltaTime);

                // slowModifier scales this frame's step; for example, 0.5 moves half the normal
                // distance.
                myTransform.position += (newV - myTransform.position) * slowModifier;
            } else {
                // MoveTowards never overshoots. At 35 units per second and 60 fps, each step is at
                // most about 0.58 units.
                myTransform.position = Vector2.MoveTowards(myTransform.position, targetPosition, MovingSpeed * Time.deltaTime);
            }
        } else {

            if (!this.shipOut) {

                Vector2 targetPosition = Vector2.zero;

                if (controlStyleA) {
                    targetPosition = ControlA(mousePosition);
                } else {
                    targetPosition = ControlB(mousePosition);
                }

                // Keeping the current y restricts movement to the horizontal axis.
                targetPosition.y = myTransform.position.y;

                myTransform.position = Vector2.MoveTowards(myTransform.position, targetPosition, MovingSpeed * Time.deltaTime);

            }

        }
    }

    private Vector2 ControlA(Vector2 mousePosition) {
        Vector2 targetPosition;
        targetPosition = mousePosition - transVector;
        targetPosition.x = Mathf.Clamp(targetPosition.x, -maxX, maxX);
        targetPosition.y = Mathf.Clamp(targetPosition.y, -maxY, maxY);

        return targetPosition;
    }

    private Vector2 ControlB(Vector2 mousePosition) {
        Vector2 targetPosition;
        targetPosition = mousePosition + transVector;
        targetPosition.x = Mathf.Clamp(targetPosition.x, -maxX, maxX);
        targetPosition.y = Mathf.Clamp(targetPosition.y, -maxY, maxY);
        return targetPosition;
    }
}
