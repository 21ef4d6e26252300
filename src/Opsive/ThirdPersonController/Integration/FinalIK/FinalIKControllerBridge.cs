/*
 * Drives Final IK aiming from the character controller's state. Awake caches components, hand
 * bones and full-body effectors. Start resolves the shared fields, creates a target transform for
 * the aim and look solvers, and disables AimIK and FullBodyBipedIK so their automatic updates
 * stop. Primary item changes pick the dominant and non-dominant hand. Update runs only after a
 * FixedUpdate: it moves the target, updates AimIK while aiming with a usable item, and blends the
 * secondary AimIK weight. Death disables the component until respawn.
 */
using System;
using Opsive.ThirdPersonController;
using RootMotion.FinalIK;
using UnityEngine;

namespace Opsive.ThirdPersonController.Integration.FinalIK
{
    public partial class FinalIKControllerBridge : MonoBehaviour
    {
        /// <summary>
        /// These stay unset until SharedManager fills them in Start.
        /// </summary>
        private SharedMethod<int, bool> m_CanUseIK;
        private SharedMethod<bool> m_CanUseItem;
        private SharedProperty<Item> m_CurrentPrimaryItem;
        private SharedMethod<bool> m_IndependentLook;
        private SharedMethod<Vector3> m_TargetLookPosition;

        private GameObject m_GameObject;

        private Quaternion m_NonDominantRelativeRotation;
        /// <summary>
        /// Set by FixedUpdate and cleared by Update, so IK work happens at most once per physics
        /// step.
        /// </summary>
        private bool m_FixedFrame;

        private Transform m_LeftHand;
        private Transform m_RightHand;
        private IKEffector m_LeftHandEffector;
        private IKEffector m_RightHandEffector;

        private Transform m_DominantHand;
        private Transform m_NonDominantHand;
        private IKEffector m_DominantHandEffector;
        private IKEffector m_NonDominantHandEffector;
        /// <summary>
        /// 0 means the left hand, 1 the right, and -1 means no eligible primary item.
        /// </summary>
        private int m_DominantHandIndex = -1, m_NonDominantHandIndex = -1;

        private RigidbodyCharacterController m_Controller;
        private AimIK m_AimIK;
        private LookAtIK m_LookAtIK;
        private FullBodyBipedIK m_FullBodyBipedIK;

        private Transform m_Target;

        public AimIK secondaryAimIk;
        
        private PlayerControllerNew playerControllerNew;
        private void Awake()
        {
            m_GameObject = gameObject;

            m_Controller = GetComponent<RigidbodyCharacterController>();
            m_AimIK = GetComponent<AimIK>();
            // Only LookAtIK is null-checked before use, in Start.
            m_LookAtIK = GetComponent<LookAtIK>();
            m_FullBodyBipedIK = GetComponent<FullBodyBipedIK>();

            playerControllerNew = GetComponent<PlayerControllerNew>();
            
            var animator = GetComponent<Animator>();
            m_LeftHand = animator.GetBoneTransform(HumanBodyBones.LeftHand);
            m_RightHand = animator.GetBoneTransform(HumanBodyBones.RightHand);

            // Cached once and assigned to dominant or non-dominant roles in OnPrimaryItemChange.
            m_LeftHandEffector = m_FullBodyBipedIK.solver.leftHandEffector;
            m_RightHandEffector = m_FullBodyBipedIK.solver.rightHandEffector;
        }

        /// <summary>
        /// Register for the required events.
        /// </summary>
        private void OnEnable()
        {
            // OnEnable runs after Awake, so m_GameObject is already set here.
            EventHandler.RegisterEvent(m_GameObject, "OnDeath", OnDeath);
            EventHandler.RegisterEvent<Item>(m_GameObject, "OnInventoryPrimaryItemChange", OnPrimaryItemChange);
        }

        /// <summary>
        /// Unregister from the required events.
        /// </summary>
        private void OnDisable()
        {
            EventHandler.UnregisterEvent(m_GameObject, "OnDeath", OnDeath);
            EventHandler.UnregisterEvent<Item>(m_GameObject, "OnInventoryPrimaryItemChange", OnPrimaryItemChange);
        }
        
        /// <summary>
        /// Initialize the shared variables/events after the GameObject has been initialized.
        /// </summary>
        private void Start()
        {
            SharedManager.InitializeSharedFields(gameObject, this);
            // When look is not independent, a second pass initializes the fields that the camera's
            // GameObject provides.
            if (!m_IndependentLook.Invoke())
            {
                SharedManager.InitializeSharedFields(Utility.FindCamera(m_GameObject).gameObject, this);
            }

            // The target is a separate root object named after the character with " Target"
            // appended.
            m_Target = new GameObject(this.gameObject.name + " Target").transform;
            m_AimIK.solver.target = m_Target;
            if (m_LookAtIK != null)
            {
                m_LookAtIK.solver.target = m_Target;
            }

            var fbIkSolver = m_FullBodyBipedIK.solver;
            fbIkSolver.OnPostUpdate += OnPostFBIK;

            // With the components disabled, AimIK is updated only by the explicit solver.Update
            // call in Update.
            m_AimIK.enabled = m_FullBodyBipedIK.enabled = false;

            if (secondaryAimIk != null)
            {
                secondaryAimIk.solver.target = m_Target;
                secondaryAimIk.enabled = false;
            }
        }

