/*
 * While isRotate is true, gives the object a random starting Z angle from 0 to 179 degrees. Each
 * frame after that it turns 10 to 19 degrees about Vector3.left, so the spin speed depends on
 * frame rate.
 */
using UnityEngine;
using UnityEngine.UI;

public class FlyIconController : MonoBehaviour
{
    public bool isRotate = true;
    void Start()
    {
        if (isRotate == true)
        {
            int randomInt = UnityEngine.Random.Range(0, 180);
            transform.rotation = Quaternion.Euler(0, 0, randomInt);
        }
    }

    void Update()
    {
        if (isRotate == true)
        {
            int randomInt = UnityEngine.Random.Range(10, 20);
            transform.Rotate(Vector3.left, randomInt);
        }
    }
}
