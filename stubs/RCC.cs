// Stand-in for the car-controller asset: the car's speed cap and the camera's two views.
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour
{
    public float maxspeed;
}

public class RCC_Camera : MonoBehaviour
{
    // Which of the two views shows: 0 or 1.
    public int view;

    public void ChangeCamera()
    {
        view = 1 - view;
    }
}
