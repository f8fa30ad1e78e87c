/*
 * Copies the target's position into the AimIK solver's goal each LateUpdate, keeping the aim on
 * it.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

namespace RootMotion.FinalIK.Demos
{
    public class AimTarget : MonoBehaviour
    {
        public AimIK aimingSystem;
        public Transform target;

        private void LateUpdate()
        {
            this.aimingSystem.solver.IKPosition = this.target.position;
        }
    }
}
