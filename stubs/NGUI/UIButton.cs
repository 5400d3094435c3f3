// NGUI 2.x replacement: a button; clicks reach its object as the OnClick message.
using UnityEngine;

public class UIButton : MonoBehaviour
{
}
