// Stand-in for UnityStandardAssets.Cameras.AbstractTargetFollower: base of a component that
// follows a target Transform, calling FollowTarget once a frame in the update chosen by
// m_UpdateType; with m_AutoTargetPlayer and no target it takes the object tagged "Player".
using UnityEngine;

namespace UnityStandardAssets.Cameras
{
    public abstract class AbstractTargetFollower : MonoBehaviour
    {
        public enum UpdateType
        {
            Update,
            LateUpdate,
            FixedUpdate
        }

        [SerializeField] protected Transform m_Target;
        [SerializeField] private bool m_AutoTargetPlayer = true;
        [SerializeField] private UpdateType m_UpdateType = UpdateType.LateUpdate;

        protected virtual void Start()
        {
            if (m_AutoTargetPlayer)
            {
                FindAndTargetPlayer();
            }
        }

        protected abstract void FollowTarget(float deltaTime);

        public virtual void SetTarget(Transform newTransform)
        {
            m_Target = newTransform;
        }

        void Update()
        {
            Follow(UpdateType.Update, Time.deltaTime);
        }

        void LateUpdate()
        {
            Follow(UpdateType.LateUpdate, Time.deltaTime);
        }

        void FixedUpdate()
        {
            Follow(UpdateType.FixedUpdate, Time.fixedDeltaTime);
        }

        /// <summary>A follower without a target stands still.</summary>
        void Follow(UpdateType when, float deltaTime)
        {
            if (m_AutoTargetPlayer)
            {
                FindAndTargetPlayer();
            }
            if (m_UpdateType == when && m_Target != null)
            {
                FollowTarget(deltaTime);
            }
        }

        void FindAndTargetPlayer()
        {
            if (m_Target != null)
            {
                return;
            }
            GameObject player = GameObject.FindGameObjectWithTag("Player");
            if (player != null)
            {
                SetTarget(player.transform);
            }
        }
    }
}
