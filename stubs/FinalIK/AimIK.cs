// Stand-in for Final IK's AimIK: the aim solver's target position, which a character's bones
// would turn toward. The aim is animation and is not solved here: the component keeps the
// position it is given.
using UnityEngine;

namespace RootMotion.FinalIK
{
    public class AimIK : MonoBehaviour
    {
        public IKSolverAim solver = new IKSolverAim();

        public void Disable() => enabled = false;
    }

    [System.Serializable]
    public class IKSolverAim
    {
        public Vector3 IKPosition;
    }
}
