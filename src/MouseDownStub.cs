/*
 * Component whose only method, OnMouseDownManual, has an empty body.
 */
using UnityEngine;

internal class MouseDownStub : MonoBehaviour
{
    private void OnMouseDownManual()
    {
    }
}
