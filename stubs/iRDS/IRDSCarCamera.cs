// Stand-in for the iRDS race library's car camera, as far as the truck scripts hold one.
using UnityEngine;

public class IRDSCarCamera : MonoBehaviour
{
}
