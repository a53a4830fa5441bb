/*
 * Moves a meteor in a straight line from a start to an end transform at 300 units per second and
 * destroys it on arrival; nothing moves until SetMeteorMoveDirection is called.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MeteorScript : MonoBehaviour
{
    public Transform StartPos;
    public Transform EndPos;

    public void SetMeteorMoveDirection(Transform _StartPos, Transform _EndPos)
    {
        StartPos = _StartPos;
        EndPos = _EndPos;
        StartCoroutine(MeteorMove());
    }

    IEnumerator MeteorMove()
    {
        transform.position = StartPos.position;
        while (true)
        {
            // The end position is read every frame, so moving the end transform redirects the
            // meteor mid-flight.
            transform.position = Vector3.MoveTowards(transform.position, EndPos.position, 300 * Time.deltaTime);

            if (Vector3.Distance(transform.position, EndPos.position) < 0.1f)
            {
                Destroy(transform.gameObject);
            }
            yield return 0;
        }
    }

}
