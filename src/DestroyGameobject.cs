/*
 * Destroys its own GameObject time seconds after Start, one second by default.
 */
using UnityEngine;
public class DestroyGameobject : MonoBehaviour {
    public float time = 1;
    void Start()
    {
        Destroy(gameObject, time);
    }
    void Update()
    {
    }
}
