// Stand-in for the Final IK package: the IK components and solvers keep their settings; Update solves nothing.
using System.Collections.Generic;
using UnityEngine;

namespace RootMotion.FinalIK
{
    public delegate void UpdateDelegate();

    public enum FullBodyBipedChain
    {
        LeftArm,
        RightArm,
        LeftLeg,
        RightLeg
    }

    public class IKEffector
    {
        public Transform target;
        public float positionWeight;
        public float rotationWeight;
    }

    public class IKMappingLimb
    {
        public float maintainRotationWeight;
    }

    public class IKSolver
    {
        public float IKPositionWeight;
        public int updates; // how many times the solver ran

        public virtual void Update()
        {
            updates++;
        }
    }

    public class IKSolverAim : IKSolver
    {
        public Transform target;
        public Transform transform;
    }

    public class IKSolverLookAt : IKSolver
    {
        public Transform target;
    }

    public class IKSolverFullBodyBiped : IKSolver
    {
        public IKEffector leftHandEffector = new IKEffector();
        public IKEffector rightHandEffector = new IKEffector();
        public UpdateDelegate OnPostUpdate;
        private readonly Dictionary<FullBodyBipedChain, IKMappingLimb> limbs = new Dictionary<FullBodyBipedChain, IKMappingLimb>();

        public IKMappingLimb GetLimbMapping(FullBodyBipedChain chain)
        {
            if (!limbs.TryGetValue(chain, out IKMappingLimb limb))
            {
                limb = limbs[chain] = new IKMappingLimb();
            }
            return limb;
        }

        public override void Update()
        {
            base.Update();
            // The callback runs right after the update count, with no bones moved, where Final IK
            // runs it after the solver has solved.
            if (OnPostUpdate != null)
            {
                OnPostUpdate();
            }
        }
    }

    // An enabled IK component runs its solver once a frame, after the animation.
    public class AimIK : MonoBehaviour
    {
        public IKSolverAim solver = new IKSolverAim();

        private void LateUpdate()
        {
            solver.Update();
        }
    }

    public class LookAtIK : MonoBehaviour
    {
        public IKSolverLookAt solver = new IKSolverLookAt();

        private void LateUpdate()
        {
            solver.Update();
        }
    }

    public class FullBodyBipedIK : MonoBehaviour
    {
        public IKSolverFullBodyBiped solver = new IKSolverFullBodyBiped();

        private void LateUpdate()
        {
            solver.Update();
        }
    }
}
