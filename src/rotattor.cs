/*
 * Update has an empty body, so this component does nothing per frame.
 */
using UnityEngine;

public class rotattor : MonoBehaviour
{
    private void Update()
    {
    }
}
