// Stand-in for BipedIK of the Final IK asset (RootMotion): the solvers' weights only, no solving.
using System;
using UnityEngine;

namespace RootMotion.FinalIK
{
    public class BipedIK : MonoBehaviour
    {
        public BipedIKSolvers solvers = new BipedIKSolvers();
    }

    [Serializable]
    public class BipedIKSolvers
    {
        /// <summary>
        /// Final IK also has feet, left-hand and aim solvers; this stub keeps three.
        /// </summary>
        public IKSolverLimb rightHand = new IKSolverLimb();
        public IKSolverFABRIK spine = new IKSolverFABRIK();
        public IKSolverLookAt lookAt = new IKSolverLookAt();
    }

    [Serializable]
    public class IKSolver
    {
        public float IKPositionWeight = 1f;
    }

    [Serializable]
    public class IKSolverLimb : IKSolver
    {
        public float IKRotationWeight = 1f;
    }

    [Serializable]
    public class IKSolverFABRIK : IKSolver { }

    [Serializable]
    public class IKSolverLookAt : IKSolver
    {
        public float headWeight = 1f;
    }
}
