/*
 * Pans the object by mouse drag. Each frame, Update calls UpdatePC. While the left mouse button is
 * held, UpdatePC moves the transform in its local X/Y plane by the mouse axis deltas, scaled by
 * m_move_speed and the direction signs. UpdateMobile holds the same pan for the first touch while
 * that touch moves.
 */
using UnityEngine;

public class CameraTest : MonoBehaviour
{

    public float m_view_value = 0;
    public float m_move_speed = 0.4f;
    public int m_directionX = -1;
    public int m_directionY = -1;
    public float rotation_H_speed = 0.5f;
    public float rotation_V_speed = 0.5f;
    private float current_rotation_H = 0;
    private float current_rotation_V = 0;
    private void Update()
    {
        UpdatePC();
    }
    void UpdateMobile()
    {
        if (Input.touchCount > 0)
        {
            Touch touch = Input.GetTouch(0);
            switch (touch.phase)
            {
                case TouchPhase.Moved:
                    float x = Input.GetAxis("Mouse X");
                    float y = Input.GetAxis("Mouse Y");
                    rotation_H_speed = m_move_speed;
                    rotation_V_speed = m_move_speed;
                    transform.Translate(new Vector3(m_directionX * x * rotation_H_speed, m_directionY * y * rotation_V_speed, 0));
                    break;
                case TouchPhase.Ended:
                    break;
            }
        }

    }




    void UpdatePC()
    {


        if (Input.GetMouseButton(0))
        {
            rotation_H_speed = m_move_speed;
            rotation_V_speed = m_move_speed;
            current_rotation_H += Input.GetAxis("Mouse X") * rotation_H_speed;
            current_rotation_V += Input.GetAxis("Mouse Y") * rotation_V_speed;
            // With Mouse X of 2, m_move_speed of 0.4 and m_directionX of -1, the step is -0.8
            // along local X, so the default signs move the object against the drag.
            transform.Translate(new Vector3(m_directionX * Input.GetAxis("Mouse X") * rotation_H_speed, m_directionY * Input.GetAxis("Mouse Y") * rotation_V_speed, 0));

        }
    }


}