        /// <summary>
        /// The FixedUpdate has occurred.
        /// </summary>
        private void FixedUpdate()
        {
            m_FixedFrame = true;
        }

        /// <summary>
        /// Callback before the FBIK update loop.
        /// </summary>
        private void Update()
        {
            // Returning early leaves m_FixedFrame set, so the first Update after an item is
            // equipped still runs.
            if (!m_FixedFrame || m_DominantHand == null)
            {
                return;
            }

            m_FixedFrame = false;

            var item = m_CurrentPrimaryItem.Get();

            // IK applies only when the character is aiming, both shared checks pass, and an item
            // is equipped.
            bool ikEnabled = (m_Controller.Aiming && m_CanUseIK.Invoke(1) && m_CanUseItem.Invoke() && item != null);
            if (m_TargetLookPosition != null)
            {
                m_Target.position = m_TargetLookPosition.Invoke();

                if (ikEnabled)
                {
                    // The aim transform is the item's second child, so every aimed item needs at
                    // least two children.
                    m_AimIK.solver.transform = item.transform.GetChild(1);
                    m_AimIK.solver.Update();

                    // The weight rises at 15 per second: at 60 fps each frame adds 0.25, reaching
                    // 1 after four frames. This only happens while the secondary weapon is
                    // shooting.
                    if (secondaryAimIk != null && secondaryAimIk.solver.IKPositionWeight<1f&& playerControllerNew.secondaryWeaponController.isShooting)
                    {
                        secondaryAimIk.solver.IKPositionWeight += Time.deltaTime * 15;
                    }
                    
                    // Index 0 selects the left arm chain and any other value the right arm chain.
                    m_FullBodyBipedIK.solver.GetLimbMapping((m_DominantHandIndex == 0 ? FullBodyBipedChain.LeftArm : FullBodyBipedChain.RightArm)).maintainRotationWeight = 1;
                }
                else
                {
                    // The weight falls at 8 per second: at 60 fps about 0.133 per frame, reaching
                    // 0 after about eight frames.
                    if (secondaryAimIk != null && secondaryAimIk.solver.IKPositionWeight > 0f)
                    {
                        secondaryAimIk.solver.IKPositionWeight -= Time.deltaTime * 8;
                    }
                }
            }

            if (secondaryAimIk != null)
            {
                // This runs in every gated frame, so the blend-out also reaches the solver while
                // not aiming.
                secondaryAimIk.solver.Update();
            }
        }

        /// <summary>
        /// FBIK callback.
        /// </summary>
        private void OnPostFBIK()
        {
            if (m_DominantHand == null || m_NonDominantHandEffector == null)
            {
                return;
            }
        }

        /// <summary>
        /// Changes the primary item.
        /// </summary>
        /// <param name="item">The primary item.</param>
        private void OnPrimaryItemChange(Item item)
        {
            // An item named "Secondary" is handled like having no item, and clears the hand
            // assignments.
            if (item != null && item.ItemName!="Secondary")
            {
                var dominantHand = item.HandTransform.GetChild(1);

                // The hand is the second child of the item's HandTransform. Any transform other
                // than the left hand bone counts as right (1).
                m_DominantHandIndex = dominantHand.Equals(m_LeftHand) ? 0 : 1;
                m_NonDominantHandIndex = (m_DominantHandIndex == 0 ? 1 : 0);

                m_DominantHand = dominantHand;
                m_NonDominantHand = (m_DominantHandIndex == 1 ? m_LeftHand : m_RightHand);

                m_DominantHandEffector = (m_DominantHandIndex == 0 ? m_LeftHandEffector : m_RightHandEffector);
                m_NonDominantHandEffector = (m_NonDominantHandIndex == 0 ? m_LeftHandEffector : m_RightHandEffector);
                
            }
            else
            {
                // The effector references are left as they were. A null m_DominantHand is enough
                // to stop Update.
                m_DominantHandIndex = m_NonDominantHandIndex = -1;
                m_DominantHand = m_NonDominantHand = null;
            }
        }


        /// <summary>
        /// The character has died.
        /// </summary>
        private void OnDeath()
        {
            // Disabling calls OnDisable, which removes the death and item handlers. OnRespawn is
            // registered separately so it can still fire.
            enabled = false;

            EventHandler.RegisterEvent(m_GameObject, "OnRespawn", OnRespawn);
        }

        /// <summary>
        /// The character has respawned.
        /// </summary>
        private void OnRespawn()
        {
            // Re-enabling calls OnEnable, which registers those handlers again. OnRespawn then
            // removes itself, so it runs once per death.
            enabled = true;

            EventHandler.UnregisterEvent(m_GameObject, "OnRespawn", OnRespawn);
        }
    }
}
