/*
 * An empty MonoBehaviour declaring no fields or methods.
 */
using FenveFen;
using UnityEngine;

public class LuntikCharMiniGame : MonoBehaviour
{

}
