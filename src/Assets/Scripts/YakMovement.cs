/*
 * Walks an object back and forth across the horizontal bounds of its parent's collider at a random
 * speed. Each turn mirrors its scale, its children's positions and its edge colliders. A turn
 * happens only after more than one second on m_timeSinceTurnedAround.
 */
using UnityEngine;
using System.Collections.Generic;

public class YakMovement : MonoBehaviour {

    float m_minX, m_maxX;

    float m_speed;

    bool m_isMovingRight = true;
	
    /// <summary>
    /// Starts high so the first turn at an edge can happen at once.
    /// </summary>
    float m_timeSinceTurnedAround = 10;

    void Start()
    {
        m_minX = transform.parent.collider2D.bounds.min.x;
        m_maxX = transform.parent.collider2D.bounds.max.x;

        m_speed = Random.Range(0.3f, 0.5f);

        // The integer overload excludes 2, so this picks 0 or 1, which makes a left-facing start a
        // 50% chance.
        if (Random.Range(0, 2) == 0)
        {
            m_isMovingRight = false;
            FlipYak();

            m_timeSinceTurnedAround = 10;
        }
    }
	
	void FixedUpdate ()
    {
        // While the Animator is stopped, the timer and velocity are left as they are.
        if (GetComponent<Animator>().speed == 0)
        {
            return;
        }

        m_timeSinceTurnedAround += Time.fixedDeltaTime;

        if (rigidbody2D.position.x > m_maxX && m_timeSinceTurnedAround > 1f)
        {
            m_isMovingRight = false;
            FlipYak();
        }
        else if (rigidbody2D.position.x < m_minX && m_timeSinceTurnedAround > 1f)
        {
            m_isMovingRight = true;
            FlipYak();
        }

        if (m_isMovingRight)
        {
            // Vertical velocity is kept, so only horizontal motion is driven.
            rigidbody2D.velocity = new Vector2(m_speed, rigidbody2D.velocity.y);
        }
        else
        {
            rigidbody2D.velocity = new Vector2(-m_speed, rigidbody2D.velocity.y);
        }
	}

    void FlipYak()
    {
        transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);

        foreach (Transform t in transform)
        {
            t.localPosition = new Vector3(-t.localPosition.x, t.localPosition.y, t.localPosition.z);
        }

        List<Vector2> newPoints;

        foreach(EdgeCollider2D e in transform.GetComponents<EdgeCollider2D>())
        {
            newPoints = new List<Vector2>();

            // Each collider is rebuilt from its first two points only. EdgeCollider2D.points
            // returns a copy, so the new array must be assigned back.
            newPoints.Add(new Vector2(-e.points[0].x, e.points[0].y));
            newPoints.Add(new Vector2(-e.points[1].x, e.points[1].y));

            e.points = newPoints.ToArray();
        }

        if (transform.childCount != 0 && transform.GetChild(0).childCount != 0)
        {
            foreach (EdgeCollider2D e in transform.GetChild(0).GetChild(0).GetComponents<EdgeCollider2D>())
            {
                newPoints = new List<Vector2>();

                newPoints.Add(new Vector2(-e.points[0].x, e.points[0].y));
                newPoints.Add(new Vector2(-e.points[1].x, e.points[1].y));

                e.points = newPoints.ToArray();
            }

            // The cooldown restarts only when a grandchild exists.
            m_timeSinceTurnedAround = 0f;
        }
    }
}
