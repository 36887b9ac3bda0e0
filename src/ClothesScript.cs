/*
 * Snaps a clothing piece to its set local offset inside its parent and clears its local rotation.
 */
using UnityEngine;

public class ClothesScript : MonoBehaviour {

    public float LocalX;
    public float LocalY;


    public void SetPos()
    {
        transform.localPosition = new Vector3(LocalX, LocalY);
        transform.localRotation = Quaternion.Euler(Vector3.zero);
    }
}
