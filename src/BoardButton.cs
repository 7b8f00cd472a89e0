/*
 * A component holding a single flag, toggle, which starts true.
 */
using UnityEngine;

public class BoardButton : MonoBehaviour
{
	internal bool toggle = true;
}
