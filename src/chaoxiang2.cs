/*
 * Eases this object's rotation toward lookTarget's, closing a rotateSpeed × deltaTime fraction of
 * the gap each frame.
 */
using UnityEngine;

public class chaoxiang2 : MonoBehaviour
{
    public Transform lookTarget;
    public float rotateSpeed;
    void Update()
    {
        transform.rotation = Quaternion.Slerp(transform.rotation, lookTarget.rotation, rotateSpeed * Time.deltaTime);
    }
}
