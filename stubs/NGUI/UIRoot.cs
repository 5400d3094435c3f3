// NGUI 2.x replacement: the root of a UI hierarchy.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
}
