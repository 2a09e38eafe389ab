/*
 * Moves its object toward target each frame along a curved path: a straight pull of targetSpeed
 * units per second plus a sideways push along face that starts at faceSpeed and falls by
 * faceIncreaseSpeed per second, never below zero. Within maxDistanceForFinish of target it calls
 * callBack with itself and removes the component.
 */
using UnityEngine;

public class MG15MonetaSwap : MonoBehaviour
{
    public Vector3 target;
    public Vector3 face = new Vector3(0, 1, 0);
    public float faceSpeed = 200;
    public float faceIncreaseSpeed = 10;
    public float targetSpeed = 350;
    public float maxDistanceForFinish = 2.0f;

    public delegate void CallBackMethod(MG15MonetaSwap me);
    public CallBackMethod callBack;

    private Transform tr;

    private void Awake()
    {
        face.Normalize();
        tr = transform;
    }

    private void Update()
    {
        Vector3 dirPerp = face * faceSpeed * Time.deltaTime;
        Vector3 dirTar = target - tr.position;
        dirTar.Normalize();
        dirTar = dirTar * targetSpeed * Time.deltaTime;

        Vector3 diff = dirTar + dirPerp;

        tr.position = tr.position + diff;
        
        if(faceSpeed <= 0)
        {
            faceSpeed = 0;
        }
        else
        {
            // With the defaults, the sideways push fades from 200 to 0 over 20 seconds.
            faceSpeed -= faceIncreaseSpeed * Time.deltaTime;
        }

        if(Vector3.Distance(target, tr.position) < maxDistanceForFinish)
        {
            if (callBack != null)
                callBack(this);

            Destroy(this);
        }

    }
}
