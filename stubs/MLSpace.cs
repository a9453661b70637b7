// Stand-in for the MLSpace ragdoll package: the two types Gun reads off an enemy's part colliders.
// No ragdoll is simulated here.
using UnityEngine;

namespace MLSpace
{
    public class RagdollManagerHum : MonoBehaviour { }

    public class BodyColliderScript : MonoBehaviour
    {
        public int index;
    }
}
